/*
 * Ribbon command handlers and machine-side callbacks of the main form. Commands either edit the
 * active list, or send Start, Hold, End, SetPoint and Laser requests over IPC; the machine then
 * answers through the internal *Ok methods. Those callbacks drive _stateMachine, start or end list
 * 0, and toggle the simulation labels and preview layout through Control.Invoke. The XML report
 * entries follow execution rows through SetExecRow and SetEndOk. FormClosing vetoes closing while
 * a run is active and stores layout; FormClosed writes settings, stops helper processes, tears
 * down connections and can shut down the PC.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.OptiCutterBase;
using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;
using System.Xml;
using System.Security.Principal;
using Microsoft.Win32;


namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{
		/// <summary>
		/// Opens a list file: refuses while list 0 is started, offers to save an edited active list
		/// first, then shows the open dialog and hands the chosen path to OpenFileList.
		/// </summary>
		private void cmdOpenList_Executed(object sender, EventArgs e)
		{
			try
			{
				// Running state is always read from the list at index 0, not from the active list;
				// every guard in this file checks that list.
				bool in_start = false;
				if (_listsManager != null && _listsManager.GetListByIndex(0) != null && _listsManager.GetListByIndex(0).programList != null)
				{
					if (_listsManager.GetListByIndex(0).programList.ListInStart)
					{
						in_start = true;
					}
				}
				if (in_start)
				{
					string sMessage = "";
					Funzioni.RisorsaStringa(62, AG_sLingua, out sMessage);
					// The localized string with id 62 is shown and the command stops, so no list
					// can be replaced while one is running.
					MessageBox.Show(this, sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				if (AG_bDebug)
				{
					this.Funzioni.ScriveDebug("BeamMainForm", 1, 0, "cmdOpenList_Executed", "", "", 1, AG_sLingua, false);
				}
				ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
				// Asks whether to save only when the active list has unsaved edits
				// (AG_bModificaLister).
				if (listUserCtrl != null && listUserCtrl.programList != null && listUserCtrl.AG_bModificaLister)
				{
					string sMessage = "";
					Funzioni.RisorsaStringa(341, AG_sLingua, out sMessage);
                    string listFileName = listUserCtrl.FileName;
					// With no file name, one is derived from the form caption: the text after ":
					// ", cut at the first "_", with any ".XML" removed, plus ".Xmlst". For
					// example, "Title: LIST.XML_3" becomes "LIST.XML_3", then "LIST.XML", then
					// "LIST.Xmlst". Without a "_" the name stays empty.
					if (listFileName == "")
					{
						string lstText = this.Text;
						// Positions are searched on an upper-cased copy, which has the same
						// length, so they index the original text.
						int pos = lstText.ToUpperInvariant().IndexOf(": ");
						if (pos >= 0 && lstText.Length > pos + 2)
						{
							lstText = lstText.Substring(pos + 2);
						}

						pos = lstText.ToUpperInvariant().IndexOf("_");
						if (pos >= 0)
						{
							lstText = lstText.Substring(0, pos);
							
							pos = lstText.ToUpperInvariant().IndexOf(".XML");
							if (pos >= 0)
							{
								lstText = lstText.Substring(0, pos);
							}

							lstText += ".Xmlst";
							listFileName = lstText;
						}
					}

					// Because of short-circuiting, SaveListAs5 runs only on Yes; a failed save
					// aborts the open, while No goes straight on to the dialog.
					if (MessageBox.Show(this, sMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes && !listUserCtrl.SaveListAs5(listFileName))
					{
						return;
					}
				}
				if (AG_bDebug)
				{
					this.Funzioni.ScriveDebug("BeamMainForm", 2, 0, "cmdOpenList_Executed", "", "", 1, AG_sLingua, false);
				}

				if (openList.ShowDialog() == DialogResult.OK)
				{
					if (AG_bDebug)
					{
						this.Funzioni.ScriveDebug("BeamMainForm", 3, 0, "cmdOpenList_Executed", "", "", 1, AG_sLingua, false);
					}
					if (openList.FileName != "")
					{
						// An empty file name from an accepted dialog is ignored.
						OpenFileList(openList.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "cmdOpenList_Executed-" + ex.Message + ex.StackTrace, "", "", 0, AG_sLingua, false);
			}
		}

		private void cmdCloseList_Executed(object sender, EventArgs e)
		{
			try
			{
				bool in_start = false;
				if (_listsManager != null && _listsManager.GetListByIndex(0) != null && _listsManager.GetListByIndex(0).programList != null)
				{
					if (_listsManager.GetListByIndex(0).programList.ListInStart)
					{
						in_start = true;
					}
				}
				// Closing is silently ignored while list 0 is started; unlike opening, no message
				// is shown.
				if (in_start)
				{
					return;
				}
				CloseExeList();
			}
			catch (Exception ex)
			{
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "cmdCloseList_Executed-" + ex.Message + ex.StackTrace, "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// The row-editing commands below act on the active list and do nothing while that list is
		/// running (ListInRun).
		/// </summary>
		private void cmdCutLines_Executed(object sender, EventArgs e)
		{
			ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
			if (listUserCtrl != null && !listUserCtrl.ListInRun)
			{
				listUserCtrl.programList.CutRows();
			}
		}

		private void cmdCopyLines_Executed(object sender, EventArgs e)
		{
			ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
			if (listUserCtrl != null && !listUserCtrl.ListInRun)
			{
				listUserCtrl.programList.CopyRows();
			}
		}

		private void cmdPasteLines_Executed(object sender, EventArgs e)
		{
			ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
			if (listUserCtrl != null && !listUserCtrl.ListInRun)
			{
				listUserCtrl.programList.PasteRows();
			}
		}

		private void cmdAddLineBefore_Executed(object sender, EventArgs e)
		{
			ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
			if (listUserCtrl != null && !listUserCtrl.ListInRun)
			{
				listUserCtrl.programList.AddRowBefore();
			}
		}

		private void cmdAddLineAfter_Executed(object sender, EventArgs e)
		{
			ListUserCtrl listUserCtrl = this._listsManager.GetActiveList();
			if (listUserCtrl != null && !listUserCtrl.ListInRun)
			{
				listUserCtrl.programList.AddRowAfter();
			}
		}

		private void cmdMelvara_Executed(object sender, EventArgs e)
		{
			base.Focus();
			// Toggles the button and mirrors its new checked state into the visibility of the
			// Albatros window.
			this.btnMelvara.Checked = !this.btnMelvara.Checked;
			Program.CncOleInitialization.AlbatrosVisible = this.btnMelvara.Checked;
		}
		private void cmdSimul_Executed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sends a setpoint request only when the button is enabled, not already checked, and IPC
		/// is on; the machine confirms through SetPointOK.
		/// </summary>
		private void cmdSetPoint_Executed(object sender, EventArgs e)
		{
			if (this.btnSetPoint.Enabled && !this.btnSetPoint.Checked)
			{
				if (!this.AG_bIpc)
				{
					return;
				}
				this._moduleIpcComm.SendSetpoint();
			}
		}

		private void cmdLaser_Executed(object sender, EventArgs e)
		{
			// Unlike the other machine commands, this one sends only when the laser button is
			// already checked; LaserOk is what sets it checked.
			if (this.btnLaser.Enabled && this.btnLaser.Checked)
			{
				if (!this.AG_bIpc)
				{
					return;
				}
				this._moduleIpcComm.SendLaser();
			}
		}

		private void cmdEnd_Executed(object sender, EventArgs e)
		{
			// Any enabled, unchecked End button (normal, 5 or 10) triggers the request; the
			// simulator stop button counts only when AG_sTagliRipetuti is "2".
			if (((this.btnEnd.Enabled && !this.btnEnd.Checked) || (this.btnEnd5.Enabled && !this.btnEnd5.Checked)) || (this.btnEnd10.Enabled && !this.btnEnd10.Checked) || (this.AG_sTagliRipetuti == "2" && this.btnSimul5Stop.Enabled && !this.btnSimul5Stop.Checked))
			{
				if (!this.AG_bIpc)
				{
					return;
				}
				this._moduleIpcComm.SendEnd();
			}
		}

		private void cmdHold_Executed(object sender, EventArgs e)
		{
			// Same pattern as End, over the hold buttons; the machine answers through SetHoldOk.
			if (((this.btnHold.Enabled && !this.btnHold.Checked) || (this.btnHold5.Enabled && !this.btnHold5.Checked)) || (this.AG_sTagliRipetuti == "2" && this.btnSimul5Pause.Enabled && !this.btnSimul5Pause.Checked))
			{
				if (!this.AG_bIpc)
				{
					return;
				}
				this._moduleIpcComm.SendHold();
			}
		}

		private void cmdStart_Executed(object sender, EventArgs e)
		{
			// The simulator button counts here only when it is checked and the form is in EDITOR
			// mode; the machine answers through StartOk.
			if (((this.btnStart.Enabled && !this.btnStart.Checked) || (this.btnStart5.Enabled && !this.btnStart5.Checked)) || (this.AG_sTagliRipetuti == "2" && this.btnSimul5.Enabled && this.btnSimul5.Checked && this.AG_sSplitInPresa == "EDITOR"))
			{
				if (!this.AG_bIpc)
				{
					return;
				}
				this._moduleIpcComm.SendStart();
			}
		}

		internal void MaxAlbatros()
		{
			// Both window methods act only when an Albatros connection exists; they swap which of
			// the two windows is in front.
			if (_albatrosConnection)
			{
				if (!this.btnMelvara.Checked)
				{
					this.btnMelvara.Checked = true;
				}
				// The form is minimized before Albatros is maximized, so Albatros ends up on top.
				base.WindowState = FormWindowState.Minimized;
				Program.CncOleInitialization.MaximizeAlbatros();
			}
		}


		internal void MaxCnC()
		{
			if (_albatrosConnection)
			{
				if (this.btnMelvara.Checked)
				{
                    Program.CncOleInitialization.MinimizeAlbatros();
					this.btnMelvara.Checked = false;
				}
				base.WindowState = FormWindowState.Maximized;
			}
		}

		internal void SimOnOk()
		{
		}

		internal void SimOffOk()
		{
		}
		/// <summary>
		/// Confirmation from the machine; marks the laser button checked, which cmdLaser_Executed
		/// requires before it sends again.
		/// </summary>
		internal void LaserOk()
		{
			this.btnLaser.Checked = true;
		}
		/// <summary>
		/// Called when the machine confirms Start. In LISTER and SIMULATOR3D modes it finds the
		/// next row to execute in list 0, starts the state machine and the list only if that row
		/// has a program (#161=), and switches the view to simulation. In EDITOR mode it starts
		/// only for semi-automatic starts.
		/// </summary>
		internal void StartOk()
		{
			if (this.AG_sSplitInPresa == "LISTER" || this.AG_sSplitInPresa == "SIMULATOR3D")
			{
				string rowText = "";
				if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
				{
					int nextExeRowWithRep = this._listsManager.GetListByIndex(0).programList.GetNextExeRowWithRep(0);
					// With no next executable row, the method returns before UpdateButtonsState,
					// so buttons and simulation view are left unchanged.
					if (nextExeRowWithRep <= 0)
					{
						return;
					}
					this._listsManager.GetListByIndex(0).programList.GetRow(nextExeRowWithRep, ref rowText);

					// The row data is kept so it can be compared with the active row when a manual
					// cut index is pending.
					RowData exeRow = _listsManager.GetListByIndex(0).programList.GetExeRow(nextExeRowWithRep);

					string exeRowData = "";
					if (exeRow != null)
					{
						exeRowData = exeRow.GetRowData();
					}
					if (rowText.Trim() != "")
					{
						string[] rowFields = rowText.Split(new char[]
						{
							';'
						});
						// Row text is split on ';' and every field holding a non-blank value after
						// "#161=" triggers a start. For example, "A=1;#161=PRG1;B=2" yields
						// "PRG1". A row without such a field starts nothing.
						for (int i = 0; i < rowFields.Length; i++)
						{
							int pos = rowFields[i].IndexOf("#161=");
							if (pos >= 0)
							{
								rowText = rowFields[i].Substring(pos + "#161=".Length);
								if (rowText.Trim() != "")
								{
									int cutsManRow;
									// txtCutsManIndex holds the manual cut position; if it does
									// not parse as an integer, the manual handling is skipped and
									// the start goes ahead.
									if (int.TryParse(this.txtCutsManIndex.Text, out cutsManRow))
									{
										if (cutsManRow > 0)
										{
											exeRow = _listsManager.GetListByIndex(0).programList.GetActiveRow();
											string activeRowData = "";
											if (exeRow != null)
											{
												activeRowData = exeRow.GetRowData();
											}
											// If the user has moved to a different row than the
											// one about to run, the manual index is reset to 0 and
											// the start is abandoned.
											if (exeRowData != activeRowData)
                                            {
                                                SetRigaMatriceEsecuzioneMan(0);
                                                this.txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(this.SetTxtCutsManIndexValue), new object[]
											    {
												    0
											    });
											    return;
											}
											int rigaPrelIndietro;
											bool prelievo5, prelievoPezzi;
											// CaricaMatricePezzo may change cutsManRow through
											// ref; the updated value is what gets stored and shown
											// next.
											this._edt.CaricaMatricePezzo(ref cutsManRow, 1, 0, out prelievo5, out rigaPrelIndietro, out prelievoPezzi);
											SetRigaMatriceEsecuzioneMan(cutsManRow);
											this.txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(this.SetTxtCutsManIndexValue), new object[]
											{
												cutsManRow
											});
										}
										else
										{
											SetRigaMatriceEsecuzioneMan(0);
											this.txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(this.SetTxtCutsManIndexValue), new object[]
											{
												0
											});
										}
										
									}
									// A setpoint left in hold resumes as a setpoint; otherwise a
									// normal start is recorded.
									if (this._stateMachine.IsSetPointInHold)
									{
										this._stateMachine.SetSetPoint();
									}
									else
									{
										this._stateMachine.SetStart();
									}
									this._listsManager.GetListByIndex(0).programList.StartList();
								}
							}
						}
					}
				}
			}
			else
			{
				if (this.AG_sSplitInPresa == "EDITOR" && this.AG_bStartSemiAutomatici)
				{
					this._stateMachine.SetStart();
				}
			}
			// Button states are refreshed after the state machine change so they reflect the new
			// state.
			this.UpdateButtonsState();
			if (this.AG_sSplitInPresa == "LISTER" || this.AG_sSplitInPresa == "SIMULATOR3D")
			{
				this._edt.lblSimulOper.Invoke(new delLblSimulOperVis(this.SetLblSimulOperVis), new object[]
				{
					true
				});
				this._edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(this.SetLblSimulPezzoVis), new object[]
				{
					true
				});
				this._edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(this.SetLblSimulPannelliVis), new object[]
				{
					true
				});
				this._edt.lblSimulDim.Invoke(new delLblSimulDimVis(this.SetLblSimulDimVis), new object[]
				{
					true
				});
				this._edt.lblSimulazione.Invoke(new delLblSimulazionePos(this.SetLblSimulazionePos), new object[]
				{
					0, 2000
				});
				this._edt.lblSimulazione.Invoke(new delLblSimulazioneVis(this.SetLblSimulazioneVis), new object[]
				{
					true
				});
				// Both manual step buttons are disabled while running; SetEndOk turns forward back
				// on.
				this.btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[]
				{
					false
				});
				this.btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[]
				{
					false
				});
				this._edt.AG_bPrimaRiga = true;
				if (this.AG_sSplitInPresa == "LISTER")
				{
					// The preview is placed below the simulation label, taking the panel height
					// minus the label height.
					this._edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim), new object[]
					{
						0,
						this._edt.lblSimulazione.Height,
						this.splitListe.Panel2.Width,
						this.splitListe.Panel2.Height - this._edt.lblSimulazione.Height
					});
					this.splitListe.Panel1.Invoke(new delSplitRefreshPanel1(this.SetSplitRefreshPanel1), new object[]
					{
						0
					});
					this.splitListe.Panel2.Invoke(new delSplitRefreshPanel2(this.SetSplitRefreshPanel2), new object[]
					{
						0
					});
				}
				else
				{
					if (this.AG_sSplitInPresa == "SIMULATOR3D")
					{
						this._edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim), new object[]
						{
							0,
							this._edt.lblSimulazione.Height,
							this.splitSimulator.Panel2.Width,
							this.splitSimulator.Panel2.Height - this._edt.lblSimulazione.Height
						});
						this.splitSimulator.Panel1.Invoke(new delSplitRefreshPanel1(this.SetSplitRefreshPanel1), new object[]
						{
							1
						});
						this.splitSimulator.Panel2.Invoke(new delSplitRefreshPanel2(this.SetSplitRefreshPanel2), new object[]
						{
							1
						});
					}
				}
				// The list of blade cuts for 3D display is emptied and replaced, so each run
				// starts with no recorded cuts.
				if (this.AG_bVisualizzaTagli3D)
				{
					if (this.AG_aTagliLama != null)
					{
						this.AG_aTagliLama.Clear();
					}
					this.AG_aTagliLama = new ArrayList();
					this.AG_bTagliLama = false;
				}
				this.AG_bUltimoPezzo = false;
			}
		}

		internal void SetPointOK()
		{
			this._stateMachine.SetSetPoint();
			this.UpdateButtonsState();
		}

        /// <summary>
        /// Called when the machine confirms End. In list, simulator or manual modes, or while list
        /// 0 is started, it ends list 0 and closes the XML report. In other modes the state machine
        /// passes through EndBegin to Nothing. Unless the machine is still in hold, it then
        /// restores the editing view and resets the execution counters.
        /// </summary>
        internal void SetEndOk()
		{
			bool in_start = false;
			if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
			{
				if (this._listsManager.GetListByIndex(0).programList.ListInStart)
				{
					in_start = true;
				}
			}
			if ((this.AG_sSplitInPresa == "LISTER" || this.AG_sSplitInPresa == "SIMULATOR3D" || this.AG_sSplitInPresa == "MANUAL") || in_start)
			{
				this._stateMachine.SetNothing();
				if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
				{
					this._listsManager.GetListByIndex(0).programList.EndList();
					// The list-level report entry is closed, and the report row counters cleared,
					// only if writing the program end succeeds.
					if (in_start && this.AG_bXmlReport && ScriveXmlReportProgramEnd())
					{
						ScriveXmlReportListEnd();
						this.AG_nXmlReportRigaEsecuzione = 0;
						this.AG_nXmlReportRigaRipetizEsecuzione = 0;
						this.AG_bXmlReportProgramma = false;
					}
				}
			}
			else
			{
				this._stateMachine.SetEndBegin();
				this._stateMachine.SetNothing();
			}
			this.UpdateButtonsState();
			// While in hold the simulation view and all counters are kept, so execution can resume
			// from where it stopped.
			if (this._stateMachine.InHold)
			{
				return;
			}
			this._edt.AG_bPrimaRiga = false;
			if (this.AG_sSplitInPresa == "LISTER" || this.AG_sSplitInPresa == "SIMULATOR3D")
			{
				this._edt.lblSimulOper.Invoke(new delLblSimulOperVis(this.SetLblSimulOperVis), new object[]
				{
					false
				});
				this._edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(this.SetLblSimulPezzoVis), new object[]
				{
					false
				});
				this._edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(this.SetLblSimulPannelliVis), new object[]
				{
					false
				});
				this._edt.lblSimulDim.Invoke(new delLblSimulDimVis(this.SetLblSimulDimVis), new object[]
				{
					false
				});
				this._edt.lblSimulazione.Invoke(new delLblSimulazionePos(this.SetLblSimulazionePos), new object[]
				{
					0, 2000
				});
				this._edt.lblSimulazione.Invoke(new delLblSimulazioneVis(this.SetLblSimulazioneVis), new object[]
				{
					false
				});
				this._edt.prev._Simulazione = false;
				if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
				{
					this.btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[]
					{
						true
					});
					this.btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[]
					{
						false
					});
					if (this._simul != null)
					{
						int cutsManRow;
						// A loaded piece is unloaded only for a manual run (list 0 not started)
						// with a positive manual index.
						if (!in_start && int.TryParse(this.txtCutsManIndex.Text, out cutsManRow) && cutsManRow > 0)
						{
							this._simul.UnloadPiece();
						}
						this._simul.AG_nRigaSimulazionePrecedente = 0;
					}
					this.txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(this.SetTxtCutsManIndexValue), new object[]
					{
						0
					});
				}
				if (this.AG_sSplitInPresa == "LISTER")
				{
					// The preview goes back to the top of the panel, with the label hidden; this
					// undoes the layout set in StartOk.
					this._edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim), new object[]
					{
						0, 0, this.splitListe.Panel2.Width, this.splitListe.Panel1.Height
					});
					this.splitListe.Panel1.Invoke(new delSplitRefreshPanel1(this.SetSplitRefreshPanel1), new object[]
					{
						0
					});
					this.splitListe.Panel2.Invoke(new delSplitRefreshPanel2(this.SetSplitRefreshPanel2), new object[]
					{
						0
					});
				}
				else
				{
					if (this.AG_sSplitInPresa == "SIMULATOR3D")
					{
						this._edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim), new object[]
						{
							0, 0, this.splitSimulator.Panel2.Width, this.splitSimulator.Panel1.Height
						});
						this.splitSimulator.Panel1.Invoke(new delSplitRefreshPanel1(this.SetSplitRefreshPanel1), new object[]
						{
							1
						});
						this.splitSimulator.Panel2.Invoke(new delSplitRefreshPanel2(this.SetSplitRefreshPanel2), new object[]
						{
							1
						});
					}
				}
			}
			// Execution, panel and semi-automatic start state are cleared here, so the next start
			// begins from row 0.
			this.AG_nRigaMatriceEsecuzione = 0;
			this.AG_nRigaMatriceEsecuzioneTagliMan5 = 0;
			this.AG_bIniziaSimulazione = false;
			this.AG_bFineSimulazione = true;
			this.AG_nRigaPannello = 0;
			this.AG_bStartSemiAutomatici = false;
		}

		/// <summary>
		/// Writes XML report entries when the executing row or its repetition changes. Work is done
		/// only in list or simulator modes, with list 0 started, a pending report flag
		/// (AG_bXmlReportProgramma), and a row or repetition that differs from the last one
		/// reported.
		/// </summary>
		internal void SetExecRow()
		{
			if (this.AG_sSplitInPresa == "LISTER" || this.AG_sSplitInPresa == "SIMULATOR3D")
			{
				string rowText = "";
				if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null && this._listsManager.GetListByIndex(0).programList.ListInStart && this.AG_bXmlReportProgramma && (this.AG_nSetExecRow != this.AG_nXmlReportRigaEsecuzione || this.AG_nSetExecRowRep != this.AG_nXmlReportRigaRipetizEsecuzione))
				{
					this._listsManager.GetListByIndex(0).programList.GetRow((long)this.AG_nSetExecRow, ref rowText);
					bool programStarted = false;
					if (rowText.Trim() != "")
					{
						string[] rowFields = rowText.Split(new char[]
						{
							';'
						});
						for (int i = 0; i < rowFields.Length; i++)
						{
							int pos = rowFields[i].IndexOf("#161=");
							if (pos >= 0)
							{
								rowText = rowFields[i].Substring(pos + "#161=".Length);
								if (rowText.Trim() != "")
								{
									this._listsManager.GetListByIndex(0).programList.StartList();
								}
								// A previously reported row (> 0) means a program entry is open
								// and is closed first; otherwise this is the first program, so the
								// list entry is opened.
								if (this.AG_nXmlReportRigaEsecuzione > 0)
								{
									ScriveXmlReportProgramEnd();
								}
								else
								{
									ScriveXmlReportListStart();
								}
								ScriveXmlReportProgramStart(rowText);
								programStarted = true;
							}
						}
					}
					// The reported row and repetition are updated only when a #161= field was
					// found, so rows without a program are not recorded.
					if (programStarted)
					{
						this.AG_nXmlReportRigaEsecuzione = this.AG_nSetExecRow;
						this.AG_nXmlReportRigaRipetizEsecuzione = this.AG_nSetExecRowRep;
					}
					// The pending flag is cleared even when nothing was written, so the row is not
					// examined again until the flag is set.
					this.AG_bXmlReportProgramma = false;
				}
			}
		}

		internal void SetTimer()
		{
			// Both timer methods do nothing when list 0 or its program list is missing; ResetTimer
			// calls HoldTimer.
			if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
			{
				this._listsManager.GetListByIndex(0).programList.StartTimer();
			}
		}

		internal void ResetTimer()
		{
			if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
			{
				this._listsManager.GetListByIndex(0).programList.HoldTimer();
			}
		}

		internal void SetEndBeginOk()
		{
			this._stateMachine.SetEndBegin();
			this.UpdateButtonsState();
		}

		/// <summary>
		/// These assignments come after UpdateButtonsState, so their values are the final ones:
		/// only the hold button stays on.
		/// </summary>
		internal void SetHoldOk()
		{
			this._stateMachine.SetEndBegin();
			this.UpdateButtonsState();
			this.StartButtonState = false;
			this.HoldButtonState = true;
			this.SetPointButtonState = false;
			this.EndButtonState = false;
		}

		/// <summary>
		/// Shows a message requested by the machine, then, with IPC on, returns the chosen button
		/// as the integer value of DialogResult (for example Yes is 6, OK is 1).
		/// </summary>
		internal void ShowMess(string module, string machine, MessageBoxButtons bs,
			MessageBoxIcon bi, MessageBoxDefaultButton bd, string msg)
		{
			DialogResult dialogResult = MessageBox.Show(this, msg, "Message", bs, bi, bd);
			if (!this.AG_bIpc)
			{
				return;
			}
			this._moduleIpcComm.SendMessageReturn(machine, ((int)dialogResult).ToString());
		}

        private void btnSimulSettiings_Click(object sender, EventArgs e)
        {
        }

		internal int OpenedLists
		{
			get
			{
				return 0;
			}
		}


		internal void EnableEditButtons(bool enable)
		{
			this.btnCutLines.Enabled = enable;
			this.btnCopyLines.Enabled = enable;
			this.btnAddLineAfter.Enabled = enable;
			this.btnAddLineBefore.Enabled = enable;
		}

		/// <summary>
		/// On close: persists XML settings and reports, stops external helper processes, deletes
		/// the automatic-cuts file, and releases the COM, IPC and Albatros connections. Exceptions
		/// are logged and swallowed, so a failure skips the remaining steps.
		/// </summary>
		private void BeamMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();

                ScriveXml();
                if (AG_sManutenAbil == "1")
                {
                    ScriveXmlManutenzione();
                }
                if (AG_bPieceParameters)
                {
                    ScriveXmlPieceParameters();
                }
                if (AG_bXmlReport)
                {
                    // The power-on report entry is closed only when AG_nXmlReportPowerOn is 1.
                    if (AG_nXmlReportPowerOn == 1)
                    {
                        ScriveXmlReportPowerOnEnd();
                    }
                    ScriveXmlReportOnEnd();
                }
                Process[] cowinProcesses = Process.GetProcessesByName("COWIN");
                Process[] optimizerProcesses;
                string dirPannelli;
                if (cowinProcesses.Length >= 1)
                {
                    // Every process named COWIN is killed.
                    for (int i = cowinProcesses.Length - 1; i >= 0; i--)
                    {
                        cowinProcesses[i].Kill();
                    }
                }
                optimizerProcesses = Process.GetProcessesByName("OPTIMIZER");
                if (optimizerProcesses.Length >= 1)
                {
                    for (int j = optimizerProcesses.Length - 1; j >= 0; j--)
                    {
                        // Process.Close only frees this Process object's resources; unlike Kill
                        // above it does not end the process.
                        optimizerProcesses[j].Close();
                    }
                }
                dirPannelli = this.AG_sDirPannelli;
                this.Funzioni.AggiungeSep(ref dirPannelli);
                // The panel directory gets a trailing separator first, so the file name can be
                // appended directly.
                if (File.Exists(dirPannelli + "TpaCutsAutom.xml"))
                {
                    File.Delete(dirPannelli + "TpaCutsAutom.xml");
                }
                this.AG_Cutter = null;
                if (this._compTecnoStd != null)
                {
                    this._compTecnoStd.DestroyCOM();
                }
                // Close is sent only if TestIpc succeeds and IPC is enabled.
                if (TestIpc() && this.AG_bIpc)
                {
                    this._moduleIpcComm.SendClose();
                }
                if (this._albatrosConnection)
                {
                    Program.CncOleInitialization.TerminateConnection();
                }
                // The PC is shut down immediately ("/s /t 0") only if both shutdown-on-exit and
                // the exit flag are set.
                if (this.AG_bSpegnePC && this.AG_bUscita)
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "shutdown",
                        Arguments = "/s /t 0",
                        CreateNoWindow = true,
                        UseShellExecute = false
                    });
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "BeamMainForm_FormClosed-" + ex.Message + ex.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
		
        /// <summary>
        /// Vetoes closing while any run, hold or setpoint button is checked; otherwise offers to
        /// save editor changes and records axis fields, splitter positions and window size for the
        /// later save in FormClosed.
        /// </summary>
        private void BeamMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            string sMessage = "";
            Funzioni.RisorsaStringa(62, this.AG_sLingua, out sMessage);
            string listInStartMessage = sMessage;
            Funzioni.RisorsaStringa(63, this.AG_sLingua, out sMessage);
            // sMessage is overwritten here, so only strings 62 and 60 are used below.
            Funzioni.RisorsaStringa(60, this.AG_sLingua, out sMessage);
            string saveChangesMessage = sMessage;
            if (this.btnStart.Checked || this.btnHold.Checked || this.btnStart5.Checked || this.btnHold5.Checked || this.btnSetPoint.Checked || (this.AG_sTagliRipetuti == "2" && (this.btnSimul5.Checked || this.btnSimul5Pause.Checked)))
            {
                MessageBox.Show(this, listInStartMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The exit flag is cleared on a refused close, which also keeps FormClosed from
                // starting a shutdown.
                this.AG_bUscita = false;
                e.Cancel = true;
                return;
            }
            if (this._edt.AG_bModificaEditor)
            {
                string panelName;
                if (this.AG_sPannelloEditor != "")
                {
                    panelName = this.AG_sPannelloEditor;
                }
                else
                {
                    panelName = "Pannello.Xml";
                }
                // The prompt names the edited panel, or "Pannello.Xml" when none is set; Yes saves
                // through the same handler as the save button.
                if (MessageBox.Show(this, saveChangesMessage + "\"" + panelName + "\" ?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.btnSave_Click(null, null);
                }
            }
            this.AG_nAltezzaAssiDispositivi = this.dockSite4.Height;
            if (TestIpc())
            {
                if (_devicesAndMsg != null)
                {
                    SynopticPage synopticPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                    // Only controls named "LCDAxe" on the first synoptic page are handled; the Tag
                    // of each holds its AxisData.
                    for (int i = 0; i < synopticPage.panel.Controls.Count; i++)
                    {
                        if (synopticPage.panel.Controls[i].Name == "LCDAxe")
                        {
                            AxisData axisData = (AxisData)((LCDAxe)synopticPage.panel.Controls[i]).Tag;
                            // Analog axes carry an AxisControl and all other types a
                            // StepAxisControl; either one writes its fields to the registry only
                            // when AG_bUserRegistry is set.
                            if (axisData.axis.Type == RalneVo.DBConf.v2.AxisTypeEnum.ANALOGICO)
                            {
                                AxisControl axisControl = (AxisControl)axisData.plancetta;
                                if (this.AG_bUserRegistry)
                                {
                                    axisControl.WriteFieldsToRegistry();
                                }
                            }
                            else
                            {
                                StepAxisControl stepAxisControl = (StepAxisControl)axisData.plancetta;
                                if (this.AG_bUserRegistry)
                                {
                                    stepAxisControl.WriteFieldsToRegistry();
                                }
                            }
                        }
                    }
                }
                if (_devicesAndMsg != null)
                {
                    AG_nSplitterDigitale = ((SynopticPage)_devicesAndMsg.synoptics[0]).splitter1.SplitPosition;
                }
                if (_devicesAndMsgTaglioManuale != null)
                {
                    _devicesAndMsgTaglioManuale.AG_bFormClosing = true;
                }
            }
            this.AG_nSplitterListe = this.splitListe.SplitterDistance;
            // The simulator splitter position is stored only when AG_bSplitterSimul3D is set.
            if (this.AG_bSplitterSimul3D)
            {
                this.AG_nSplitterSimul3D = this.splitSimulator.SplitterDistance;
            }
            this.AG_nWidth = base.Width;
            this.AG_nHeight = base.Height;
            this.AG_bFormClosing = true;
        }
    }
}
