//=================================================================================================
// BeamMainForm.cs
//
// Finestra principe di BeamBoard.
//
//=================================================================================================
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DevComponents.DotNetBar;
using RalneVo.ClassLibraries;

//=================================================================================================
namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		//=========================================================================================================
		public void RitardoMs(int nRitardo)
		{
			// Waits at least nRitardo milliseconds while pumping window messages with
			// Application.DoEvents, so the form keeps handling input during the wait; zero returns
			// at once. Example: RitardoMs(200) loops until the Stopwatch reports 200 ms or more,
			// and a negative value leaves after one pass of the do-while.
			if (nRitardo == 0)
			{
				return;
			} // if (nRitardo == 0)
			Stopwatch SW_Time = new Stopwatch();
			SW_Time.Start();
			do
			{
				Application.DoEvents();
			}
			while (SW_Time.ElapsedMilliseconds < nRitardo);
			SW_Time.Stop();
		} // fine funzione RitardoMs

		//-------------------------------------------------------------------------
		// Botton Lista File Pannelli Close
		private void btnCloseList_Click(object sender, EventArgs e)
		{
			// Closing is refused while the first list of _listsManager is running, using the same
			// null-checked chain as the semi-automatic button.
			bool ExecutingProgramList = false;
			if (
					(_listsManager != null)
				&&
					(_listsManager.GetListByIndex(0) != null)
				&&
					(_listsManager.GetListByIndex(0).programList != null)
				&&
					(_listsManager.GetListByIndex(0).programList.ListInStart)
			)
			{
				ExecutingProgramList = true;
			}
			if (ExecutingProgramList)
			{
				string sLog = "";
				Funzioni.RisorsaStringa(62, AG_sLingua, out sLog); // 62: Attenzione, impossibile chiudere. Programma in esecuzione
				MessageBox.Show(this, sLog, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Clears the list panel name and rebuilds the window title: "BeamBoard", or
			// "BeamBoardV" when AG_bBeamBoardStandUp is set; when Program.AG_nChiave is 2 the text
			// of resource 285 is added in parentheses instead.
			AG_sPannelloListe = "";
			Text = "BeamBoard";
			if (Program.AG_bBeamBoardStandUp)
			{
				Text = "BeamBoardV";
			}
			if (Program.AG_nChiave == 2)
			{
				string sCodic = "";
				Funzioni.RisorsaStringa(285, AG_sLingua, out sCodic);
				Text = "BeamBoard (" + sCodic + ")";

				if (Program.AG_bBeamBoardStandUp)
				{
				    Text = "BeamBoard V (" + sCodic + ")";
				} // if (Program.AG_bBeamBoardStandUp)
			}
		} // btnCloseList_Click

		//-------------------------------------------------------------------------
		// Imposta velocità simulazione al valore normale
		private void btnSpeedX1_Click(object sender, EventArgs e)
		{
			// The speed buttons pass their multiplier straight to CmdSetSpeed: 1, 2, 5 or 10.
			_simul.CmdSetSpeed(1);
		} // btnSpeedX1_Click

		//-------------------------------------------------------------------------
		// Botton Editor Start Semiautomatici
		private void btnSimul5_Click(object sender, EventArgs e)
		{
			// The click has already toggled Checked, so true means start or resume and false means
			// the user is turning the simulation off.
			if (btnSimul5.Checked)
			{
				// In semi-automatic mode the current editor panel is saved as TpaCutsAutom.xml in
				// the report directory, deleting any previous copy first, and
				// AG_bStartSemiAutomatici is raised; while that flag is set, unchecking this
				// button or the pause button is reverted.
				if (AG_sTagliRipetuti == "2")
				{
					//bb1.15 5.502
					string sDirTao = PrinefenIni.GetDirReport();
					Funzioni.AggiungeSep(ref sDirTao);
					string sDirPanels = AG_sDirPannelli;
					Funzioni.AggiungeSep(ref sDirPanels);
					if (File.Exists(sDirTao + "TpaCutsAutom.xml"))
					{
						File.Delete(sDirTao + "TpaCutsAutom.xml");
					}
					int nPezziOttenibili = 0;
					int nPezziRichiesti = 0;
					// The two piece counters are filled by SalvaPannelloXml but not read by this
					// handler.
					_edt.SalvaPannelloXml(sDirTao + "TpaCutsAutom.xml", "", false, false, ref nPezziOttenibili, ref nPezziRichiesti, false);
					_edt.AG_bModificaEditor = false;
					AG_bStartSemiAutomatici = true;
				} // AG_sTagliRipetuti == "2" 
				// A fresh start, with pause not checked, restarts the simulation from row 0;
				// resuming from pause keeps the row reached in AG_nRigaSimulazione.
				if (!btnSimul5Pause.Checked)
				{
					_edt.AG_nRigaSimulazione = 0;
				}
					// Pause and stop become available and both start unchecked for the new run.
					btnSimul5Pause.Enabled = true;
					btnSimul5Stop.Enabled = true;
					btnSimul5Pause.Checked = false;
					btnSimul5Stop.Checked = false;
				// Simulazione tavoli editor
				_edt.lblSimulazione.Left = _edt.prev.Left;
				_edt.lblSimulazione.Width = 2000;
				_edt.lblSimulOper.Text = "";
				_edt.lblSimulPezzo.Text = "";
				_edt.lblSimulPannelli.Text = "";
				_edt.lblSimulDim.Text = "";
				_edt.prev.Top = _edt.lblSimulazione.Height;
				_edt.prev.Height = _edt.Height - _edt.lblSimulazione.Height;
				_edt.lblSimulazione.Visible = true;
				_edt.lblSimulOper.Visible = true;
				_edt.lblSimulPezzo.Visible = true;
				_edt.lblSimulPannelli.Visible = true;
				_edt.lblSimulDim.Visible = true;
				//bb1.16.000 Aggiunta larghezza pannello minore larghezza pinze
				//distanza tavoli
				bool bDistanzaMinore = false;
				if (Convert.ToDouble(_edt.txtLarg.Text) < Convert.ToDouble(AG_sDistanzaMinimaPinze))
				{
					bDistanzaMinore = true;
				} // larghezza pannello
				bool bPositioningOff = false;
				if (!(btnTagli.Checked) || bDistanzaMinore)
				{
					bPositioningOff = true;
				} // btnTagli.Checked
					// Trims and groove settings, then the frame size, positioning flag and pinze
					// are pushed to the preview before it is redrawn; the same sequence recurs on
					// the resume, turn-off and stop paths.
					_edt.prev.SetRifiliLama(_edt.txtRifiloPretaglio.Text, _edt.txtRifiloLong.Text, _edt.txtRifiloTrasversale.Text, _edt.txtRifiloZeta.Text,
											AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);
				_edt.prev.SetFrameDimensions(Convert.ToDouble(_edt.txtLarg.Text), Convert.ToDouble(_edt.txtLung.Text), Convert.ToDouble(_edt.txtSpes.Text), bPositioningOff, pinze);
				_edt.Show(-1); // Riaggiorna mentre si visualizza la simulazione semiautomatica, cancella colori che appaiono durante la simulazione ad 2d
				_edt.ShowIDPezzi();

				// Outside semi-automatic mode the 2D simulation is loaded through
				// CaricaMatricePezzo; when no .Txn file named after the panel exists in the report
				// directory, or the editor is marked modified, the user is asked first, and Yes
				// saves the panel with btnSave_Click before loading.
				if (AG_sTagliRipetuti != "2")
				{
					// Ricarico il pannello da file se differente simul2d e cam
					string sFile = AG_sPannelloEditor;
					string sDirTao = PrinefenIni.GetDirReport();
					Funzioni.AggiungeSep(ref sDirTao);
					if ((!File.Exists(sDirTao + Path.GetFileNameWithoutExtension(sFile) + ".Txn")) || _edt.AG_bModificaEditor)
					{
						string sLog = "";
						Funzioni.RisorsaStringa(60, AG_sLingua, out sLog); // 60: Eseguire la simulazione 2D del pannello
						string sMessaggio = sLog;
						// An empty panel name is shown in the question as "Pannello.Xml".
						if (sFile == "")
						{
							sFile = "Pannello.Xml";
						}
						if (MessageBox.Show(this, sMessaggio + "\"" + sFile + "\" ?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							btnSave_Click(null, null);
							_edt.Simulazione2D = true;
							int nRetValue = 0;
							bool bOptimizeError;
							bool bOverQuantity;
							int nPiecesOptimized;
							// The out results of CaricaMatricePezzo are not used by this handler.
							_edt.CaricaMatricePezzo(ref nRetValue, 0, 0, out bOptimizeError, out nPiecesOptimized, out bOverQuantity); // false: modifica visualizzazione in ogni caso
						} //SI
					}
					else
					{
						_edt.Simulazione2D = true;
						int nRetValue = 0;
						bool bOptimizeError;
						bool bOverQuantity;
						int nPiecesOptimized;
						_edt.CaricaMatricePezzo(ref nRetValue, 0, 0, out bOptimizeError, out nPiecesOptimized, out bOverQuantity); // false: modifica visualizzazione in ogni caso
					}
				}

				// When not paused, the editor layout goes back to normal after the start: labels
				// hidden, preview at full height, trims and frame recomputed, and pause and stop
				// unchecked.
				if (!btnSimul5Pause.Checked)
				{
					// Normale visualizzazione editor
					_edt.lblSimulazione.Visible = false;
					_edt.lblSimulOper.Visible = false;
					_edt.lblSimulPezzo.Visible = false;
					_edt.lblSimulPannelli.Visible = false;
					_edt.lblSimulDim.Visible = false;
					_edt.prev.Top = 0;
					_edt.prev.Height = _edt.Height;
					//bb1.16.000 Aggiunta larghezza pannello minore larghezza pinze
					//distanza tavoli
					bDistanzaMinore = false;
					if (Convert.ToDouble(_edt.txtLarg.Text) < Convert.ToDouble(AG_sDistanzaMinimaPinze))
					{
						bDistanzaMinore = true;
					}
					bPositioningOff = false;
					if(!(btnTagli.Checked) || bDistanzaMinore)
					{
						bPositioningOff = true;
					} // btnTagli.Checked
					_edt.prev.SetRifiliLama(_edt.txtRifiloPretaglio.Text, _edt.txtRifiloLong.Text, _edt.txtRifiloTrasversale.Text, _edt.txtRifiloZeta.Text,
											AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);
					_edt.prev.SetFrameDimensions(Convert.ToDouble(_edt.txtLarg.Text), Convert.ToDouble(_edt.txtLung.Text), Convert.ToDouble(_edt.txtSpes.Text), bPositioningOff, pinze);
					_edt.Show(-1); // Riaggiorna mentre si visualizza la simulazione semiautomatica, cancella colori che appaiono durante la simulazione ad 2d
					_edt.ShowIDPezzi();
					btnSimul5Pause.Checked = false;
					btnSimul5Stop.Checked = false;
				}
			}
			else
			{
				// Eseguite semiautomatica DEVO RIPOETARMI DA EVENTO BUTTON CLICK PERCHE' SE 
				//CLICK VIENE FATTO DA ROBOT EVENTO E' VANIFICATO DALL'INIZIO ESECUZIONE.
				if (AG_bStartSemiAutomatici && AG_sTagliRipetuti == "2")
				{
					// Unchecking is reverted while a semi-automatic run is active;
					// btnSimul5Stop_Click clears AG_bStartSemiAutomatici, after which this branch
					// proceeds.
					btnSimul5.Checked = true;
					return;
				}
				// Normale visualizzazione editor
				_edt.prev._Simulazione = false;
				// Hides the simulation labels and gives the preview the editor's full height
				// before it is redrawn.
				_edt.lblSimulazione.Visible = false;
				_edt.lblSimulOper.Visible = false;
				_edt.lblSimulPezzo.Visible = false;
				_edt.lblSimulPannelli.Visible = false;
				_edt.lblSimulDim.Visible = false;
				_edt.prev.Top = 0;
				_edt.prev.Height = _edt.Height;
				//bb1.16.000 Aggiunta larghezza pannello minore larghezza pinze
				//distanza tavoli
				bool bDistanzaMinore = false;
				// Same positioning-off rule as when starting: plain cuts unchecked or panel
				// narrower than AG_sDistanzaMinimaPinze.
				if (Convert.ToDouble(_edt.txtLarg.Text) < Convert.ToDouble(AG_sDistanzaMinimaPinze))
				{
					bDistanzaMinore = true;
				}
				bool bPositioningOff = false;
				if (!(btnTagli.Checked) || bDistanzaMinore)
				{
					bPositioningOff = true;
				} // btnTagli.Checked
				_edt.prev.SetRifiliLama(_edt.txtRifiloPretaglio.Text, _edt.txtRifiloLong.Text, _edt.txtRifiloTrasversale.Text, _edt.txtRifiloZeta.Text,
										AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);
				_edt.prev.SetFrameDimensions(Convert.ToDouble(_edt.txtLarg.Text), Convert.ToDouble(_edt.txtLung.Text), Convert.ToDouble(_edt.txtSpes.Text), bPositioningOff, pinze);
				_edt.Show(-1); // Riaggiorna mentre si visualizza la simulazione semiautomatica, cancella colori che appaiono durante la simulazione ad 2d
				_edt.ShowIDPezzi();
}
		} // fine funzione btnSimul5_Click

		#region
		/* progetto */ 

		//-------------------------------------------------------------------------
		// Editor - Distanze pinze
		private void btnSetPoint_Click(object sender, EventArgs e)
		{
		}

		#endregion
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		// Accende/Spegne Laser
		private void btnLaser_Click(object sender, EventArgs e)
		{
			// A checked laser button binds the stop button to the end command and enables it; the
			// laser button is then always unchecked, so it behaves like a push button.
			if (btnLaser.Checked)
			{
				btnSimul5Stop.Command = _cmdList.cmdEnd;
				btnSimul5Stop.Enabled = true;
			}
			btnLaser.Checked = false;
		} // btnLaser_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista Frontale
		private void btnSimulFront_Click(object sender, EventArgs e)
		{
			_simul.CmdFront();
		} // btnSimulFront_Click

		//-------------------------------------------------------------------------
		// Imposta risoluzione simulazione in bassa qualità
		private void btnSimulLow_Click(object sender, EventArgs e)
		{
			// The resolution values fall as quality rises across the three handlers: 8 low, 4
			// normal, 1 high.
			_simul.CmdResolution(8);
		} // btnSimulLow_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista dall' alto
		private void btnSimulUp_Click(object sender, EventArgs e)
		{
			_simul.CmdUp();
		} // btnSimulUp_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista da Sinistra dall' alto
		private void btnSimulLeft_Click(object sender, EventArgs e)
		{
			_simul.CmdLeft();
		} // btnSimulLeft_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista da Destra dall' alto
		private void btnSimulRight_Click(object sender, EventArgs e)
		{
			_simul.CmdRight();
		} // btnSimulRight_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista di Porte
		private void btnSimulBack_Click(object sender, EventArgs e)
		{
			_simul.CmdRear();
		} // btnSimulBack_Click

		//-------------------------------------------------------------------------
		// Visualizza Vista di Sotto
		private void btnSimulDown_Click(object sender, EventArgs e)
		{
			_simul.CmdDown();
		} // btnSimulDown_Click

		//-------------------------------------------------------------------------
		// Imposta velocità simulazione X2
		private void btnSpeedX2_Click(object sender, EventArgs e)
		{
			_simul.CmdSetSpeed(2);
		} // btnSpeedX2

		//-------------------------------------------------------------------------
		// Imposta velocità simulazione X5
		private void btnSpeedX5_Click(object sender, EventArgs e)
		{
			_simul.CmdSetSpeed(5);
		} // btnSpeedX5_Click

		//-------------------------------------------------------------------------
		// Imposta velocità simulazione X10
		private void btnSpeedX10_Click(object sender, EventArgs e)
		{
			_simul.CmdSetSpeed(10);
		} // btnSpeedX10_Click

		//-------------------------------------------------------------------------
		// Imposta risoluzione simulazione in qualità media
		private void btnSimulNormal_Click(object sender, EventArgs e)
		{
			_simul.CmdResolution(4);
		} // btnSimulNormal_Click

		//-------------------------------------------------------------------------
		// Imposta risoluzione simulazione in qualità alta
		private void btnSimulHigh_Click(object sender, EventArgs e)
		{
			_simul.CmdResolution(1);
		} // btnSimulHigh_Click

		//-------------------------------------------------------------------------
		private void panelDockContainer1_Resize(object sender, EventArgs e)
		{
			// Once the form is loaded, the logo is kept above the message bar: Top = container
			// height − logo height − AG_nAltezzaBarraMessaggi. Example: 700 − 80 − 30 gives a Top
			// of 590.
			if (_loaded)
			{
				pbLogo.Top = panelDockContainer1.Height - pbLogo.Height - AG_nAltezzaBarraMessaggi;
			}
		} // fine funzione panelDockContainer1_Resize

		//-------------------------------------------------------------------------
		// Pause Semiautomatici
		private void btnSimul5Pause_Click(object sender, EventArgs e)
		{
			// Checking pause during a run halts the preview and 2D simulation; unchecking pause
			// during an active semi-automatic run is reverted. Resuming goes through
			// btnSimul5_Click, which keeps AG_nRigaSimulazione while pause is checked.
			if (btnSimul5Pause.Checked && btnSimul5.Checked)
			{
				if (_edt != null)
				{
					_edt.prev._Simulazione = false;
					_edt.Simulazione2D = false;
				} // _edt != null
			}
			else if (!btnSimul5Pause.Checked && AG_bStartSemiAutomatici && AG_sTagliRipetuti == "2")
			{
				btnSimul5Pause.Checked = true;
			}
		} // btnSimul5Pause_Click

		//-------------------------------------------------------------------------
		// Stop Semiautomatici
		private void btnSimul5Stop_Click(object sender, EventArgs e)
		{
			// Stop during a run halts the preview and 2D simulation; when the start button is
			// already unchecked, the normal editor layout is restored, the simulation row is reset
			// to 0 and pause and stop are unchecked.
			if (btnSimul5Stop.Checked && btnSimul5.Checked)
			{
				if (_edt != null)
				{
					_edt.prev._Simulazione = false;
					_edt.Simulazione2D = false;
				} // _edt != null
			}
			else if (!btnSimul5.Checked)
			{
				// Normale visualizzazione editor
				_edt.lblSimulazione.Visible = false;
				_edt.lblSimulOper.Visible = false;
				_edt.lblSimulPezzo.Visible = false;
				_edt.lblSimulPannelli.Visible = false;
				_edt.lblSimulDim.Visible = false;
				_edt.prev.Top = 0;
				_edt.prev.Height = _edt.Height;
				//bb1.16.000 Aggiunta larghezza pannello minore larghezza pinze
				//distanza tavoli
				bool bDistanzaMinore = false;
				if (Convert.ToDouble(_edt.txtLarg.Text) < Convert.ToDouble(AG_sDistanzaMinimaPinze))
				{
					bDistanzaMinore = true;
				}
				bool bPositioningOff = false;
				if (!(btnTagli.Checked) || bDistanzaMinore)
				{
					bPositioningOff = true;
				} // btnTagli.Checked
				_edt.prev.SetRifiliLama(_edt.txtRifiloPretaglio.Text, _edt.txtRifiloLong.Text, _edt.txtRifiloTrasversale.Text, _edt.txtRifiloZeta.Text,
										AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);
				_edt.prev.SetFrameDimensions(Convert.ToDouble(_edt.txtLarg.Text), Convert.ToDouble(_edt.txtLung.Text), Convert.ToDouble(_edt.txtSpes.Text), bPositioningOff, pinze);
				_edt.Show(-1); // Riaggiorna mentre si visualizza la simulazione semiautomatica, cancella colori che appaiono durante la simulazione ad 2d
				_edt.ShowIDPezzi();
				_edt.AG_nRigaSimulazione = 0;
				btnSimul5Pause.Checked = false;
				btnSimul5Stop.Checked = false;
			}
			// In every case the semi-automatic run flag and the editor's 2D flag are cleared here,
			// which lets btnSimul5_Click and btnSimul5Pause_Click accept unchecking again.
			AG_bStartSemiAutomatici = false;
			_edt.AG_bSimul2D = false;
		} // btnSimul5Stop_Click

		//-------------------------------------------------------------------------
		// TabPezzi
		private void btnTabPezzi_Click(object sender, EventArgs e)
		{
			// Opens the pieces list as a modal dialog bound to this form; on OK the editor and
			// piece IDs are redrawn, with AG_bRicorsivo true only around ShowIDPezzi.
			frmListaPezzi frmPezzi = new frmListaPezzi();
			frmPezzi.BeamMainForm1 = this;
			frmPezzi.Font = AG_fontBarraMessaggi; // bb1.16.577 
			if (frmPezzi.ShowDialog() == DialogResult.OK)
			{
				_edt.Show(-1);
				AG_bRicorsivo = true;
				_edt.ShowIDPezzi();
				AG_bRicorsivo = false;
				// Marking the editor modified makes the next start outside semi-automatic mode ask
				// to rerun the 2D simulation, since btnSimul5_Click tests AG_bModificaEditor.
				_edt.AG_bModificaEditor = true;
			}
		} //  fine funzione btnTabPezzi_Click

		//-------------------------------------------------------------------------
		// Button Salva Ottimizzazione 
		private void btnSalvaOttim_Click(object sender, EventArgs e)
		{
			// Any exception is written to the debug log with its message and stack trace and is
			// not shown to the user.
			try
			{
				//*******************************//
				// Controllo dati postazione     //
				//*******************************//
				string sLog = "";
				// Returns at once, without validation or dialog, when AG_bOttimizzazioneArdis is
				// set.
				if (AG_bOttimizzazioneArdis) //Ottimizz.Ardis
				{
					return;
				}
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSalvaOttim_Click", "", "", 1, AG_sLingua, false); //debug_csp*/
				}
				Funzioni.RisorsaStringa(68, AG_sLingua, out sLog); // 68: File Ottimizzazione
				string sFiltro = sLog;
				//==== Controllo che tutti i dati siano IntNumeric, DoubleNumeric ====
				// Tabella Mat
				for (int i = 0; i < _optimize.grdMaterial.Rows.Count - 1; i++)
				{
					for (int j = 0; j < _optimize.grdMaterial.Columns.Count - 1; j++)
					{
						if ((_optimize.grdMaterial.Rows[i].Cells[j].Value != null))
						{
							if (j == 1 || j == 2 || j == 3 || j == 6 || j == 7 || j == 8 || j == 9)//DoubleNumeric
							{
								double dbN;
								if (!(Double.TryParse((_optimize.grdMaterial.Rows[i].Cells[j].EditedFormattedValue).ToString(), out dbN)))//NotIntNumeric
								{
									_optimize.grdMaterial.CurrentCell = _optimize.grdMaterial.Rows[i].Cells[j];
									_optimize.grdMaterial.BeginEdit(true);
									Funzioni.RisorsaStringa(249, AG_sLingua, out sLog); //249: Dato in forma non valida
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								if (j == 1 || j == 2 || j == 3)
								{
									// Columns 1–3 must be positive: negatives and values
									// Funzioni.Uguale reports equal to 0.0 within 0.001 are
									// rejected.
									if (dbN < 0 || Funzioni.Uguale(dbN, 0.0, 0.001))//NotUminusNumeric
									{
										_optimize.grdMaterial.CurrentCell = _optimize.grdMaterial.Rows[i].Cells[j];
										_optimize.grdMaterial.BeginEdit(true);
										Funzioni.RisorsaStringa(350, AG_sLingua, out sLog); //350: Il dato deve essere maggiore di zero
										MessageBox.Show(sLog, "BeamBoard",
												MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
									//debug_csp
									if (j == 3)
									{
										double dbMaxH;
										// The column-3 upper limit applies only when
										// AG_sAltezzaMaxPannelli parses as a number; a value equal
										// to the limit within 0.001 is accepted, anything above is
										// rejected.
										if (Double.TryParse(AG_sAltezzaMaxPannelli, out dbMaxH))
										{
											if (dbN > dbMaxH && !Funzioni.Uguale(dbN, dbMaxH, 0.001))//NotUminusNumeric
											{
												_optimize.grdMaterial.CurrentCell = _optimize.grdMaterial.Rows[i].Cells[j];
												_optimize.grdMaterial.BeginEdit(true);
												Funzioni.RisorsaStringa(351, AG_sLingua, out sLog); //351: Il valore massimo consentito è 6000 mm
												MessageBox.Show(sLog, "BeamBoard",
														MessageBoxButtons.OK, MessageBoxIcon.Error);
												return;
											}
										}
									}
								}
							}
							else if (j == 4 || j == 5)
							{
								//debug_csp_02 I/B.
								int nN;
								if (!(Int32.TryParse((_optimize.grdMaterial.Rows[i].Cells[j].EditedFormattedValue).ToString(), out nN)))//NotIntNumeric
								{
									_optimize.grdMaterial.CurrentCell = _optimize.grdMaterial.Rows[i].Cells[j];
									_optimize.grdMaterial.BeginEdit(true);
									Funzioni.RisorsaStringa(250, AG_sLingua, out sLog); //250: Dato deve essere intero
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
						}
					} // for (int j = 0;j < _optimize.grdMaterial.Columns.Count - 1;j++)
				} // for (int i = 0;i < _optimize.grdMaterial.Rows.Count-1;i++)
				// Tabella Part
				for (int i = 0; i < _optimize.grdPart.Rows.Count - 1; i++)
				{
					// Part rules: columns 2, 3, 8, 11, 14, 17 must parse as double, with 2 and 3
					// positive; columns 4 and 6 as int; column 0 no longer than
					// AG_nMaxCaratteriCodiceArdis characters.
					for (int j = 0; j < _optimize.grdPart.Columns.Count - 1; j++)
					{
						if ((_optimize.grdPart.Rows[i].Cells[j].Value != null))
						{
							if (j == 2 || j == 3 || j == 8 || j == 11 || j == 14 || j == 17)//DoubleNumeric
							{
								double dbN;
								if (!(Double.TryParse((_optimize.grdPart.Rows[i].Cells[j].EditedFormattedValue).ToString(), out dbN)))//NotIntNumeric
								{
									_optimize.grdPart.CurrentCell = _optimize.grdPart.Rows[i].Cells[j];
									_optimize.grdPart.BeginEdit(true);
									Funzioni.RisorsaStringa(249, AG_sLingua, out sLog); //249: Dato in forma non valida
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								if (j == 2 || j == 3)
								{
									if (dbN < 0 || Funzioni.Uguale(dbN, 0.0, 0.001))//NotUminusNumeric
									{
										_optimize.grdPart.CurrentCell = _optimize.grdPart.Rows[i].Cells[j];
										_optimize.grdPart.BeginEdit(true);
										Funzioni.RisorsaStringa(350, AG_sLingua, out sLog); //350: Il dato deve essere maggiore di zero
										MessageBox.Show(sLog, "BeamBoard",
												MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
							}
							else if (j == 4 || j == 6)
							{
								//debug 15 02 2013.
								int nN;
								if (!(Int32.TryParse((_optimize.grdPart.Rows[i].Cells[j].EditedFormattedValue).ToString(), out nN)))//NotIntNumeric
								{
									_optimize.grdPart.CurrentCell = _optimize.grdPart.Rows[i].Cells[j];
									_optimize.grdPart.BeginEdit(true);
									Funzioni.RisorsaStringa(250, AG_sLingua, out sLog); //250: Dato deve essere intero
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								else if (j == 6)
								{
									//Verificaquantità
									int nSumN = 0;
									// For each valid quantity cell, column 6 is summed over the
									// part and extra-part grids, skipping unparsable values, and
									// saving is refused once the total exceeds AG_nMaxPezziArdis.
									// Example: quantities 10 and 20 plus 15 with a limit of 40
									// give 45, which is rejected.
									for (int ii = 0; ii < _optimize.grdPart.Rows.Count - 1; ii++)
									{
										if (_optimize.grdPart.Rows[ii].Cells[6].Value != null)
										{
											int nQ;
											if (Int32.TryParse(_optimize.grdPart.Rows[ii].Cells[6].Value.ToString(), out nQ)) nSumN += nQ;
											if (nSumN > AG_nMaxPezziArdis)
											{
												break;
											}
										} // if (_optimize.grdPart.Rows[ii].Cells[6].Value != null)
									} // for (int ii = 0; ii < _optimize.grdPart.Rows.Count - 1; ii++)
									for (int ii = 0; ii < _optimize.grdExtraPart.Rows.Count - 1; ii++)
									{
										if (_optimize.grdExtraPart.Rows[ii].Cells[6].Value != null)
										{
											int nQ;
											if (Int32.TryParse(_optimize.grdExtraPart.Rows[ii].Cells[6].Value.ToString(), out nQ)) nSumN += nQ;
											if (nSumN > AG_nMaxPezziArdis)
											{
												break;
											}
										} // if (_optimize.grdExtraPart.Rows[ii].Cells[6].Value != null)
									} // for (int ii = 0; ii < _optimize.grdExtraPart.Rows.Count - 1; ii++)
									if (nSumN > AG_nMaxPezziArdis)
									{
										Funzioni.RisorsaStringa(252, AG_sLingua, out sLog); //252: Si supera il numero massimo di pezzi totali previsti per Ardis
										MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
							}
							else if (j == 0)
							{
								if (_optimize.grdPart.Rows[i].Cells[j].EditedFormattedValue.ToString().Length > _optimize.AG_nMaxCaratteriCodiceArdis)
								{
									_optimize.grdPart.CurrentCell = _optimize.grdPart.Rows[i].Cells[j];
									_optimize.grdPart.BeginEdit(true);
									Funzioni.RisorsaStringa(371, AG_sLingua, out sLog); //371: CaratteriCodicePezzo superati: 
									// The limit is appended to the message text so the user sees
									// the allowed length.
									sLog = sLog + _optimize.AG_nMaxCaratteriCodiceArdis;
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
						}
					} // for (int j = 0;j < _optimize.grdPart.Columns.Count - 1;j++)
				} // for (int i = 0;i < _optimize.grdPart.Rows.Count-1;i++)
				// Tabella xPart
				for (int i = 0; i < _optimize.grdExtraPart.Rows.Count - 1; i++)
				{
					// The extra-part grid follows the same column rules as the part grid; its
					// quantity total starts from the extra parts and then adds the parts.
					for (int j = 0; j < _optimize.grdExtraPart.Columns.Count - 1; j++)
					{
						if ((_optimize.grdExtraPart.Rows[i].Cells[j].Value != null))
						{
							if (j == 2 || j == 3 || j == 8 || j == 11 || j == 14 || j == 17)//DoubleNumeric
							{
								double dbN;
								if (!(Double.TryParse((_optimize.grdExtraPart.Rows[i].Cells[j].EditedFormattedValue).ToString(), out dbN)))//NotIntNumeric
								{
									_optimize.grdExtraPart.CurrentCell = _optimize.grdExtraPart.Rows[i].Cells[j];
									_optimize.grdExtraPart.BeginEdit(true);
									Funzioni.RisorsaStringa(249, AG_sLingua, out sLog); //249: Dato in forma non valida
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								if (j == 2 || j == 3)
								{
									if (dbN < 0 || Funzioni.Uguale(dbN, 0.0, 0.001))//NotUminusNumeric
									{
										_optimize.grdExtraPart.CurrentCell = _optimize.grdExtraPart.Rows[i].Cells[j];
										_optimize.grdExtraPart.BeginEdit(true);
										Funzioni.RisorsaStringa(350, AG_sLingua, out sLog); //350: Il dato deve essere maggiore di zero
										MessageBox.Show(sLog, "BeamBoard",
												MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
							}
							else if (j == 4 || j == 6)
							{
								//debug 15 02 2013.
								int nN;
								if (!(Int32.TryParse((_optimize.grdExtraPart.Rows[i].Cells[j].EditedFormattedValue).ToString(), out nN)))//NotIntNumeric
								{
									_optimize.grdExtraPart.CurrentCell = _optimize.grdExtraPart.Rows[i].Cells[j];
									_optimize.grdExtraPart.BeginEdit(true);
									Funzioni.RisorsaStringa(250, AG_sLingua, out sLog); //250: Dato deve essere intero
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								else if (j == 6)
								{
									//Verificaquantità
									int nSumN = 0;
									for (int ii = 0; ii < _optimize.grdExtraPart.Rows.Count - 1; ii++)
									{
										if (_optimize.grdExtraPart.Rows[ii].Cells[6].Value != null)
										{
											int nQ;
											if (Int32.TryParse(_optimize.grdExtraPart.Rows[ii].Cells[6].Value.ToString(), out nQ)) nSumN += nQ;
											if (nSumN > AG_nMaxPezziArdis)
											{
												break;
											}
										}
									} // for (int ii = 0; ii < _optimize.grdExtraPart.Rows.Count - 1; ii++)
									for (int ii = 0; ii < _optimize.grdPart.Rows.Count - 1; ii++)
									{
										if (_optimize.grdPart.Rows[ii].Cells[6].Value != null)
										{
											nSumN += Convert.ToInt32(_optimize.grdPart.Rows[ii].Cells[6].Value);
											if (nSumN > AG_nMaxPezziArdis)
											{
												break;
											}
										}
									} // for (int ii = 0; ii < _optimize.grdPart.Rows.Count - 1; ii++)
									if (nSumN > AG_nMaxPezziArdis)
									{
										Funzioni.RisorsaStringa(252, AG_sLingua, out sLog); //252: Si supera il numero massimo di pezzi totali previsti per Ardis
										MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
							}
							else if (j == 0)
							{
								if (_optimize.grdExtraPart.Rows[i].Cells[j].EditedFormattedValue.ToString().Length > _optimize.AG_nMaxCaratteriCodiceArdis)
								{
									_optimize.grdExtraPart.CurrentCell = _optimize.grdExtraPart.Rows[i].Cells[j];
									_optimize.grdExtraPart.BeginEdit(true);
									Funzioni.RisorsaStringa(371, AG_sLingua, out sLog); //371: CaratteriCodicePezzo superati: 
									sLog = sLog + _optimize.AG_nMaxCaratteriCodiceArdis;
									MessageBox.Show(sLog, "BeamBoard",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
						}
					} // for (int j = 0;j < _optimize.grdExtraPart.Columns.Count - 1;j++)
				} // for (int i = 0;i < _optimize.grdExtraPart.Rows.Count-1;i++)
				//==== Controllo numero tipologie_pezzi Ardis ====
				if ((_optimize.grdPart.Rows.Count + _optimize.grdExtraPart.Rows.Count) > AG_nMaxTipologiePezziArdis)
				{
					Funzioni.RisorsaStringa(338, AG_sLingua, out sLog); //338: Si supera il numero di tipologie di pezzi massimo previste per Ardis
					MessageBox.Show(sLog, "BeamBoard",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				//========
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 2, 0, "btnSalvaOttim_Click", "", "", 1, AG_sLingua, false); //debug_csp*/
				}
				//========
				sFiltro = sFiltro + " (*.Csv)|*.Csv";
				saveOttim.Filter = sFiltro; // "File ottimizzazione(*.Csv)|*.Csv";
				saveOttim.InitialDirectory = AG_sDirPannelli;
				// The suggested file name is the window title after its first colon, trimmed; for
				// example "BeamBoard: Job1" gives "Job1", and a title without a colon leaves
				// FileName as it was.
				string sCaption = this.Text;
				int nPos = sCaption.IndexOf(":");
				if (nPos >= 0)
				{
					saveOttim.FileName = sCaption.Substring(nPos + 1).Trim();
				}
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 3, 0, "btnSalvaOttim_Click-" + saveOttim.FileName, "", "", 1, AG_sLingua, false); //debug_csp*/
				}
				if (saveOttim.ShowDialog() == DialogResult.OK) //Si/No
				{
					// Ottimizzazione runs with its save flag true only when the dialog is
					// confirmed; cancelling writes nothing.
					Ottimizzazione(saveOttim.FileName, true);//true Salva
				}
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 23, 0, "btnSalvaOttim_Click-" + saveOttim.FileName, "", "", 1, AG_sLingua, false); //debug_csp*/
				}
			} // fine try
			catch (Exception fatal)
			{
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSalvaOttim_Click-" + fatal.Message.ToString() + fatal.StackTrace.ToString(), "", "", 0, AG_sLingua, false); 
			} // fine catch (Exception fatal)
		} // fine funzione btnSalvaOttim_Click

	} // fine classe BeamMainForm
} // fine namespace BeamBoard
