/*
 * Handles a change of the selected ribbon tab: it shows the panel that belongs to the new tab,
 * hides the others, and keeps the machine synoptic page and the window title in step. It first
 * checks for cases that stop or refuse the change: the form is closing, the optimization page is
 * locked, or a 2D editor simulation is running or paused. Then it runs one block per panel in a
 * fixed order: lister, diagnostic, manual cut, editor, optimization, forcing, 3D simulator and
 * maintenance. Most blocks store their name in AG_sSplitInPresaPrima, offer to save editor changes
 * when AG_sSplitInPresa says the editor is being left, call SettaPagina when TestIpc succeeds, and
 * finally store their own name in AG_sSplitInPresa. The editor's preview control and simulation
 * label are shared, and the lister, editor and simulator blocks each move them into their own
 * container and size them by the state of list 0. Exceptions are written through ScriveDebug with
 * their stack trace and are not rethrown.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using Tao.Platform.Windows;
using System.Runtime.InteropServices;


namespace BeamBoard
{
	/// <summary>
	/// Descrizione di riepilogo per BeamMainForm.  
	/// </summary>
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {

        /// <summary>
        /// Runs on every tab change, so the panel blocks must cope with any previous page. Each
        /// block reads AG_sSplitInPresa as the page being left and overwrites it once its own panel
        /// is set up. A block whose panel is hidden changes nothing but that panel's Visible
        /// property.
        /// </summary>
        public void ribbonControl1_SelectedRibbonTabChanged(object sender, EventArgs e)
        {
            // The whole body sits in one try block, so a failure in any panel block skips every
            // block after it. Panels already switched keep their new visibility and state, and the
            // catch writes the error to the debug log.
            try
            {
               
                // Se è in chiusura ritorna
                if (AG_bFormClosing)
                {
                    // Returns before any panel or flag is touched, so a tab change raised while
                    // the form shuts down leaves visibility, page flags and AG_sSplitInPresa
                    // exactly as they were.
                    return;
                }

                // la pagina di Ottimizza è bloccata. Ritorna subito senza eseguire
                if (Program.AG_bChiaveOptim && !btnSalvaOttim.Enabled && AG_bOttimizzazioneArdis)
                {
                    // seleziona la pagina di ottimizzazione
                    // richiama lo stesso evento. Avrà una solo chiamata
                    ((DevComponents.DotNetBar.ButtonItem)tabOptim).Checked = true;
                    // All three conditions must hold: the optimization key flag is set,
                    // btnSalvaOttim is disabled and AG_bOttimizzazioneArdis is true. The
                    // optimization tab is checked again and the handler stops, so the user stays
                    // on that tab. None of the editor page flags below are cleared on this path.
                    return;
                }

                // Debug
                if (AG_bDebug)
                {
                    // Each debug checkpoint passes a different number, 1 through 18 in the order
                    // the handler runs, so a debug log shows how far the handler got before it
                    // returned or failed.
                    Funzioni.ScriveDebug("BeamMainForm", 1,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                string sMessage = "";
                // Resource string 60 is read once into sMsg before any block runs. Every save
                // prompt below is built as sMsg followed by the quoted panel name and " ?". The
                // text therefore survives later reuse of sMessage for resources 63 and 285.
                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                string sMsg = sMessage;

                // se selezione il tab e la finestra è un editor disseleziona la pagina per proibirla
                // prima verifica se è in presa o ho appena premuto il pulsante per andare in simulazione
                // se AG_bPaginaEditor==false non c'è bisogno di simulare, è stato appena cliccato il pulsante per passare a simulare
                if (_edt != null && _edt.AG_bPaginaEditor)
                {
                    // The guard applies only while AG_bPaginaEditor is set, that is, while the
                    // editor was the last page shown. With a 2D simulation active or
                    // btnSimul5Pause checked, leaving the editor is refused.
                    if (_edt.Simulazione2D || btnSimul5Pause.Checked)
                    {
                        // If the newly selected tab is the editor itself, nothing is refused and
                        // the handler goes on to rebuild the editor page as usual.
                        if (this.ribbonControl1.SelectedRibbonTabItem != TabEditor)
                        {
                            // TabEditor is checked back before the warning with resource 63 is
                            // shown, so the ribbon already displays the editor while the box is
                            // open. The return that follows skips the flag reset below, so
                            // AG_bPaginaEditor stays true and the guard still holds on the next
                            // attempt.
                            Funzioni.RisorsaStringa(63, AG_sLingua, out sMessage);
                            TabEditor.Checked = true;
                            MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            return;
                        }
                    }
                }

                // cambia pagina ribbon, azzera questi due indicatori di pagina corrente
                if (_edt != null)
                {
                    // The three page flags are cleared before any block runs. Only a block whose
                    // panel becomes visible sets one back: the lister sets AG_bPaginaListe, the
                    // editor AG_bPaginaEditor and the simulator AG_bPaginaSimul3D. Diagnostic,
                    // manual, optimization, forcing and maintenance leave all three false, which
                    // also disarms the simulation guard above.
                    _edt.AG_bPaginaListe = false;
                    _edt.AG_bPaginaEditor = false;
                    _edt.AG_bPaginaSimul3D = false;
                }

                if (AG_bDebug)
                {
                    // Checkpoint 2 marks that the early exits and the flag reset are done and the
                    // panel blocks are about to run.
                    Funzioni.ScriveDebug("BeamMainForm", 2,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // se c'è almeno 1 settore sinottico in Presa
                if (_listsManager != null)
                {
 
                    // Abilita e disabilita la visualizzazione
                    _listsManager.Visible = (this.ribbonControl1.SelectedRibbonTabItem == TabMachine ? true : false);

                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _listsManager.Visible)
                    {

                        // Assegna caller
                        AG_sSplitInPresaPrima = "LISTER";


                        // Imposta form riferimento se non già impostata
                        // OTT - LA PREPARO DA QUESTO LATO
                        if (_edt != null)
                        {
                            // The editor's Funzioni helper gets this form as frmMain1 only if it
                            // has none yet. An existing reference is left untouched, so this
                            // assignment effectively happens on the first lister visit.
                            if (_edt.Funzioni != null)
                            {
                                if (_edt.Funzioni.frmMain1 == null)
                                {
                                    if (this != null)
                                    {
                                        _edt.Funzioni.frmMain1 = this;
                                    }
                                }
                            }
                        }

                        // Imposta form riferimento se non già impostata
                        // OTT - LA PREPARO DA QUESTO LATO
                        if (_simul != null)
                        {
                            // The simulator's Funzioni helper gets the same one-time assignment,
                            // so both helpers hold this form from the first lister visit on.
                            if (_simul.Funzioni != null)
                            {
                                if (_simul.Funzioni.frmMain1 == null)
                                {
                                    if (this != null)
                                    {
                                        _simul.Funzioni.frmMain1 = this;
                                    }
                                }
                            }
                        }


                        // Nuovo
                        if (AG_sSplitInPresa == "EDITOR")
                        {
                            // controlla se si deve salvare editor
                            string sNomePan = AG_sPannelloEditor;
                            // When no editor panel file is named, "Pannello.Xml" is used only as
                            // the name shown in the prompt; no file of that name is read or
                            // written here. Because sNomePan can then never be empty, the prompt
                            // depends only on AG_bModificaEditor.
                            if (AG_sPannelloEditor == "")
                            {
                                sNomePan = "Pannello.Xml";
                            }
                            if (_edt.AG_bModificaEditor && sNomePan != "")
                            {
                                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                // Example: with sMsg holding text T and AG_sPannelloEditor empty,
                                // the prompt reads T"Pannello.Xml" ?. The resource just read into
                                // sMessage is replaced at once by this concatenation.
                                sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                // salvataggio
                                //messaggio di richiesta salvataggio
                                if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    // Answering Yes calls the save button handler with a null
                                    // sender and null arguments, so btnSave_Click must not depend
                                    // on them. Answering No keeps the edits in memory and does not
                                    // cancel the tab change.
                                    btnSave_Click(null, null);
                                }
                            }
                            //SEGHE
                            // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                            if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                            {
                                // In mode "2", the value that checks btnSemiAut, the cut grid is
                                // written to TpaCutsAutom.xml in AG_sDirPannelli when it has more
                                // than one row. This happens whatever the user answered above. The
                                // editor block reads this file back when the editor is shown again
                                // in mode "2".
                                string sFileName = AG_sDirPannelli;
                                // AggiungeSep updates the directory string by reference, and the
                                // fixed file name is then appended directly to the result.
                                Funzioni.AggiungeSep(ref sFileName);
                                if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                {
                                    // Any existing TpaCutsAutom.xml is deleted first, so
                                    // SalvaPannelloXml writes into a folder that no longer holds
                                    // the previous automatic file.
                                    File.Delete(sFileName + "TpaCutsAutom.xml");
                                }
                                int nErr = 0;
                                int nNumPans = 0;
                                _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                // The modified flag is cleared after the automatic save, so a
                                // later tab change does not prompt again for the same edits.
                                _edt.AG_bModificaEditor = false;
                            }
                        }


                        // inserimento BeamEditor in LISTER
                        _edt.Controls.Remove(_edt.lblSimulazione);
                        _edt.Controls.Remove(_edt.prev);
                        // A WinForms control has only one parent, so prev and lblSimulazione are
                        // detached from the editor and added to the lister's right panel. The
                        // lister and editor therefore never show the preview at the same time; the
                        // editor and simulator blocks move it again.
                        splitListe.Panel2.Controls.Add(_edt.prev);
                        splitListe.Panel2.Controls.Add(_edt.lblSimulazione);

                        // LISTA PRESA?
                        bool bRiepilogo = true;
                        // bInizializza chooses the running layout, with the simulation labels
                        // visible. bListaInSua also lets the running row's panel name replace
                        // AG_sPannelloListe. The detection below sets both together.
                        bool bInizializza = false;
                        bool bListaInSua = false;

                        // Cerca lista dove inizia tagli
                        if (_listsManager != null)
                        {
                            // Only list 0 is checked for the running state. The panel name read
                            // later comes from GetActiveList, which may be a different list.
                            if (_listsManager.GetListByIndex(0) != null)
                            {
                                if (_listsManager.GetListByIndex(0).programList != null)
                                {
                                    // in esecuzione
                                    if (_listsManager.GetListByIndex(0).programList.ListInStart == true)
                                    {
                                        bListaInSua = true;
                                        bInizializza = true;
                                    }
                                    else
                                    {
                                        // se ActiveRow==-1, lista chiusa

                                        // se CUTIND>0, lista aperta/chiusa
                                        int nCutInd;
                                        // A list that is not running still counts as started when
                                        // its ActiveRow is 0 or more and txtCutsManIndex holds an
                                        // integer above 0. Example: ActiveRow 3 with text "5"
                                        // gives true. Text "abc" fails TryParse and gives false.
                                        // ActiveRow -1 short-circuits and never parses the text.
                                        if (_listsManager.GetListByIndex(0).programList.ActiveRow >= 0 && int.TryParse(txtCutsManIndex.Text, out nCutInd) == true)
                                        {
                                            if (nCutInd > 0)
                                            {
                                                bListaInSua = true;
                                                bInizializza = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // se c'è una lista in esecuzione rimette la simulazione con la = =
                        if (bInizializza == true)
                        {
                            // Running layout: the four simulation labels and lblSimulazione show
                            // at the top of the lister panel, and prev starts just below the
                            // label. Example: Panel1 height 600 and label height 30 give prev Top
                            // 30 and Height 570, with Width taken from Panel2.
                            _edt.AG_bPaginaListe = true;
                            _edt.lblSimulOper.Visible = true;
                            _edt.lblSimulPezzo.Visible = true;
                            _edt.lblSimulPannelli.Visible = true;
                            _edt.lblSimulDim.Visible = true;
                            _edt.lblSimulazione.Left = 0;
                            _edt.lblSimulazione.Width = 2000;
                            _edt.lblSimulazione.Visible = true;
                            _edt.prev._Simulazione = true;
                            _edt.prev.Left = 0;
                            _edt.prev.Top = _edt.lblSimulazione.Height;
                            _edt.prev.Width = splitListe.Panel2.Width;
                            _edt.prev.Height = splitListe.Panel1.Height - _edt.lblSimulazione.Height;
                        }
                        else
                        {
                            // Idle layout: all labels are hidden, prev._Simulazione is cleared,
                            // and prev sits at the top-left corner with the full height of Panel1.
                            // AG_bPaginaListe is set in both branches.
                            _edt.AG_bPaginaListe = true;
                            _edt.lblSimulOper.Visible = false;
                            _edt.lblSimulPezzo.Visible = false;
                            _edt.lblSimulPannelli.Visible = false;
                            _edt.lblSimulDim.Visible = false;
                            _edt.lblSimulazione.Left = 0;
                            _edt.lblSimulazione.Width = 2000;
                            _edt.lblSimulazione.Visible = false;
                            _edt.prev._Simulazione = false;
                            _edt.prev.Left = 0;
                            _edt.prev.Top = 0;
                            _edt.prev.Width = splitListe.Panel2.Width;
                            _edt.prev.Height = splitListe.Panel1.Height;
                        }




                        // Se esiste Pannello non standard carica questo anzichè il default
                        if (AG_sPannelloListe != "")
                        {

                            // in esecuzione
                            if (bListaInSua == true)
                            {
                                string sReadRow = "";
                                // se è Prog.In (guarda riga in esecuzione)
                                ListUserCtrl list = _listsManager.GetActiveList();
                                // The running row is taken from the active list. If that list has
                                // no programList or is not running, AG_sPannelloListe keeps the
                                // name it already had.
                                if (list != null)
                                {
                                    if (list.programList != null)
                                    {
                                        if (list.programList.ListInStart)
                                        {
                                            int nExeRow = list.GetExeRow();
                                            list.programList.GetRow((long)nExeRow, ref sReadRow);
                                            // The running row is split on ';' and every field is
                                            // checked. No break is taken, so when several fields
                                            // contain the token, the last one wins.
                                            string[] sListRow = sReadRow.Split(';');
                                            for (int i = 0; i < sListRow.Length; i++)
                                            {
                                                if (sListRow[i].IndexOf("#161=") >= 0)
                                                {
                                                    // The name starts right after the first five
                                                    // characters, so the field must begin with "#161=".
                                                    // Example: "A=1;#161=P1.xml;B=2" sets
                                                    // AG_sPannelloListe to "P1.xml" and AG_nRigaPannello
                                                    // to the running row index.
                                                    string sListaTrov = sListRow[i].Substring("#161=".Length);
                                                    AG_sPannelloListe = sListaTrov;
                                                    AG_nRigaPannello = nExeRow;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (bRiepilogo)
                            {
                                string sRet = "", sRetTC = "", sRetDesFas = "";
                                // Load sequence: ResetPannelloTagli clears the cut data,
                                // AG_bLeggeTutteLeEtichette is cleared before reading,
                                // LeggePannelloXml loads the panel, LeggePannelloXmlLabel loads
                                // its labels, and SettaTagliRip runs last on the loaded data. The
                                // editor, automatic-file and simulator blocks use the same order.
                                _edt.ResetPannelloTagli();
                                // legge JOB (!!!) 07/10/2010
                                AG_bLeggeTutteLeEtichette = false;
                                bool bEditSgrIni = false;
                                _edt.LeggePannelloXml(AG_sPannelloListe, true, false, true, false, ref sRet, ref sRetTC, ref sRetDesFas, ref bEditSgrIni);
                                _edt.LeggePannelloXmlLabel(AG_sPannelloListe, false, true);
                                _edt.SettaTagliRip();
                            }
                            // The title uses only the file name, because Path.GetFileName drops
                            // the folder. "BeamBoardV" replaces "BeamBoard" when
                            // AG_bBeamBoardStandUp is set. AG_nChiave 2 inserts resource 285 in
                            // parentheses, e.g. "BeamBoardV (X): P1.xml". Later assignments
                            // override earlier ones.
                            this.Text = "BeamBoard: " + Path.GetFileName(AG_sPannelloListe);
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV: " + Path.GetFileName(AG_sPannelloListe);
                            }
                            if (Program.AG_nChiave == 2)
                            {
                                Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                this.Text = "BeamBoard (" + sMessage + "): " + Path.GetFileName(AG_sPannelloListe);
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + "): " + Path.GetFileName(AG_sPannelloListe);
                                }
                            }

                        }
                        else
                        {
                            // With no list panel named, both the cut data and the panel are reset
                            // and the modified flag is cleared. The lister then shows an empty
                            // panel that does not trigger a save prompt later.
                            _edt.ResetPannelloTagli();
                            _edt.ResetPannello();
                            _edt.AG_bModificaEditor = false;
                            this.Text = "BeamBoard";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV";
                            }
                            if (Program.AG_nChiave == 2)
                            {
                                Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                this.Text = "BeamBoard (" + sMessage + ")";
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + ")";
                                }
                            }
                        }

                        if (bInizializza)
                        {
                            // Only a running or positioned list clears AG_bPannelloNoSimulazione;
                            // otherwise the flag keeps its earlier value. The editor block sets it
                            // to true in the matching case.
                            _edt.AG_bPannelloNoSimulazione = false;
                        }

                        AG_bRicorsivo = true;
                        // AG_bRicorsivo is true only while ShowIDPezzi runs and is reset right
                        // after, so code reached during that call can tell it is inside this
                        // refresh.
                        _edt.ShowIDPezzi();
                        AG_bRicorsivo = false;



                        if (bInizializza == true)
                        {
                            // RETRITRAMENTO RIGA
                            // l'eventuale riga in esecuzione viene inserita come la riga 0, qui insersice la posizione selezionata
                            if (_listsManager != null)
                            {
                                if (_listsManager.GetListByIndex(0) != null)
                                {
                                    if (_listsManager.GetListByIndex(0).programList != null)
                                    {
                                        if (_listsManager.GetListByIndex(0).programList.ListInStart == true)
                                        {
                                            // ricerca la riga in esecuzione
                                            int nExeRow = _listsManager.GetListByIndex(0).GetExeRow();
                                            // seleziona la riga x l'esecuzione e la riporta in centro
                                            _listsManager.GetListByIndex(0).AG_bEscludeEventoSelectRow = true;
                                            // Only the ListInStart case reselects a row. When
                                            // bInizializza came from the cut index, no row is
                                            // selected. GetExeRow supplies the row index, and
                                            // AG_bEscludeEventoSelectRow is raised only for the
                                            // duration of SelectRow.
                                            _listsManager.GetListByIndex(0).SelectRow(nExeRow);
                                            _listsManager.GetListByIndex(0).AG_bEscludeEventoSelectRow = false;
                                        }
                                    }
                                }
                            }
                        }

                        // la inserisce su Lister
                        splitListe.Panel1.Invalidate();
                        // Invalidate marks each panel for repaint and Refresh repaints it at once,
                        // so the moved preview appears in the lister without waiting for the
                        // message loop.
                        splitListe.Panel1.Refresh();
                        splitListe.Panel2.Invalidate();
                        splitListe.Panel2.Refresh();


                        //segnala che la pagina lister è in presa
                        if (TestIpc())
                        {
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(0);
                            // The lister becomes the current page in AG_sSplitInPresa only when
                            // TestIpc succeeds. Otherwise the previous page name is kept, and the
                            // synoptic is switched to page 0 only in the success case.
                            AG_sSplitInPresa = "LISTER";
                        }

                    }
                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 3,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // DIAGNOSTICA
                if (_melvaraDiagn != null)
                {
                    // Abilita e disabilita la visualizzazione
                    _melvaraDiagn.Visible = (this.ribbonControl1.SelectedRibbonTabItem == TabDiagnostic ? true : false);

                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _melvaraDiagn.Visible)
                    {

                        // Assegna caller
                        AG_sSplitInPresaPrima = "DIAGNOSTIC";


                        // Nuovo
                        if (AG_sSplitInPresa == "EDITOR")
                        {
                            // controlla se si deve salvare editor
                            string sNomePan = AG_sPannelloEditor;
                            // The diagnostic block uses the same save prompt and automatic
                            // TpaCutsAutom.xml save as the lister, and runs them only when the
                            // editor is the page being left.
                            if (AG_sPannelloEditor == "")
                            {
                                sNomePan = "Pannello.Xml";
                            }
                            if (_edt.AG_bModificaEditor && sNomePan != "")
                            {
                                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                //messaggio di richiesta salvataggio
                                if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    btnSave_Click(null, null);
                                }
                            }
                            //SEGHE
                            // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                            if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                            {
                                string sFileName = AG_sDirPannelli;
                                Funzioni.AggiungeSep(ref sFileName);
                                if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                {
                                    File.Delete(sFileName + "TpaCutsAutom.xml");
                                }
                                int nErr = 0;
                                int nNumPans = 0;
                                _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                _edt.AG_bModificaEditor = false;
                            }

                        }


                        //pagina diagnostica
                        if (TestIpc())
                        {
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(2);
                        }

                        //segnala che la pagina diagnostica è in presa
                        AG_sSplitInPresa = "DIAGNOSTIC";
                        // The diagnostic page is recorded as current whether or not TestIpc
                        // succeeds, and its synoptic page number is 2. The title carries no file
                        // name here, only the standup and key-2 variants.
                        this.Text = "BeamBoard";
                        if (Program.AG_bBeamBoardStandUp)
                        {
                            this.Text = "BeamBoardV";
                        }
                        if (Program.AG_nChiave == 2)
                        {
                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                            this.Text = "BeamBoard (" + sMessage + ")";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV (" + sMessage + ")";
                            }
                        }
                    }


                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 4,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }


                // TAGLIO MANUALE
                if (_devicesAndMsgTaglioManuale != null)
                {

                    // Abilita e disabilita la visualizzazione
                    _devicesAndMsgTaglioManuale.Visible = (this.ribbonControl1.SelectedRibbonTabItem == TabSynoptic ? true : false);

                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _devicesAndMsgTaglioManuale.Visible)
                    {

                        // Assegna caller
                        AG_sSplitInPresaPrima = "MANUAL";


                        // Nuovo
                        if (AG_sSplitInPresa == "EDITOR")
                        {
                            // controlla se si deve salvare editor
                            string sNomePan = AG_sPannelloEditor;
                            // The manual-cut block repeats the editor-leaving checks. The name
                            // falls back to "Pannello.Xml" so the prompt always has a name to
                            // show.
                            if (AG_sPannelloEditor == "")
                            {
                                sNomePan = "Pannello.Xml";
                            }


                            if (_edt.AG_bModificaEditor && sNomePan != "")
                            {
                                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                //messaggio di richiesta salvataggio
                                if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    btnSave_Click(null, null);
                                }
                            }
                            //SEGHE
                            // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                            if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                            {
                                string sFileName = AG_sDirPannelli;
                                Funzioni.AggiungeSep(ref sFileName);
                                if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                {
                                    File.Delete(sFileName + "TpaCutsAutom.xml");
                                }
                                int nErr = 0;
                                int nNumPans = 0;
                                _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                _edt.AG_bModificaEditor = false;
                            }

                        }

                        // When TestIpc succeeds, splitter1 of the first manual synoptic is moved
                        // to the full width of the manual-cut control. The machine synoptic then
                        // switches to page 3. Both casts assume SynopticPage entries at index 0.
                        if (TestIpc())
                        {
                            // apre il manuale in grande (la distanza = diametro lama)
                            ((SynopticPage)_devicesAndMsgTaglioManuale.synoptics[0]).splitter1.SplitPosition = _devicesAndMsgTaglioManuale.Width;

                            // pagina taglio manuale
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(3);
                        }

                        //segnala che la pagina TAGLIO MANUALE è in presa
                        AG_sSplitInPresa = "MANUAL";
                        // The title is reset to the plain form with no file name. AG_sSplitInPresa
                        // is already "MANUAL", so the next change will not offer an editor save.
                        this.Text = "BeamBoard";
                        if (Program.AG_bBeamBoardStandUp)
                        {
                            this.Text = "BeamBoardV";
                        }
                        if (Program.AG_nChiave == 2)
                        {
                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                            this.Text = "BeamBoard (" + sMessage + ")";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV (" + sMessage + ")";
                            }
                        }

                    }
                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 5,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }


                // EDITOR
                if (_edt != null)
                {
                    // Abilita e disabilita la visualizzazione
                    _edt.Visible = (this.ribbonControl1.SelectedRibbonTabItem == TabEditor ? true : false);


                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _edt.Visible)
                    {
                        // Assegna caller
                        AG_sSplitInPresaPrima = "EDITOR";


                        // inserimento BeamEditor in EDITOR
                        splitListe.Panel2.Controls.Remove(_edt.lblSimulazione);
                        splitListe.Panel2.Controls.Remove(_edt.prev);
                        // prev and lblSimulazione come back into the editor. Removing them from
                        // the lister panel does nothing if they sit elsewhere, and Add still
                        // reparents them, because a control belongs to one collection at a time.
                        _edt.Controls.Add(_edt.prev);
                        _edt.Controls.Add(_edt.lblSimulazione);

                        // Setting AG_bPaginaEditor as soon as the editor is shown arms the
                        // simulation guard at the top of the handler for the next tab change.
                        _edt.AG_bPaginaEditor = true;


                        // se è uno dei simulati
                        if (AG_sPannelloEditor != "" && _edt.Simulazione2D == true)
                        {
                            // In the 2D simulation layout, the preview and label sit to the right
                            // of the cut grid. Example: editor 1200 by 800, grid width 400, label
                            // height 30 give prev Left 400, Top 30, Width 800 and Height 770.
                            _edt.lblSimulOper.Visible = true;
                            _edt.lblSimulPezzo.Visible = true;
                            _edt.lblSimulPannelli.Visible = true;
                            _edt.lblSimulDim.Visible = true;
                            _edt.lblSimulazione.Left = _edt.grdTagli.Width;
                            _edt.lblSimulazione.Width = 2000;
                            _edt.lblSimulazione.Visible = true;
                            _edt.prev.Left = _edt.grdTagli.Width;
                            _edt.prev.Top = _edt.lblSimulazione.Height;
                            _edt.prev.Width = _edt.Width - _edt.grdTagli.Width;
                            _edt.prev.Height = _edt.Height - _edt.lblSimulazione.Height;
                        }
                        else if (_edt.prev._Simulazione == false)
                        {
                            // With no 2D panel and prev not simulating, the preview fills the area
                            // right of the grid at full height and the labels are hidden. If
                            // prev._Simulazione is already true without a 2D panel, neither branch
                            // runs and the layout stays as it was.
                            _edt.lblSimulOper.Visible = false;
                            _edt.lblSimulPezzo.Visible = false;
                            _edt.lblSimulPannelli.Visible = false;
                            _edt.lblSimulDim.Visible = false;
                            _edt.lblSimulazione.Left = _edt.grdTagli.Width;
                            _edt.lblSimulazione.Width = 2000;
                            _edt.lblSimulazione.Visible = false;
                            _edt.prev.Left = _edt.grdTagli.Width;
                            _edt.prev.Top = 0;
                            _edt.prev.Width = _edt.Width - _edt.grdTagli.Width;
                            _edt.prev.Height = _edt.Height;

                        }

                        // Se esiste Pannello non standard carica questo anzichè il default
                        if (AG_sPannelloEditor != "")
                        {

                            string sRet = "", sRetTC = "", sRetDesFas = "";
                            // The editor's own panel file is reloaded on every visit, using the
                            // same reset, read, label and SettaTagliRip order as the lister.
                            _edt.ResetPannelloTagli();

                            // legge JOB (!!!) 07/10/2010
                            AG_bLeggeTutteLeEtichette = false;
                            bool bEditSgrIni = false;
                            _edt.LeggePannelloXml(AG_sPannelloEditor, true, false, true, false, ref sRet, ref sRetTC, ref sRetDesFas, ref bEditSgrIni);

                            _edt.LeggePannelloXmlLabel(AG_sPannelloEditor, false, true);

                            _edt.SettaTagliRip();

                            // The title shows the editor panel's file name, built with the same
                            // standup and key-2 variants as in the lister.
                            this.Text = "BeamBoard: " + Path.GetFileName(AG_sPannelloEditor);
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV: " + Path.GetFileName(AG_sPannelloEditor);
                            }
                            if (Program.AG_nChiave == 2)
                            {
                                Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                this.Text = "BeamBoard (" + sMessage + "): " + Path.GetFileName(AG_sPannelloEditor);
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + "): " + Path.GetFileName(AG_sPannelloEditor);
                                }
                            }

                            if (_edt.Simulazione2D)
                            {
                                // prev._Simulazione mirrors Simulazione2D after the load, so the
                                // else-if in the layout step above sees the right state on the
                                // next visit.
                                _edt.prev._Simulazione = true;
                            }
                            else
                            {
                                _edt.prev._Simulazione = false;
                            }

                        }
                        else
                        {
                            // Gestione nuova
                            _edt.ResetPannelloTagli();
                            // With no editor panel named, the cut data and the panel are both
                            // reset and the modified flag is cleared, so leaving the editor
                            // afterwards brings no prompt.
                            _edt.ResetPannello();
                            _edt.AG_bModificaEditor = false;
                            this.Text = "BeamBoard";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV";
                            }
                            if (Program.AG_nChiave == 2)
                            {
                                Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                this.Text = "BeamBoard (" + sMessage + ")";
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + ")";
                                }
                            }
                        }


                        // TAGLIO RIPETUTO
                        if (AG_sTagliRipetuti == "2")
                        {
                            // Se esiste il file aperto quello specificato ...
                            string Fs = AG_sDirPannelli;
                            // Mode "2" reads back the file written by the automatic save on
                            // leaving the editor. This runs after the panel load above, so
                            // ResetPannelloTagli discards the cuts just read and the file's cuts
                            // replace them. btnSimul5 is then enabled.
                            Funzioni.AggiungeSep(ref Fs);
                            if (File.Exists(Fs + "TpaCutsAutom.xml"))
                            {
                                // ... lo carica in TAGLI e in GRDTAGLI
                                string sRet = "", sRetTC = "", sRetDesFas = "";
                                _edt.ResetPannelloTagli();
                                // legge JOB (!!!) 07/10/2010
                                AG_bLeggeTutteLeEtichette = false;
                                bool bEditSgrIni = false;
                                _edt.LeggePannelloXml(Fs + "TpaCutsAutom.xml", true, false, true, false, ref sRet, ref sRetTC, ref sRetDesFas, ref bEditSgrIni);
                                _edt.LeggePannelloXmlLabel(Fs + "TpaCutsAutom.xml", false, true);
                                _edt.SettaTagliRip();
                                btnSimul5.Enabled = true;
                            }
                            else
                            {
                                // Without the automatic file, the panel is reset in mode "2", even
                                // if AG_sPannelloEditor was loaded a moment ago.
                                _edt.ResetPannelloTagli();
                                _edt.ResetPannello();
                                _edt.AG_bModificaEditor = false;
                            }
                            // In mode "2", AG_sRifiloCodaInit is set to "1" and chkRifiloCoda is
                            // checked whether or not the automatic file existed.
                            _edt.AG_sRifiloCodaInit = "1";
                            _edt.chkRifiloCoda.Checked = true;
                        }

                        // Gestione nuova
                        // LISTA PRESA?
                        bool bIniziaLista = false;
                        // Cerca lista dove inizia tagli
                        if (_listsManager != null)
                        {
                            // In this block only ListInStart counts as running. A positioned cut
                            // index is handled separately through nCutInd below.
                            if (_listsManager.GetListByIndex(0) != null)
                            {
                                if (_listsManager.GetListByIndex(0).programList != null)
                                {
                                    // in esecuzione
                                    if (_listsManager.GetListByIndex(0).programList.ListInStart == true)
                                    {
                                        bIniziaLista = true;
                                    }
                                }
                            }
                        }

                        // chiusa e all'inizio
                        int nCutInd = 0;
                        if (bIniziaLista == false)
                        {
                            // If the parse fails, nCutInd stays 0, because TryParse sets its out
                            // value to 0. AG_nRigaMatriceEsecuzione restarts at 0 whenever list 0
                            // is not running. When it is running, nCutInd stays 0 and only
                            // bIniziaLista matters.
                            int.TryParse(txtCutsManIndex.Text, out nCutInd);
                            // erinizializza index
                            AG_nRigaMatriceEsecuzione = 0;
                        }

                        // Faccio simulazione nel caso sono in esecuzione oppure ho precedentemente cliccato su fine
                        if (bIniziaLista == true || nCutInd > 0)
                        {
                            // For a running list or a cut index above 0, all three simulation
                            // buttons are disabled and unchecked. The labels are hidden and the
                            // preview fills the area right of the grid, so no editor simulation
                            // can be started from here.
                            btnSimul5.Enabled = false;
                            btnSimul5Pause.Enabled = false;
                            btnSimul5Stop.Enabled = false;
                            btnSimul5.Checked = false;
                            btnSimul5Pause.Checked = false;
                            btnSimul5Stop.Checked = false;
                            _edt.lblSimulOper.Visible = false;
                            _edt.lblSimulPezzo.Visible = false;
                            _edt.lblSimulPannelli.Visible = false;
                            _edt.lblSimulDim.Visible = false;
                            _edt.lblSimulazione.Left = _edt.grdTagli.Width;
                            _edt.lblSimulazione.Width = 2000;
                            _edt.lblSimulazione.Visible = false;
                            _edt.prev.Left = _edt.grdTagli.Width;
                            _edt.prev.Top = 0;
                            _edt.prev.Width = _edt.Width - _edt.grdTagli.Width;
                            _edt.prev.Height = _edt.Height;
                            if (AG_sPannelloEditor == "")
                            {
                                // With no editor panel file, the three mode buttons follow
                                // AG_sTagliRipetuti: "0" checks btnTagli, "1" btnTagliRip and "2"
                                // btnSemiAut. Any other value leaves all three as they are.
                                if (AG_sTagliRipetuti == "0")
                                {
                                    btnTagli.Checked = true;
                                    btnTagliRip.Checked = false;
                                    btnSemiAut.Checked = false;
                                }
                                else if (AG_sTagliRipetuti == "1")
                                {
                                    btnTagli.Checked = false;
                                    btnTagliRip.Checked = true;
                                    btnSemiAut.Checked = false;
                                }
                                else if (AG_sTagliRipetuti == "2")
                                {
                                    btnTagli.Checked = false;
                                    btnTagliRip.Checked = false;
                                    btnSemiAut.Checked = true;
                                }
                            }
                            // Marks the editor panel as not simulated, the counterpart of the
                            // false set by the lister and simulator blocks when a list is running.
                            _edt.AG_bPannelloNoSimulazione = true;
                        }
                        else
                        {
                            // se ha caricato un file
                            if (AG_sPannelloEditor != "")
                            {
                                // conta righe in griglia
                                // se non ho fissato il numero di tagli, se index è posizionata non esegui il test
                                bool bTrovaTagliRet = false; ;
                                // Simulation is allowed when the grid has more than one row. With
                                // a single row, it is allowed when the Tag of cell 4 or cell 5 in
                                // row 0 is a non-empty string. Example: one row with cell 5 Tag
                                // "x" gives true; one row with both Tags null gives false.
                                if (_edt.grdTagli.Rows.Count > 1)
                                {
                                    bTrovaTagliRet = true;
                                }
                                else
                                {
                                    // se ho settato il numero di tagli
                                    if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                                    {
                                        bTrovaTagliRet = true;
                                    }
                                    if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                                    {
                                        bTrovaTagliRet = true;
                                    }
                                }


                                if (bTrovaTagliRet == true)
                                {
                                    // Only btnSimul5 is enabled here; Pause and Stop keep whatever
                                    // state they had before.
                                    btnSimul5.Enabled = true;
                                }
                                else
                                {
                                    btnSimul5.Enabled = false;
                                    btnSimul5Pause.Enabled = false;
                                    btnSimul5Stop.Enabled = false;
                                }

                                if (AG_sTagliRipetuti != "2" && _edt.Simulazione2D == false)
                                {
                                    // btnSimul5Stop loses its Command when the mode is not "2" and
                                    // no 2D simulation is loaded.
                                    btnSimul5Stop.Command = null;
                                }
                            }
                            else
                            {
                                // conta righe in griglia
                                // se non ho fissato il numero di tagli, se index è posizionata non esegui il test
                                bool bTrovaTagliRet = false; ;
                                // The grid test matches the one used for a loaded file: more than
                                // one row, or a non-empty Tag in cell 4 or 5 of the single row.
                                if (_edt.grdTagli.Rows.Count > 1)
                                {
                                    bTrovaTagliRet = true;
                                }
                                else
                                {
                                    // se ho settato il numero di tagli
                                    if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                                    {
                                        bTrovaTagliRet = true;
                                    }
                                    if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                                    {
                                        bTrovaTagliRet = true;
                                    }
                                }
                                if (bTrovaTagliRet == true)
                                {
                                    btnSimul5.Enabled = true;
                                }
                                else
                                {
                                    btnSimul5.Enabled = false;
                                    btnSimul5Pause.Enabled = false;
                                    btnSimul5Stop.Enabled = false;
                                }
                                // After the test, Pause and Stop are disabled and all three
                                // buttons are unchecked in every case, and prev._Simulazione is
                                // cleared. Only btnSimul5 can end up enabled in this branch.
                                btnSimul5Pause.Enabled = false;
                                btnSimul5Stop.Enabled = false;
                                btnSimul5.Checked = false;
                                btnSimul5Pause.Checked = false;
                                btnSimul5Stop.Checked = false;
                                _edt.prev._Simulazione = false;
                                if (AG_sTagliRipetuti == "0")
                                {
                                    btnTagli.Checked = true;
                                    btnTagliRip.Checked = false;
                                    btnSemiAut.Checked = false;
                                }
                                else if (AG_sTagliRipetuti == "1")
                                {
                                    btnTagli.Checked = false;
                                    btnTagliRip.Checked = true;
                                    btnSemiAut.Checked = false;
                                }
                                else if (AG_sTagliRipetuti == "2")
                                {
                                    btnTagli.Checked = false;
                                    btnTagliRip.Checked = false;
                                    btnSemiAut.Checked = true;
                                }
                            }
                        }

                        AG_bRicorsivo = true;
                        // ShowIDPezzi runs again under AG_bRicorsivo, now on the editor's panel,
                        // with the same raise-and-reset around the call.
                        _edt.ShowIDPezzi();
                        AG_bRicorsivo = false;

                        // The machine synoptic moves to page 1 for the editor. AG_sSplitInPresa
                        // becomes "EDITOR" only after all loading, so the next tab change knows to
                        // offer a save.
                        if (TestIpc())
                        {
                            // Cambia pagina del sinottico
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(1);
                        }
                        //segnala che la pagina EDITOR è in presa
                        AG_sSplitInPresa = "EDITOR";

                    }

                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 6,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // OTTIMIZZAZIONE
                if (_optimize != null)
                {

                    // Abilita e disabilita la visualizzazione
                    _optimize.Visible = (this.ribbonControl1.SelectedRibbonTabItem == tabOptim ? true : false);

                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _optimize.Visible)
                    {

                        // Assegna caller
                        AG_sSplitInPresaPrima = "OPTIMIZE";


                        // Nuovo
                        if (AG_sSplitInPresa == "EDITOR")
                        {
                            // controlla se si deve salvare editor
                            string sNomePan = AG_sPannelloEditor;
                            // The optimization block repeats the editor-leaving checks before
                            // switching page. Both the prompt and the automatic save depend on the
                            // editor's current flags and grid.
                            if (AG_sPannelloEditor == "")
                            {
                                sNomePan = "Pannello.Xml";
                            }
                            if (_edt.AG_bModificaEditor && sNomePan != "")
                            {

                                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                //messaggio di richiesta salvataggio
                                if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    btnSave_Click(null, null);
                                }
                            }
                            //SEGHE
                            // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                            if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                            {
                                string sFileName = AG_sDirPannelli;
                                Funzioni.AggiungeSep(ref sFileName);
                                if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                {
                                    File.Delete(sFileName + "TpaCutsAutom.xml");
                                }
                                int nErr = 0;
                                int nNumPans = 0;
                                _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                _edt.AG_bModificaEditor = false;
                            }
                        }

                        // la abilita?           
                        if (btnSalvaOttim.Enabled == true)
                        {
                            // VerificaChiaveArdis is called only while btnSalvaOttim is enabled.
                            // When it is disabled, the lock check at the top of the handler may
                            // already keep the user on this tab.
                            VerificaChiaveArdis();
                        }

                        //pagina ottimizzazione
                        if (TestIpc())
                        {
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(6);
                        }

                        //segnala che la pagina OTTIMIZZA è in presa
                        AG_sSplitInPresa = "OPTIMIZE";
                        // The title uses AG_sListaOptim instead of a panel file. The key-2 variant
                        // below is rebuilt separately for the with-name and without-name cases.
                        if (AG_sListaOptim != "")
                        {
                            this.Text = "BeamBoard: " + Path.GetFileName(AG_sListaOptim);
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV: " + Path.GetFileName(AG_sListaOptim);
                            }
                        }
                        else
                        {
                            this.Text = "BeamBoard";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV";
                            }
                        }
                        if (Program.AG_nChiave == 2)
                        {
                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                            if (AG_sListaOptim != "")
                            {
                                this.Text = "BeamBoard (" + sMessage + "): " + Path.GetFileName(AG_sListaOptim);
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + "): " + Path.GetFileName(AG_sListaOptim);
                                }
                            }
                            else
                            {
                                this.Text = "BeamBoard (" + sMessage + ")";
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + ")";
                                }
                            }
                        }
                    }

                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 7,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // FORZATURE
                if (_Forzature != null)
                {

                    // Abilita e disabilita la visualizzazione
                    _Forzature.Visible = (this.ribbonControl1.SelectedRibbonTabItem == tabForcing ? true : false);
                    
                        // se la m.a.e. è visibile
                        if (_devicesAndMsg != null && _Forzature.Visible)
                        {
                            // Assegna caller
                            AG_sSplitInPresaPrima = "FORCING";


                            // Nuovo
                            if (AG_sSplitInPresa == "EDITOR")
                            {
                                // controlla se si deve salvare editor
                                string sNomePan = AG_sPannelloEditor;
                                // The forcing block offers the same save and automatic
                                // TpaCutsAutom.xml write when the editor is the page being left.
                                if (AG_sPannelloEditor == "")
                                {
                                    sNomePan = "Pannello.Xml";
                                }
                                if (_edt.AG_bModificaEditor && sNomePan != "")
                                {
                                    Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                    sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                    //messaggio di richiesta salvataggio
                                    if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        btnSave_Click(null, null);
                                    }
                                }
                                //SEGHE
                                // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                                if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                                {
                                    string sFileName = AG_sDirPannelli;
                                    Funzioni.AggiungeSep(ref sFileName);
                                    if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                    {
                                        File.Delete(sFileName + "TpaCutsAutom.xml");
                                    }
                                    int nErr = 0;
                                    int nNumPans = 0;
                                    _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                    _edt.AG_bModificaEditor = false;
                                }

                            }


                            //pagina forzature
                            if (TestIpc())
                            {
                                ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(4);
                            }

                            //segnala che la pagina FORZATURE è in presa
                            AG_sSplitInPresa = "FORCING";
                            // Forcing uses synoptic page 4 and a title without a file name.
                            // AG_sSplitInPresa is set to "FORCING" even when TestIpc fails.
                            this.Text = "BeamBoard";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV";
                            }
                            if (Program.AG_nChiave == 2)
                            {
                                Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                this.Text = "BeamBoard (" + sMessage + ")";
                                if (Program.AG_bBeamBoardStandUp)
                                {
                                    this.Text = "BeamBoardV (" + sMessage + ")";
                                }
                            }
                        }
                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 8,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // SIMULATORE 3D
                if (_simul != null)
                {
                    // Abilita e disabilita la visualizzazione
                    splitSimulator.Visible = (this.ribbonControl1.SelectedRibbonTabItem == TabSimulator ? true : false);

                    // Checkpoints 9 through 16 trace the simulator block step by step, because it
                    // has more exits than the others.
                    if (AG_bDebug)
                    {
                        Funzioni.ScriveDebug("BeamMainForm", 9,
                            0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                            AG_sLingua, false);
                    }

                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null)
                    {
                        // The block runs when the simulator tab is selected, or when
                        // AG_bLancioSimul asks for a launch while another tab is selected.
                        if (splitSimulator.Visible == true || AG_bLancioSimul == true)
                        {
                            if (AG_bDebug)
                            {
                                Funzioni.ScriveDebug("BeamMainForm", 10,
                                    0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                    AG_sLingua, false);
                            }

                            // Assegna caller
                            AG_sSplitInPresaPrima = "SIMULATOR3D";


                            // bInizializzaAdesso marks the launch-only case. Trace: another tab is
                            // selected and AG_bLancioSimul is true. The splitter is shown and
                            // _simul made visible. The reload is skipped, CmdFront runs if
                            // _loaded, the request is cleared and the splitter is hidden again.
                            bool bInizializzaAdesso = false;

                            if (splitSimulator.Visible == false && AG_bLancioSimul == true)
                            {
                                // Mostra
                                splitSimulator.Visible = true;

                                bInizializzaAdesso = true;
                            }

                            if (AG_bDebug)
                            {
                                Funzioni.ScriveDebug("BeamMainForm", 11,
                                    0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                    AG_sLingua, false);
                            }

                            if (AG_bLancioSimul == true)
                            {
                                // _simul visibility follows the splitter only on a launch request.
                                // On a plain tab change it is left as it was.
                                _simul.Visible = splitSimulator.Visible;
                            }

                            if (AG_bDebug)
                            {
                                Funzioni.ScriveDebug("BeamMainForm", 12,
                                    0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                    AG_sLingua, false);
                            }


                            // SIMULATOR
                            if (_loaded == true && bInizializzaAdesso == false)
                            {
                                // Nuovo
                                if (AG_sSplitInPresa == "EDITOR")
                                {
                                    // controlla se si deve salvare editor
                                    string sNomePan = AG_sPannelloEditor;
                                    if (AG_sPannelloEditor == "")
                                    {
                                        sNomePan = "Pannello.Xml";
                                    }
                                    if (AG_bDebug)
                                    {
                                        Funzioni.ScriveDebug("BeamMainForm", 13,
                                            0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                            AG_sLingua, false);
                                    }
                                    // The usual editor-save prompt, reached only on a real
                                    // simulator visit after the form has loaded.
                                    if (_edt.AG_bModificaEditor && sNomePan != "")
                                    {
                                        Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                        sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                        //messaggio di richiesta salvataggio
                                        if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            btnSave_Click(null, null);
                                        }
                                    }
                                    //SEGHE
                                    // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                                    if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                                    {
                                        string sFileName = AG_sDirPannelli;
                                        Funzioni.AggiungeSep(ref sFileName);
                                        if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                        {
                                            File.Delete(sFileName + "TpaCutsAutom.xml");
                                        }
                                        int nErr = 0;
                                        int nNumPans = 0;
                                        _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                        _edt.AG_bModificaEditor = false;
                                    }

                                }


                                // inserimento BeamEditor in SIMULATORE
                                if (AG_sSplitInPresa == "LISTER")
                                {
                                    // The preview is taken from the lister's panel when the lister
                                    // is the page being left, otherwise from the editor. Either
                                    // way it ends up in the simulator's right panel.
                                    splitListe.Panel2.Controls.Remove(_edt.lblSimulazione);
                                    splitListe.Panel2.Controls.Remove(_edt.prev);
                                }
                                else
                                {
                                    _edt.Controls.Remove(_edt.lblSimulazione);
                                    _edt.Controls.Remove(_edt.prev);
                                }
                                splitSimulator.Panel2.Controls.Add(_edt.prev);
                                splitSimulator.Panel2.Controls.Add(_edt.lblSimulazione);

                                // LISTA PRESA?
                                bool bInizializza = false;
                                bool bListaInSua = false;

                                // Cerca lista dove inizia tagli
                                if (_listsManager != null)
                                {
                                    // Running-state detection matches the lister block:
                                    // ListInStart, or ActiveRow 0 or more with a cut index above
                                    // 0.
                                    if (_listsManager.GetListByIndex(0) != null)
                                    {
                                        if (_listsManager.GetListByIndex(0).programList != null)
                                        {
                                            // in esecuzione
                                            if (_listsManager.GetListByIndex(0).programList.ListInStart == true)
                                            {
                                                bListaInSua = true;
                                                bInizializza = true;
                                            }
                                            else
                                            {
                                                // se ActiveRow==-1, lista chiusa

                                                // se CUTIND>0, lista aperta/chiusa
                                                int nCutInd;
                                                if (_listsManager.GetListByIndex(0).programList.ActiveRow >= 0 && int.TryParse(txtCutsManIndex.Text, out nCutInd) == true)
                                                {
                                                    if (nCutInd > 0)
                                                    {
                                                        bListaInSua = true;
                                                        bInizializza = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (AG_bDebug)
                                {
                                    Funzioni.ScriveDebug("BeamMainForm", 14,
                                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                        AG_sLingua, false);
                                }

                                // se c'è una lista in esecuzione rimette la simulazione con la = =
                                if (bInizializza == true)
                                {
                                    // The layouts match the lister's but are sized from
                                    // splitSimulator's panels. AG_bPaginaSimul3D is set in both
                                    // branches.
                                    _edt.AG_bPaginaSimul3D = true;
                                    _edt.lblSimulOper.Visible = true;
                                    _edt.lblSimulPezzo.Visible = true;
                                    _edt.lblSimulPannelli.Visible = true;
                                    _edt.lblSimulDim.Visible = true;
                                    _edt.lblSimulazione.Left = 0;
                                    _edt.lblSimulazione.Width = 2000;
                                    _edt.lblSimulazione.Visible = true;
                                    _edt.prev._Simulazione = true;
                                    _edt.prev.Left = 0;
                                    _edt.prev.Top = _edt.lblSimulazione.Height;
                                    _edt.prev.Width = splitSimulator.Panel2.Width;
                                    _edt.prev.Height = splitSimulator.Panel1.Height - _edt.lblSimulazione.Height;
                                }
                                else
                                {
                                    _edt.AG_bPaginaSimul3D = true;
                                    _edt.lblSimulOper.Visible = false;
                                    _edt.lblSimulPezzo.Visible = false;
                                    _edt.lblSimulPannelli.Visible = false;
                                    _edt.lblSimulDim.Visible = false;
                                    _edt.lblSimulazione.Left = 0;
                                    _edt.lblSimulazione.Width = 2000;
                                    _edt.lblSimulazione.Visible = false;
                                    _edt.prev._Simulazione = false;
                                    _edt.prev.Left = 0;
                                    _edt.prev.Top = 0;
                                    _edt.prev.Width = splitSimulator.Panel2.Width;
                                    _edt.prev.Height = splitSimulator.Panel1.Height;
                                }



                                if (AG_bDebug)
                                {
                                    Funzioni.ScriveDebug("BeamMainForm", 15,
                                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                        AG_sLingua, false);
                                }
                                // bLeggeEditor is set true and not changed afterwards, so the
                                // reload, title and ShowIDPezzi steps below run on every real
                                // simulator visit.
                                bool bLeggeEditor = true;
                                // Se esiste Pannello non standard carica questo anzichè il default
                                if (AG_sPannelloListe != "")
                                {

                                    // in esecuzione
                                    if (bListaInSua == true)
                                    {
                                        string sReadRow = "";
                                        // se è Prog.In (guarda riga in esecuzione)
                                        ListUserCtrl list = _listsManager.GetActiveList();
                                        if (list != null)
                                        {
                                            if (list.programList != null)
                                            {
                                                if (list.programList.ListInStart)
                                                {
                                                    // The running row's "#161=" field replaces
                                                    // AG_sPannelloListe exactly as in the lister block,
                                                    // and the last matching field wins.
                                                    int nExeRow = list.GetExeRow();
                                                    list.programList.GetRow((long)nExeRow, ref sReadRow);
                                                    String[] sListRow = sReadRow.Split(';');
                                                    for (int i = 0; i < sListRow.Length; i++)
                                                    {
                                                        if (sListRow[i].IndexOf("#161=") >= 0)
                                                        {
                                                            string sListaTrov = sListRow[i].Substring("#161=".Length);
                                                            AG_sPannelloListe = sListaTrov;
                                                            AG_nRigaPannello = nExeRow;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (bLeggeEditor == true)
                                    {
                                        string sRet = "", sRetTC = "", sRetDesFas = "";
                                        _edt.ResetPannelloTagli();
                                        // legge JOB (!!!) 07/10/2010
                                        AG_bLeggeTutteLeEtichette = false;
                                        bool bEditSgrIni = false;
                                        // The simulator shows the list panel, not the editor
                                        // panel, loaded with the usual reset, read, label and
                                        // SettaTagliRip order.
                                        _edt.LeggePannelloXml(AG_sPannelloListe, true, false, true, false, ref sRet, ref sRetTC, ref sRetDesFas, ref bEditSgrIni);
                                        _edt.LeggePannelloXmlLabel(AG_sPannelloListe, false, true);
                                        _edt.SettaTagliRip();
                                        this.Text = "BeamBoard: " + Path.GetFileName(AG_sPannelloListe);
                                        if (Program.AG_bBeamBoardStandUp)
                                        {
                                            this.Text = "BeamBoardV: " + Path.GetFileName(AG_sPannelloListe);
                                        }
                                        if (Program.AG_nChiave == 2)
                                        {
                                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                            this.Text = "BeamBoard (" + sMessage + "): " + Path.GetFileName(AG_sPannelloListe);
                                            if (Program.AG_bBeamBoardStandUp)
                                            {
                                                this.Text = "BeamBoardV (" + sMessage + "): " + Path.GetFileName(AG_sPannelloListe);
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Gestione nuova
                                    if (bLeggeEditor == true)
                                    {
                                        _edt.ResetPannelloTagli();
                                        _edt.ResetPannello();
                                        _edt.AG_bModificaEditor = false;
                                        this.Text = "BeamBoard";
                                        if (Program.AG_bBeamBoardStandUp)
                                        {
                                            this.Text = "BeamBoardV";
                                        }
                                        if (Program.AG_nChiave == 2)
                                        {
                                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                                            this.Text = "BeamBoard (" + sMessage + ")";
                                            if (Program.AG_bBeamBoardStandUp)
                                            {
                                                this.Text = "BeamBoardV (" + sMessage + ")";
                                            }
                                        }
                                    }
                                }

                                // As in the lister, only a running or positioned list clears
                                // AG_bPannelloNoSimulazione.
                                if (bInizializza)
                                {
                                    _edt.AG_bPannelloNoSimulazione = false;
                                }

                                if (bLeggeEditor == true)
                                {
                                    AG_bRicorsivo = true;
                                    _edt.ShowIDPezzi();
                                    AG_bRicorsivo = false;
                                }

                            }

                            // quando splitter != splitter simul 0 non vi può essere loaded simul = false
                            if (_loadedSimul == false)
                            {
                                // _loadedSimul becomes true on the first pass through this block
                                // and is never cleared here.
                                _loadedSimul = true; // non serve inizialilzzare la console 3D
                            }

                            if (_loaded == true)
                            {
                                // Once the form has loaded, the stored splitter position
                                // AG_nSplitterSimul3D is applied on every pass, and
                                // AG_bSplitterSimul3D records that it was set.
                                splitSimulator.SplitterDistance = AG_nSplitterSimul3D;
                                AG_bSplitterSimul3D = true;
                            }
                            // ok
                            if (_loaded == true && _loadedSimul == true)
                            {
                                if (AG_bLancioSimul == true)
                                {
                                    // CmdFront runs only for a launch request and only once
                                    // _loaded is true. AG_bLancioSimul is cleared inside the same
                                    // check, so a request made before loading stays pending.
                                    _simul.CmdFront();
                                }
                                AG_bLancioSimul = false;
                            }


                            // Ridisegna - invalidazione
                            if (bInizializzaAdesso == false)
                            {

                                if (AG_bDebug)
                                {
                                    Funzioni.ScriveDebug("BeamMainForm", 16,
                                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                                        AG_sLingua, false);
                                }

                                // la inserisce su Simulatore
                                splitSimulator.Panel1.Invalidate();
                                // The simulator's panels are repainted at once so the moved
                                // preview shows, the synoptic moves to page 5, and the simulator
                                // becomes the current page.
                                splitSimulator.Panel1.Refresh();
                                splitSimulator.Panel2.Invalidate();
                                splitSimulator.Panel2.Refresh();

                                //pagina simulazione
                                if (TestIpc())
                                {
                                    ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(5);
                                }
                                AG_sSplitInPresa = "SIMULATOR3D";
                            }
                            else
                            {
                                // In the launch-only case the splitter is hidden again.
                                // AG_sSplitInPresa keeps the page that was current before the
                                // launch.
                                splitSimulator.Visible = false;
                            }

                        }
                    }

                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 17,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }

                // MANUTENZIONE
                if (_Manutenzione != null)
                {

                    // Abilita e disabilita la visualizzazione
                        _Manutenzione.Visible = (this.ribbonControl1.SelectedRibbonTabItem == tabManutenzione ? true : false);
                    
                    // se la m.a.e. è visibile
                    if (_devicesAndMsg != null && _Manutenzione.Visible)
                    {

                        // Assegna caller
                        AG_sSplitInPresaPrima = "MANUTENZIONE";


                        // Nuovo
                        if (AG_sSplitInPresa == "EDITOR")
                        {
                            // controlla se si deve salvare editor
                            string sNomePan = AG_sPannelloEditor;
                            // The maintenance block offers the same editor-leaving save and writes
                            // TpaCutsAutom.xml automatically in mode "2".
                            if (AG_sPannelloEditor == "")
                            {
                                sNomePan = "Pannello.Xml";
                            }
                            if (_edt.AG_bModificaEditor && sNomePan != "")
                            {
                                Funzioni.RisorsaStringa(60, AG_sLingua, out sMessage);
                                sMessage = sMsg + "\"" + sNomePan + "\" ?";

                                //messaggio di richiesta salvataggio
                                if (MessageBox.Show((IWin32Window)this, sMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    btnSave_Click(null, null);
                                }
                            }
                            //SEGHE
                            // salvataggio automatico (solo in alcuni casi particolari) del Pannello.Xml
                            if (AG_sTagliRipetuti == "2" && _edt.grdTagli.Rows.Count > 1)
                            {
                                string sFileName = AG_sDirPannelli;
                                Funzioni.AggiungeSep(ref sFileName);
                                if (File.Exists(sFileName + "TpaCutsAutom.xml"))
                                {
                                    File.Delete(sFileName + "TpaCutsAutom.xml");
                                }
                                int nErr = 0;
                                int nNumPans = 0;
                                _edt.SalvaPannelloXml(sFileName + "TpaCutsAutom.xml", "", false, false, ref nErr, ref nNumPans, false);
                                _edt.AG_bModificaEditor = false;
                            }

                        }


                        //pagina manutenzione
                        if (TestIpc())
                        {
                            ((SynopticPage)_devicesAndMsg.synPageList[0]).SettaPagina(7);
                        }

                        //segnala che la pagina MANUTENZIONE è in presa
                        AG_sSplitInPresa = "MANUTENZIONE";
                        // Maintenance uses synoptic page 7 and a title with no file name, built
                        // with the same standup and key-2 variants.
                        this.Text = "BeamBoard";
                        if (Program.AG_bBeamBoardStandUp)
                        {
                            this.Text = "BeamBoardV";
                        }
                        if (Program.AG_nChiave == 2)
                        {
                            Funzioni.RisorsaStringa(285, AG_sLingua, out sMessage);
                            this.Text = "BeamBoard (" + sMessage + ")";
                            if (Program.AG_bBeamBoardStandUp)
                            {
                                this.Text = "BeamBoardV (" + sMessage + ")";
                            }
                        }
                    }
                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 18,
                        0, "ribbonControl1_SelectedRibbonTabChanged", "", "", 1,
                        AG_sLingua, false);
                }


            }
            catch (System.Exception exc)
            {
                // The error is logged under checkpoint 1 with 0 in place of 1, and the message and
                // stack trace are appended to the method name. The exception is not rethrown, so
                // the ribbon sees a normal return.
                Funzioni.ScriveDebug("BeamMainForm", 1,
                    0, "ribbonControl1_SelectedRibbonTabChanged" + "-" +
                    exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0,
                    AG_sLingua, false);
            }
        }
    }
}
