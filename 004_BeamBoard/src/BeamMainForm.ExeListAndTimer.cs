/*
 * Manages the execution lists shown in the form and the refresh driven by the main timer. Lists
 * come from and go back to _listsManager, while _newDocuments counts the lists opened here, so
 * OpenFileList can refuse a new file or replace the current list first. CloseExeList and
 * OpenFileList end a list the same way: close it through the manager, lower the counter, then
 * reset the manual cut state and the _edt panels. timerMain_Tick polls every function and manual
 * key handler once per tick, but only after Program.AG_bInitCnc is true and TestIpc succeeds. The
 * other members sync buttons with the machine state, pass on password levels, load language files
 * and delete old report files.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using System.Runtime.InteropServices;

using RalneVo.ClassLibraries;



namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm 
	{
        #region Private Methods
        /// <summary>
        /// Closes the active list, first offering to save it when AG_bModificaLister is set. A list
        /// with no FileName gets a name built from the form caption. For example, "Lista: Pezzi_1"
        /// keeps "Pezzi_1" after ": ", is cut at "_" to "Pezzi", and becomes "Pezzi.Xmlst". If the
        /// caption has no "_", sFilename stays empty. If SaveListAs5 returns false, the method
        /// returns at once, so the list stays open and neither the counter nor the panels change.
        /// </summary>
        private void CloseExeList()
		{
			ListUserCtrl exeList = _listsManager.GetActiveList();

            if (exeList != null && exeList.programList != null && exeList.AG_bModificaLister)
            {
                string sMessageBoxText = "";
                Funzioni.RisorsaStringa(341, AG_sLingua, out sMessageBoxText);
                 
                string sFilename = exeList.FileName;
                
                if (sFilename == "")
                {
                    string sNomeLista = this.Text;

                    int dot = sNomeLista.ToUpperInvariant().IndexOf(": ");
                    if (dot >= 0)
                    {
                        // Without this check, a caption ending in ": " would leave an empty name,
                        // because Substring at the end returns "".
                        if (sNomeLista.Length > dot + 2)
                            sNomeLista = sNomeLista.Substring(dot + 2);
                    }

                    dot = sNomeLista.ToUpperInvariant().IndexOf("_");
                    if (dot >= 0)
                    {
                        sNomeLista = sNomeLista.Substring(0, dot);
                        // The search runs on the upper-cased text, so ".xml" in any case is also
                        // removed.
                        dot = sNomeLista.ToUpperInvariant().IndexOf(".XML");
                        if (dot >= 0)
                        {
                            sNomeLista = sNomeLista.Substring(0, dot);
                        }
                        sNomeLista += ".Xmlst";

                        sFilename = sNomeLista;
                    }
                }

                // Button2 (No) is the default, so pressing Enter closes without saving.
                if (MessageBox.Show(this, sMessageBoxText, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    if (exeList.SaveListAs5(sFilename) == false)
                    {
                        return;
                    }				
                }
            }

			// This part also runs when no save was offered. With no active list nothing is closed,
			// but the counter and the panels are still reset.
			if (exeList != null) {
				_listsManager.CloseList(exeList, true);
			}

			// The guard keeps the counter from going below zero.
			if (_newDocuments > 0)
			{
				_newDocuments--;
				
			}

           

            // OpenFileList repeats this reset in the same order: AG_nRigaPannelloTagliMan is
            // zeroed before RigaMatriceEsecuzione runs.
            ResetCutsMan();
            AG_nRigaPannelloTagliMan = 0;
            RigaMatriceEsecuzione();
      
            _edt.ResetPannelloTagli();
            _edt.ResetPannello();

		}

		/// <summary>
		/// Saves the active list under the file name stored in its programList. It does nothing
		/// when no list is active.
		/// </summary>
		private void SaveExeList()
		{
			ListUserCtrl exeList = _listsManager.GetActiveList();
			if (exeList != null)
			{
				exeList.SaveListAs(exeList.programList.FileName);
			}
		}

		/// <summary>
		/// Passes an empty name to SaveListAs, whereas SaveExeList passes the stored file name.
		/// </summary>
		private void SaveAsExeList()
		{
			ListUserCtrl exeList = _listsManager.GetActiveList();
			if (exeList != null)
			{
				exeList.SaveListAs("");
			}
		}

		/// <summary>
		/// Saves every list held by _listsManager, looked up by index, each under its own stored
		/// file name.
		/// </summary>
		private void SaveAllExeList()
		{
			for (int i = 0; i < _listsManager.ListsCount; i++)
			{
				ListUserCtrl exeList = _listsManager.GetListByIndex(i);
				exeList.SaveListAs(exeList.programList.FileName);
			}
		} 

		/// <summary>
		/// With more than one document counted, it shows error resource 244 and opens nothing. With
		/// exactly one, it closes that list without asking to save and resets the panels as
		/// CloseExeList does, so the new file replaces it. Any exception in these steps is shown in
		/// a message box, and the method returns normally.
		/// </summary>
		private void OpenFileList(string listName)
		{
			try
			{
				if (_newDocuments > 1)
				{
                    string sMessage = "";
                    Funzioni.RisorsaStringa(244, AG_sLingua, out sMessage);
                    MessageBox.Show(sMessage, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if (_newDocuments == 1)
				{
					ListUserCtrl exeList = _listsManager.GetActiveList();

					if (exeList != null)
					{
						_listsManager.CloseList(exeList, true);
					}
			
					if (_newDocuments > 0)
					{
						_newDocuments--;
				
					}

                    ResetCutsMan();
                    AG_nRigaPannelloTagliMan = 0;
                    RigaMatriceEsecuzione();

                    _edt.ResetPannelloTagli();
                    _edt.ResetPannello();

				}

				// The file is opened and closed at once only to make sure it can be read.
				// File.Open throws, and the catch below reports it, before any list control is
				// built.
				FileStream fs = File.Open(listName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				fs.Close();
				
				ListUserCtrl exeList2 = new ListUserCtrl(_moduleIpcComm, _langManager, this, 0 , this );	//nuovo
				_listsManager.BeamMainForm1 = this;
				exeList2.BeamMainForm1 = this;

				LoadColorsAndFont(exeList2);
				
				// The tab text is the part after the last backslash. With no backslash,
				// LastIndexOf gives -1, Remove(0, 0) removes nothing, and the whole string is
				// kept.
				exeList2.Text = listName.Remove(0, listName.LastIndexOf('\\') + 1);
				// The list is added before LoadList, so a failed load is undone through the
				// manager in the else branch.
				_listsManager.AddList(exeList2);

				if (exeList2.LoadList(listName))
				{

					exeList2.ResizeList();
					
					_listsManager.BeamMainForm1 = this;
					exeList2.BeamMainForm1 = this;

					// The list buttons are switched on only when OpenedLists is 1, that is, for
					// the first list.
					if (OpenedLists == 1)
					{
						enableListButtons(true);
					}

					exeList2.SelectRow(1);

					// The counter grows only after a successful load.
					_newDocuments++;

				}
				else
				{
					_listsManager.CloseList(exeList2, true);
				}

			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// When Program.AG_nChiave is 2, only New and Close follow enabled, and Open, Save and Save
		/// As are always disabled. For any other value all five buttons follow enabled.
		/// </summary>
		private void enableListButtons(bool enabled)
		{
            if(Program.AG_nChiave == 2)
            {
                this.btnNewList.Enabled = enabled;
                this.btnOpenList.Enabled = false;
                this.btnSaveList.Enabled = false;
                this.btnSaveListAs.Enabled = false;
                this.btnCloseList.Enabled = enabled;
            }
            else
            {
                this.btnNewList.Enabled = enabled;
                this.btnOpenList.Enabled = enabled;
                this.btnSaveList.Enabled = enabled;
                this.btnSaveListAs.Enabled = enabled;
                this.btnCloseList.Enabled = enabled;
            }
		}

       
        /// <summary>
        /// Sets the button flags from _stateMachine.ActualMachineState. Start, Setpoint and
        /// EndBegin each turn on exactly one of the Start, SetPoint and End flags, and Nothing
        /// clears all of them. LaserButtonState is cleared only in EndBegin and Nothing; in the
        /// other states it keeps its value. A state not listed changes none of these flags.
        /// HoldButtonState always follows InHold.
        /// </summary>
        private void UpdateButtonsState()
		{
			switch (_stateMachine.ActualMachineState)
			{
				case MachineStateValue.Start:
					StartButtonState = true;
					SetPointButtonState = false;
					EndButtonState = false;
                    // Because && binds tighter than ||, this reads as: btnHold unchecked, or
                    // btnHold5 unchecked, or (AG_sTagliRipetuti is "2" and btnSimul5Pause
                    // unchecked). When it holds, the four simulation labels are cleared.
                    if (!this.btnHold.Checked || !this.btnHold5.Checked ||
                        this.AG_sTagliRipetuti == "2" && !this.btnSimul5Pause.Checked)
					{
						// Invoke runs each setter on the thread that owns the label, so this code
						// can run off the UI thread.
						_edt.lblSimulOper.Invoke(new delLblSimulOper(SetLblSimulOper), new Object[] {""});
						_edt.lblSimulPezzo.Invoke(new delLblSimulPezzo(SetLblSimulPezzo), new Object[] {""});
						_edt.lblSimulPannelli.Invoke(new delLblSimulPannelli(SetLblSimulPannelli), new Object[] {""});
						_edt.lblSimulDim.Invoke(new delLblSimulDim(SetLblSimulDim), new Object[] {""});
					}
					break;
				case MachineStateValue.Setpoint:
					StartButtonState = false;
					SetPointButtonState = true;
					EndButtonState = false;
					break;
				case MachineStateValue.EndBegin:
					StartButtonState = false;
					SetPointButtonState = false;
					EndButtonState = true;
					LaserButtonState = false;
					break;
				case MachineStateValue.Nothing:
					StartButtonState   = false;
					SetPointButtonState = false;
					EndButtonState      = false;
					LaserButtonState    = false;
					break;
			}

			HoldButtonState = _stateMachine.InHold;

		}

		/// <summary>
		/// Opens the language file when it exists. Otherwise it closes the splash screen, shows the
		/// missing path, and kills the current process, so the caller never continues without the
		/// file.
		/// </summary>
		private void InitLangFiles(PrinefenLanguage lang, string filename)
		{
			if (File.Exists(filename))
			{
				lang.OpenRead(filename);
			}
			else
			{
				RalneVo.SplashAbout.v2.SplashScreen.Close();
				MessageBox.Show(this, "Language file not found " + filename, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Process.GetCurrentProcess().Kill();
			}
		}
#endregion Private Methods

        /// <summary>
        /// Does nothing until Program.AG_bInitCnc is true and TestIpc succeeds. After that, each
        /// handler below is called with no arguments in this fixed order on every tick.
        /// </summary>
        private void timerMain_Tick(object sender, System.EventArgs e)
        {
            if (Program.AG_bInitCnc == false )
                return;

            if (!TestIpc())
                    return;

            btnTastiFunP1R1F3_Pagina_Click();
            btnTastiFunP1R1F5_Pagina_Click();
            btnTastiFunP1R1F6_Pagina_Click();
            btnTastiFunP1R1F7_Pagina_Click();
            btnTastiFunP1R1F8_Pagina_Click();
            btnTastiFunP1R1F9_Pagina_Click();
            btnTastiFunP1R2F2_Pagina_Click();
            btnTastiFunP1R2F3_Pagina_Click();
            btnTastiFunP1R2F4_Pagina_Click();
            btnTastiFunP1R2F5_Pagina_Click();
            btnTastiFunP1R2F6_Pagina_Click();
            btnTastiFunP1R2F8_Pagina_Click();
            btnTastiFunP1R2F9_Pagina_Click();
            btnTastiFunP1R3F2_Pagina_Click();
            btnTastiFunP1R3F3_Pagina_Click();
            btnTastiFunP1R3F4_Pagina_Click();
            btnTastiFunP1R3F5_Pagina_Click();
            btnTastiFunNewP1R3F4_Pagina_Click();
            btnTastiFunNewP1R1F7_Pagina_Click();
            btnTastiFunNewP1R2F6_Pagina_Click();
            btnTastiFunNewP1R2F7_Pagina_Click();
            btnTastiFunNewP1R3F5_Pagina_Click();
            btnTastiFunNewP1R3F6_Pagina_Click();
            btnTastiFunNewP1R3F7_Pagina_Click();
            btnTastiFunNewP1R5F7_Pagina_Click();
            btnTastiFunNewP1R6F1_Pagina_Click();
            btnTastiFunNewP1R6F2_Pagina_Click();
            btnTastiFunNewP1R6F3_Pagina_Click();
            btnTastiFunNewP1R6F4_Pagina_Click();
            btnTastiFunNewP1R6F5_Pagina_Click();
            btnTastiFunNewP1R6F6_Pagina_Click();
            btnTastiFunNewP1R6F7_Pagina_Click();
            btnTastiFunNewP1R7F1_Pagina_Click();
            btnTastiFunNewP1R7F2_Pagina_Click();
            btnTastiFunNewP1R7F3_Pagina_Click();
            btnTastiFunNewP1R7F4_Pagina_Click();
            btnTastiFunNewP1R7F5_Pagina_Click();
            btnTastiFunNewP1R7F6_Pagina_Click();
            btnTastiFunNewP1R7F7_Pagina_Click();
            btnTastiFunP1R4F2_Pagina_Click();
            btnTastiFunP1R4F3_Pagina_Click();
            btnTastiFunP1R4F4_Pagina_Click();
            btnTastiFunP1R4F5_Pagina_Click();
            btnTastiFunP1R4F6_Pagina_Click();
            btnTastiFunP1R4F7_Pagina_Click();

            btnTastiFunP2R1F2_Pagina_Click();
            btnTastiFunP2R1F3_Pagina_Click();
            btnTastiFunP2R1F4_Pagina_Click();
            btnTastiFunP2R1F5_Pagina_Click();

            // The flag is cleared before the btnTastiMan handlers run and is read again after
            // them. tabManutenzione pulses only when the flag is true at that point.
            AG_bManutenzione = false;

            btnTastiManR1C1_Pagina_Click();
            btnTastiManR1C2_Pagina_Click();
            btnTastiManR1C3_Pagina_Click();
            btnTastiManR1C4_Pagina_Click();
            btnTastiManR1C5_Pagina_Click();
            btnTastiManR1C6_Pagina_Click();
            btnTastiManR1C7_Pagina_Click();
            btnTastiManR2C1_Pagina_Click();
            btnTastiManR2C2_Pagina_Click();
            btnTastiManR2C3_Pagina_Click();
            btnTastiManR2C4_Pagina_Click();
            btnTastiManR2C5_Pagina_Click();
            btnTastiManR2C6_Pagina_Click();
            btnTastiManR2C7_Pagina_Click();
            btnTastiManR3C1_Pagina_Click();
            btnTastiManR3C2_Pagina_Click();
            btnTastiManR3C3_Pagina_Click();
            btnTastiManR3C4_Pagina_Click();
            btnTastiManR3C5_Pagina_Click();
            btnTastiManR3C6_Pagina_Click();
            btnTastiManR3C7_Pagina_Click();
            btnTastiManR4C1_Pagina_Click();
            btnTastiManR4C2_Pagina_Click();
            btnTastiManR4C3_Pagina_Click();
            btnTastiManR4C4_Pagina_Click();
            btnTastiManR4C5_Pagina_Click();
            btnTastiManR4C6_Pagina_Click();
            btnTastiManR4C7_Pagina_Click();
            btnTastiManR5C1_Pagina_Click();
            btnTastiManR5C2_Pagina_Click();
            btnTastiManR5C3_Pagina_Click();
            btnTastiManR5C4_Pagina_Click();
            btnTastiManR5C5_Pagina_Click();
            btnTastiManR5C6_Pagina_Click();
            btnTastiManR5C7_Pagina_Click();
            btnTastiManR6C1_Pagina_Click();
            btnTastiManR6C2_Pagina_Click();
            btnTastiManR6C3_Pagina_Click();
            btnTastiManR6C4_Pagina_Click();
            btnTastiManR6C5_Pagina_Click();
            btnTastiManR6C6_Pagina_Click();
            btnTastiManR6C7_Pagina_Click();
            btnTastiManR7C1_Pagina_Click();
            btnTastiManR7C2_Pagina_Click();
            btnTastiManR7C3_Pagina_Click();
            btnTastiManR7C4_Pagina_Click();
            btnTastiManR7C5_Pagina_Click();
            btnTastiManR7C6_Pagina_Click();
            btnTastiManR7C7_Pagina_Click();

            // The tab is touched only once _loaded is set.
            if (_loaded)
            {
                if (AG_bManutenzione)
                {
                    this.tabManutenzione.Pulse(1);
                }
                else
                {
                    this.tabManutenzione.StopPulse();
                }
            }

            // These two run on every tick that passes the checks above. The XML report rows are
            // updated only when AG_bXmlReport is set.
            RigaMatriceEsecuzione();
            VerificaPulsanteStart();

            if (AG_bXmlReport)
            {
                RigaMatriceXmlReportPower();
                SetExecRow();
            }
        }

        /// <summary>
        /// Gives the new level to _devicesAndMsg, and to _devicesAndMsgTaglioManuale when it
        /// exists. On the first synoptic page, control 4 is read as an LCDAxe whose Tag holds
        /// AxisData. The Count &gt; 4 check is what makes index 4 valid. The level is passed on
        /// only when that axis is of type CAXTYPE_PLANCETTA and has a plancetta.
        /// </summary>
        private void _pswManager_SendPassword(short passwordLevel)
        {
            _devicesAndMsg.PasswordLevel = passwordLevel;
            if (_devicesAndMsgTaglioManuale != null)
                _devicesAndMsgTaglioManuale.PasswordLevel = passwordLevel;

            if (_devicesAndMsg != null && _devicesAndMsg.synPageList.Count > 0)
            {
                SynopticPage page0 = (SynopticPage)_devicesAndMsg.synPageList[0];

                if (page0 != null && page0.panel != null && page0.panel.Controls.Count > 4)
                {
                    AxisData data = (AxisData)((LCDAxe)page0.panel.Controls[4]).Tag;

                    if ((int)data.axis.Type == (int)RalneVo.CncInizialization.v2.TmacDef.TundefAxisHandlingType.CAXTYPE_PLANCETTA && data.plancetta != null)
                    {
                        ((AxisControl)data.plancetta).nPasswordLevel = passwordLevel;
                    }

                }
            }

            switch (passwordLevel)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;

            }
        }

        /// <summary>
        /// Deletes BeamBoard_Errori_*.Txt and BeamBoard_Avvisi_*.Txt files in the report folder by
        /// their last write time. Zero or fewer days skips the cleanup. For example, with 10 days
        /// on day 50, a file written this year before day 40 is deleted, and every file from last
        /// year goes, since 50 - 10 &gt; 0. On day 5, nGiorniProgAnno is 5, so a file from last
        /// year goes only if it was written before day 360. A file from any earlier year is always
        /// deleted. The first exception stops the cleanup and is shown in a message box.
        /// </summary>
        public void PuliziaReport()
        {
            try
            {
                if (AG_nGiorniPuliziaReport <= 0)
                {
                    return;
                }

                int nGiorni = AG_nGiorniPuliziaReport;

                string sPercorso = "";
                sPercorso = RalneVo.ClassLibraries.PrinefenIni.GetDirReport();
                // sPercorso is joined straight to each file name below, with no separator added in
                // between.
                Funzioni.AggiungeSep(ref sPercorso);

                DirectoryInfo di = new DirectoryInfo(sPercorso);
                foreach (FileInfo fi in di.GetFiles("BeamBoard_Errori_*.Txt"))
                {
                    DateTime dDataAccesso;
                    dDataAccesso = File.GetLastWriteTime(sPercorso + fi.Name);

                    if (dDataAccesso.Year == DateTime.Now.Year)
                    {
                        if (dDataAccesso.DayOfYear < DateTime.Now.DayOfYear - nGiorni)
                        {
                            File.Delete(sPercorso + fi.Name);
                        }
                    }
                    else if (dDataAccesso.Year == DateTime.Now.Year - 1)
                    {
                        if ((DateTime.Now.DayOfYear - nGiorni) > 0)
                        {
                            File.Delete(sPercorso + fi.Name);
                        }
                        else
                        {
                            int nGiorniProgAnno = nGiorni - DateTime.Now.DayOfYear;
                            if (dDataAccesso.DayOfYear < (365 - nGiorniProgAnno))
                            {
                                File.Delete(sPercorso + fi.Name);
                            }
                        }
                    }
                    else if (dDataAccesso.Year < DateTime.Now.Year)
                    {
                        File.Delete(sPercorso + fi.Name);
                    }

                }

                // The same day rules are applied to the warning report files.
                DirectoryInfo DriInfo = new DirectoryInfo(sPercorso);
                foreach (FileInfo fi in DriInfo.GetFiles("BeamBoard_Avvisi_*.Txt"))
                {
                    DateTime dDataAccesso = File.GetLastWriteTime(sPercorso + fi.Name);

                    if (dDataAccesso.Year == DateTime.Now.Year)
                    {
                        if (dDataAccesso.DayOfYear < DateTime.Now.DayOfYear - nGiorni)
                        {
                            File.Delete(sPercorso + fi.Name);
                        }
                    }
                    else if (dDataAccesso.Year == DateTime.Now.Year - 1)
                    {
                        if ((DateTime.Now.DayOfYear - nGiorni) > 0)
                        {
                            File.Delete(sPercorso + fi.Name);
                        }
                        else
                        {
                            int nGiorniProgAnno = nGiorni - DateTime.Now.DayOfYear;
                            if (dDataAccesso.DayOfYear < (365 - nGiorniProgAnno))
                            {
                                File.Delete(sPercorso + fi.Name);
                            }
                        }
                    }
                    else if (dDataAccesso.Year < DateTime.Now.Year)
                    {
                        File.Delete(sPercorso + fi.Name);
                    }

                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "PuliziaReport");
            }
        }
    }

}
