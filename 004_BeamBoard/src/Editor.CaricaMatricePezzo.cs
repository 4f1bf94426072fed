/*
 * Runs one pass of a 2D cutting simulation over a semicolon-separated .Txn file in the report
 * directory. The file is named after either the panel open in the editor or the "#161=" field of
 * the active list row. AG_bSimul2D keeps calls from overlapping, and AG_nRigaSimulazione holds the
 * 1-based file line to resume from. An optional requested line is first moved forward or backward
 * to the nearest record of type 10 or 30, and the result goes back through the out parameters.
 * Each record then updates the shared prev state, the labels and the OpenGL view, and may pause,
 * print labels or write an XML report. In list or 3D mode one step is processed per call; in
 * editor mode reading continues until btnSimul5 is unchecked or the file ends.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Tao.OpenGl;
using RalneVo.ClassLibraries;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.ProgList.v2;
using BeamBoard;
using System.Diagnostics;


namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		
		/// <summary>
		/// Returns false when the call is refused (line limit passed, already running, no file to
		/// use), when the file is missing, or on any exception, and true otherwise. nRigaCutsMan
		/// above zero asks to reposition to that line and is rewritten with the line chosen.
		/// bAvantiIndietro selects the search: 0 forward then backward, 1 forward only, 2 backward
		/// only. nRigaIndietroOk is the line from which AG_bPannelloNoSimulazioneStep is cleared.
		/// </summary>
		public bool CaricaMatricePezzo(ref int nRigaCutsMan, byte bAvantiIndietro, int nRigaIndietroOk, out bool bPrelievo5, out int nRigaPrelIndietro, out bool bPrelievoPezzi)
		{
			// Out values are set first so every early return reports no pickup line and no flags.
			bPrelievo5 = false;
			bPrelievoPezzi = false;
			nRigaPrelIndietro = 0;
			if (BeamMainForm1.AG_bDebug)
			{
				Funzioni.ScriveDebug("Editor", 1, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
			}
			// Once the resume line passes 5000 the call does nothing and leaves all state
			// untouched.
			if (this.AG_nRigaSimulazione > 5000){
				return false;
            }
			// AG_bSimul2D is the busy flag. This refusal returns without clearing it because
			// another call owns it; every later exit clears it, so a new exit path must do the
			// same or all later calls are refused.
			if (this.AG_bSimul2D)
			{
				if (BeamMainForm1.AG_bDebug)
				{
					Funzioni.ScriveDebug("Editor", 2, 0, "CaricaMatricePezzo-Busy" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				return false;
			}
			this.AG_bSimul2D = true;
            this.AG_bPannelloNoSimulazione = false;

            // Localised texts are fetched by resource index for the current language. The same out
            // variable is reused, so each text is copied into its own local right after its call.
            string text = "";
			Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out text);
			string sMsgFileMancante = text;
			Funzioni.RisorsaStringa(45, BeamMainForm1.AG_sLingua, out text);
			string sMsgPrelievo = text;
			Funzioni.RisorsaStringa(46, BeamMainForm1.AG_sLingua, out text);
			string text9 = text;
			Funzioni.RisorsaStringa(47, BeamMainForm1.AG_sLingua, out text);
			Funzioni.RisorsaStringa(48, BeamMainForm1.AG_sLingua, out text);
			string sMsgRifilo = text;
			Funzioni.RisorsaStringa(274, BeamMainForm1.AG_sLingua, out text);
			string text12 = text;
			Funzioni.RisorsaStringa(49, BeamMainForm1.AG_sLingua, out text);
			string sMsgRipetizioni = text;
			Funzioni.RisorsaStringa(50, BeamMainForm1.AG_sLingua, out text);
			string text14 = text;
			Funzioni.RisorsaStringa(51, BeamMainForm1.AG_sLingua, out text);
			string text15 = text;
			Funzioni.RisorsaStringa(52, BeamMainForm1.AG_sLingua, out text);
			string sMsgScaricoPezzo = text;
			Funzioni.RisorsaStringa(53, BeamMainForm1.AG_sLingua, out text);
			string sMsgScaricoResiduo = text;
			Funzioni.RisorsaStringa(54, BeamMainForm1.AG_sLingua, out text);
			string sMsgFine = text;
			Funzioni.RisorsaStringa(96, BeamMainForm1.AG_sLingua, out text);
			string sMsgPannello = text;
			Funzioni.RisorsaStringa(209, BeamMainForm1.AG_sLingua, out text);
			string text20 = text;
			Funzioni.RisorsaStringa(210, BeamMainForm1.AG_sLingua, out text);
			string text21 = text;
			Funzioni.RisorsaStringa(6, BeamMainForm1.AG_sLingua, out text);
			string sMsgDimensioni = text;
			Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out text);
			string text23 = text;
			Funzioni.RisorsaStringa(366, BeamMainForm1.AG_sLingua, out text);
			string text24 = text;
			Funzioni.RisorsaStringa(367, BeamMainForm1.AG_sLingua, out text);
			string text25 = text;

			// These parsed values live for the whole call, and later record types read values left
			// by earlier ones. For example, num5 and dSpessore from type 1 are used by types 30,
			// 40 and 50, and num6 and num7 from type 30 are used by type 40. An empty field keeps
			// the previous value.
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int nPezzoEliminato = 0;
			int nRipetizioni = 0;
			double dIDPezzoPrelievo = 0.0;
			double num13 = 0.0;
			double dSpessore = 0.0;
			double num15 = 0.0;
			double dQuotaYRifilo = 0.0;
			double num17 = 0.0;
			double dIDPezzoScarico = 0.0;
			double dQuotaPezzoEliminato = 0.0;
			double dQuotaYResiduo = 0.0;
			// Counters shown in lblSimulPezzo. They start at 1 and are raised by type 20 records.
			int num21 = 1;
			int num22 = 1;
			int nPezziScaricati = 0;

			// Declared outside the try so the finally block can close them on every path,
			// including the returns inside the try.
			FileStream fileStream = null;
			StreamReader streamReader = null;
			string sFileTxn = "";
			string sLinea = "";
			string sCampo = "";
			string sIDPezzo = "";
			// Set when the file name comes from the active list, either because the list is
			// executing or because a manual line was requested. It turns off the stop-button check
			// and every delay, and limits the call to one step.
			bool bDaLista = false;
			try
			{
				string strCutList = "";
				string strCutListActive = "";
				// strCutList comes from the row being executed and strCutListActive from the
				// selected row. When they differ on the lists page, the panel is flagged as not
				// simulated.
				if (BeamMainForm1._listsManager != null)
				{
					ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();
					if (activeList != null && activeList.programList != null)
					{
						if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0L)
						{
							bDaLista = true;

                            long executionRow = activeList.programList.ExecutionRow;
                            string strRowData = "";
                            activeList.programList.GetRow(executionRow, ref strRowData);
                           // Fields are separated by ';'. The value is everything after the first
                           // five characters of the first field containing "#161=", so the marker
                           // is expected at the start of that field.
                           string[] strPTRData = strRowData.Split(';');
							for (int pr = 0; pr < strPTRData.Length; pr++)
							{
								if (strPTRData[pr].IndexOf("#161=") >= 0)
								{// cut file
									strCutList = strPTRData[pr].Substring("#161=".Length);
									break;
								}								
							}

							int activeRows = activeList.ActiveRow;
							RowData activeRow = activeList.programList.GetActiveRow();
							if (activeRow != null)
							{
								strRowData = activeRow.GetRowData();
							}
							strPTRData = strRowData.Split(';');
							for (int pr=0;pr<strPTRData.Length;pr++)
							{
								if (strPTRData[pr].IndexOf("#161=") >= 0)
								{
									strCutListActive =strPTRData[pr].Substring("#161=".Length);
                                    break;
								}
							}
						}
						else if (nRigaCutsMan > 0)
						{
							// Manual-line case while the list is not executing: both names come
							// from the selected row, so they are equal.
							bDaLista = true;
							int activeRow2 = activeList.programList.ActiveRow;
							string strRowData = "";
							RowData activeRow = activeList.programList.GetActiveRow();
							if (activeRow != null)
							{
								strRowData = activeRow.GetRowData();
							}
							string[] strPTRData = strRowData.Split(';');
							for (int pr = 0; pr < strPTRData.Length; pr++)
							{
								if (strPTRData[pr].IndexOf("#161=") >= 0)
								{// cut file
									strCutList = strPTRData[pr].Substring("#161=".Length);
									strCutListActive = strPTRData[pr].Substring("#161=".Length);
                                    break;
								}								
							}
						}
					}
				}
				// The .Txn file lives in the report directory and shares the base name of the
				// panel or cut file.
				string directoryReportPrGeom = TpaIni.GetDirReport();
				Funzioni.AggiungeSep(ref directoryReportPrGeom);
				// Editor mode (not the lists page, not the 3D page, no list row) uses the panel
				// open in the editor. With no panel there is nothing to simulate.
				if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
				{
					if (BeamMainForm1.AG_sPannelloEditor != "")
					{
						sFileTxn = directoryReportPrGeom + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloEditor) + ".Txn";
					}
					else
					{
						if (BeamMainForm1.AG_bDebug)
						{
							Funzioni.ScriveDebug("Editor", 2, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
						}
						this.AG_bSimul2D = false;
						return false;
					}
				}
				else
				{
					// strCutList is only filled when bDaLista is true, so the lists or 3D page
					// without a usable list row also ends here.
					if (strCutList == "")
					{						
						if (BeamMainForm1.AG_bDebug)
						{
							Funzioni.ScriveDebug("Editor", 3, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
						}
						this.AG_bSimul2D = false;
						return false;
					}
					// The panel is flagged as not simulated when, on the lists page, the executing
					// and selected rows name different files, or when the call is list-driven but
					// on neither page.
					if (bDaLista)
					{
						if (this.AG_bPaginaListe)
						{
							if (strCutList != strCutListActive)
							{
								this.AG_bPannelloNoSimulazione = true;
							}
						}
						else if (!this.AG_bPaginaSimul3D)
						{
							this.AG_bPannelloNoSimulazione = true;
						}
					}
					sFileTxn = directoryReportPrGeom + Path.GetFileNameWithoutExtension(strCutList) + ".Txn";
				}
				// On a missing file, a list-driven run is closed through SetEndOk and an editor
				// run by checking the stop button, before the path is shown to the user.
				if (!File.Exists(sFileTxn))
				{
					if (bDaLista)
					{
						BeamMainForm1.SetEndOk();
					}
					else
					{
						BeamMainForm1.btnSimul5Stop.Checked = true;
					}
					MessageBox.Show(sMsgFileMancante + sFileTxn, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.AG_bSimul2D = false;
					return false;
				}
				DateTime now = DateTime.Now;
				// The step delay for BeamMainForm1.Ritardo is parsed from a string; a non-numeric
				// value throws and ends the call through the catch.
				int nRitardo = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);
				// Makes the first type 20 record of a fresh run set bTipoPrelievoScarico to 0
				// instead of 1.
				bool bPrimoPrelievo = true;
				// The main loop stops after any record once prev._Simulazione is false.
				prev._Simulazione = true;
				bool bFineFile = false;
                if (this.AG_nRigaSimulazione > 0)
                {
                    fileStream = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					streamReader = new StreamReader(fileStream);
					int nRiga = 1;
					// Repositioning to the requested line. The file is rescanned from the top each
					// time, and nRiga counts lines from 1.
					if (nRigaCutsMan > 0)
					{
						this.AG_nRigaSimulazione = nRigaCutsMan;
						bool bRigaTrovata = false;
						if (bAvantiIndietro == 0 || bAvantiIndietro == 1)
						{
							bool bRigaRaggiunta = false;
							while ((sLinea = streamReader.ReadLine()) != null)
							{
								if (nRiga == nRigaCutsMan)
								{
									bRigaRaggiunta = true;
								}
								if (bRigaRaggiunta)
								{
									string[] sCampiAvanti = sLinea.Split(new char[]
									{
										';'
									});
									if (sCampiAvanti[0] == "10" || sCampiAvanti[0] == "30")
									{
										this.AG_nRigaSimulazione = nRiga;
										nRigaCutsMan = nRiga;
										bRigaTrovata = true;
										if (sCampiAvanti[0] == "10")
										{
											nRigaPrelIndietro = nRiga;
											bPrelievo5 = true;
											break;
										}
										break;
									}
								}
								nRiga++;
							}
							// With forward-only search and no match, nRiga is one past the last
							// line read (a 12-line file gives 13), so the skip below reaches the
							// end of the file.
							if (bAvantiIndietro == 1 && !bRigaTrovata)
							{
								this.AG_nRigaSimulazione = nRiga;
								nRigaCutsMan = nRiga;
								bRigaTrovata = true;
							}
							// Closing and reopening the file rewinds it for the next scan.
							if (streamReader != null)
							{
								streamReader.Close();
							}
							if (fileStream != null)
							{
								fileStream.Close();
							}
							fileStream = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							streamReader = new StreamReader(fileStream);
							nRiga = 1;
						}
						if ((bAvantiIndietro == 0 && !bRigaTrovata) || bAvantiIndietro == 2)
						{
							bool bRigaRaggiuntaIndietro = false;
							int nRigaPasso = -1;
							while ((sLinea = streamReader.ReadLine()) != null)
							{
								if (nRiga == nRigaCutsMan)
								{
									bRigaRaggiuntaIndietro = true;
								}
								string[] sCampiIndietro = sLinea.Split(new char[]
								{
									';'
								});
								if (sCampiIndietro[0] == "10" || sCampiIndietro[0] == "30")
								{
									nRigaPasso = nRiga;
									if (sCampiIndietro[0] == "10")
									{
										nRigaPrelIndietro = nRigaPasso;
									}
								}
								if (bRigaRaggiuntaIndietro && nRigaPasso >= 0 && nRigaPasso <= nRigaCutsMan)
								{
									this.AG_nRigaSimulazione = nRigaPasso;
									nRigaCutsMan = nRigaPasso;
									bRigaTrovata = true;
									if (sCampiIndietro[0] == "10")
									{
										bPrelievo5 = true;
									}
									if (nRigaPrelIndietro == nRigaPasso)
									{
										bPrelievoPezzi = true;
										break;
									}
									break;
								}
								else
								{
									nRiga++;
								}
							}
							// Backward-only search that finds nothing before the requested line
							// resets both line numbers to 0.
							if (bAvantiIndietro == 2 && !bRigaTrovata)
							{
								this.AG_nRigaSimulazione = 0;
								nRigaCutsMan = 0;
								bRigaTrovata = true;
							}
							if (streamReader != null)
							{
								streamReader.Close();
							}
							if (fileStream != null)
							{
								fileStream.Close();
							}
							fileStream = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							streamReader = new StreamReader(fileStream);
						}
						// The step flag is cleared once the chosen line is at or beyond
						// nRigaIndietroOk.
						if (this.AG_nRigaSimulazione >= nRigaIndietroOk)
						{
							this.AG_bPannelloNoSimulazioneStep = false;
						}

                    }
                    nRiga = 1;
                    if (this.AG_bPaginaListe || this.AG_bPaginaSimul3D || bDaLista)
					{
						if (this.AG_nRigaSimulazione > 1)
						{
							while ((sLinea = streamReader.ReadLine()) != null)
							{
								string[] sCampiSalto = sLinea.Split(new char[]
								{
									';'
								});
								if (sCampiSalto[0] == "1")
								{
									lblSimulPannelli.Text = sMsgPannello + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloListe);
									sCampo = sCampiSalto[2];
									if (sCampo != "")
									{
										nRipetizioni = Convert.ToInt32(sCampo);
									}
									sCampo = sCampiSalto[4];
									if (sCampo != "")
									{
										num5 = Convert.ToInt32(sCampo);
									}
									sCampo = sCampiSalto[20];
									if (sCampo != "")
									{
										dSpessore = Convert.ToDouble(sCampo);
									}
									if (nRipetizioni > 0)
									{
										this.lblSimulPannelli.Text += " (" + sMsgRipetizioni + nRipetizioni.ToString() + ")";
									}
								}
								if (nRiga == this.AG_nRigaSimulazione - 1)
								{
									break;
								}
								nRiga++;
							}
							// The loop stopped before reaching the line before the resume line, so
							// the file ended first and nothing is processed.
							if (nRiga != this.AG_nRigaSimulazione - 1)
							{
								bFineFile = true;
							}
						}
					}
					else
					{
						// In editor mode the resume line itself is consumed here, so processing
						// continues from the line after it.
						while ((sLinea = streamReader.ReadLine()) != null)
						{
							if (nRiga == this.AG_nRigaSimulazione)
							{
								break;
							}
							nRiga++;
						}
						if (nRiga != this.AG_nRigaSimulazione)
						{
							bFineFile = true;
						}
					}
					// In list modes the preview starts from type 0. Only at the first lines of the
					// file is _mxExec copied into _mxExec2D, cleared first so records are not
					// duplicated. Later lines mean the first pickup has already happened.
					if (this.AG_bPaginaListe || this.AG_bPaginaSimul3D || bDaLista)
					{
						prev.bTipoPrelievoScarico = 0;
						if (this.AG_nRigaSimulazione > 2)
						{
							bPrimoPrelievo = false;
						}
						else
						{
							if (BeamMainForm1._edt != null && BeamMainForm1._edt.prev != null)
							{
								BeamMainForm1._edt.prev._mxExec2D.Clear();
								foreach (MxRecord item in BeamMainForm1._edt.prev._mxExec)
								{
									BeamMainForm1._edt.prev._mxExec2D.Add(item);
								}
							}
						}
					}
					else
					{
						bPrimoPrelievo = false;
					}
				}
				else
				{
					fileStream = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					streamReader = new StreamReader(fileStream);
					this.AG_nRigaSimulazione = 1;
				}
				bool bPassoIniziato = false;
				string sTipoRecordPrec = "";
				bool bPassoFinito = false;
				bool bMostraRifilo = false;
				bool bDopoPrelievo = false;
				bool bDopoScarico = false;
				if (!bFineFile)
				{
					while ((sLinea = streamReader.ReadLine()) != null)
					{
						// Labels and the GL view are refreshed at the start of every line, so
						// changes made by the previous record are drawn.
						lblSimulOper.Refresh();
						lblSimulPezzo.Refresh();
						lblSimulDim.Refresh();
						prev.ctrOGL.Invalidate();
						// In editor mode, unchecking btnSimul5 stops the run at the next line.
						if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista && !BeamMainForm1.btnSimul5.Checked)
						{
							break;
						}
						string[] sCampi = sLinea.Split(new char[]
						{
							';'
						});
						if (bPassoIniziato)
						{
							if (sTipoRecordPrec != "" && sTipoRecordPrec != sCampi[0])
							{
								bPassoFinito = true;
							}
							sTipoRecordPrec = sCampi[0];
						}
						if (bPassoFinito)
						{
							break;
						}
						// With AG_bPrelievoScarico2D, type 20 and type 40 records do not pause
						// themselves. The pause happens once at the first following record of
						// another type, so a run of consecutive type 20 lines waits only once.
						if (BeamMainForm1.AG_bPrelievoScarico2D)
						{
							if (sCampi[0] != "20")
							{
								if (bDopoPrelievo && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
								{
									BeamMainForm1.Ritardo(nRitardo);
								}
								bDopoPrelievo = false;
							}
							if (sCampi[0] != "40")
							{
								if (bDopoScarico && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
								{
									BeamMainForm1.Ritardo(nRitardo);
								}
								bDopoScarico = false;
							}
						}
						string sTipoRecord;
						// Split never yields null. Unknown record types fall through with no
						// effect apart from the step checks below.
						if ((sTipoRecord = sCampi[0]) != null)
						{

							// Header record: fields 2, 4 and 20 give repetitions, num5 and
							// thickness. A line with too few fields or a non-numeric value throws
							// and ends the call through the catch.
							if (sTipoRecord == "1")
							{
								sCampo = sCampi[2];
								if (sCampo != "")
								{
									nRipetizioni = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[4];
								if (sCampo != "")
								{
									num5 = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[20];
								if (sCampo != "")
								{
									dSpessore = Convert.ToDouble(sCampo);
								}
								if (nRipetizioni > 0)
								{
									lblSimulPannelli.Text = sMsgRipetizioni + nRipetizioni.ToString();
								}
							}
							else if (sTipoRecord == "10")
							{
								// Only num (field 1) and num4 (field 3) are kept from this record,
								// and only in StandUp mode. Outside StandUp, num is read from type
								// 20 instead.
								if (Program.AG_bBeamBoardStandUp)
								{
									sCampo = sCampi[1];
									if (sCampo != "")
									{
										num = Convert.ToInt32(sCampo);
									}
								}
								sCampo = sCampi[2];
								if (sCampo != "")
								{
									int strChar = Convert.ToInt32(sCampo);
								}
								if (Program.AG_bBeamBoardStandUp)
								{
									sCampo = sCampi[3];
									if (sCampo != "")
									{
										num4 = Convert.ToInt32(sCampo);
									}
								}
								sCampo = sCampi[4];
								if (sCampo != "")
								{
									int jobTeste = Convert.ToInt32(sCampo);
								}
							}
							else if (sTipoRecord == "20")
							{
								if (!Program.AG_bBeamBoardStandUp)
								{
									sCampo = sCampi[1];
									if (sCampo != "")
									{
										num = Convert.ToInt32(sCampo);
									}
								}
								sCampo = sCampi[2];
								if (sCampo != "")
								{
									num2 = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[3];
								if (sCampo != "")
								{
									num3 = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[15];
								if (sCampo != "")
								{
									dIDPezzoPrelievo = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[16];
								if (sCampo != "")
								{
									num13 = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[17];
								if (sCampo != "")
								{
									Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[19];
								if (sCampo != "")
								{
									Convert.ToDouble(sCampo);
								}
								// The piece ID is rounded and left-padded to an even length, e.g.
								// 305 becomes "0305" and 12 stays "12". The length checks here and
								// in the type 40 and type 50 branches rely on this.
								sIDPezzo = Math.Round(dIDPezzoPrelievo, 0).ToString();
								if (sIDPezzo.Length % 2 > 0)
								{
									sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');
								}
								if (Program.AG_bBeamBoardStandUp && sIDPezzo.Length <= 4)
								{
									prev.AG_nTrasversale = 1;
								}
								// A type other than 1 starts a new pickup group and replaces the
								// ID list. When the type is already 1, the ID is appended, e.g.
								// "0305;0306".
								if (prev.bTipoPrelievoScarico != 1)
								{
									bool flag14 = false;  
									if (Program.AG_bBeamBoardStandUp && num4 == 1)
									{
										flag14 = true;
									}
									prev.sInfoPrelievoIDPezzo = sIDPezzo;
									// The first pickup of the run, or a StandUp record with num4
									// equal to 1, is shown as type 0. Later ones are shown as type
									// 1, and in editor mode the counters restart at 1.
									if (bPrimoPrelievo || flag14)
									{
										prev.bTipoPrelievoScarico = 0;
										bPrimoPrelievo = false;
									}
									else
									{
										prev.bTipoPrelievoScarico = 1;
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
										{
											num21 = 1;
											num22 = 1;
										}
									}
									prev.bRefresh = true;
									this.lblSimulOper.Text = sMsgPrelievo;
									if (num2 == 1)
									{
										lblSimulOper.Text += text9;
									}
									if (num == 0)
									{
										lblSimulOper.Text += text24;
									}
									else if (num == 1)
									{
										lblSimulOper.Text += text25;
									}
									lblSimulDim.Text = "";
									bool flag15 = false;
									bool flag16 = false;
									// num13 above 0 with num3 equal to 0 increments num22. num3
									// above 0 raises num21 to num3+1 but never lowers it: num21 1
									// and num3 2 give 3, and a later num3 of 1 leaves 3.
									if (num13 > 0.0)
									{
										if (num3 == 0) 
										{
											num22++;
										}
										flag15 = true;
									}
									if (num3 > 0)
									{
										if (num3 + 1 > num21)
										{
											num21 = num3 + 1;
										}
										flag16 = true;
									}
									BeamMainForm1._edt.lblSimulPezzo.Text = "";
									if (flag16)
									{
										BeamMainForm1._edt.lblSimulPezzo.Text = text20 + " (" + num21 + ")";
									}
									if (flag15)
									{
										if (flag16)
										{
											BeamMainForm1._edt.lblSimulPezzo.Text += " - ";
										}
										BeamMainForm1._edt.lblSimulPezzo.Text += text21 + " (" + num22 + ")";
									}
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									// The pause happens here only in editor mode and only when
									// pauses are not deferred.
									if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
									{
										BeamMainForm1.Ritardo(nRitardo);
									}
								}
								else
								{
									prev.sInfoPrelievoIDPezzo = prev.sInfoPrelievoIDPezzo + ";" + sIDPezzo;
									bool flag17 = false;
									bool flag18 = false;
									if (num13 > 0.0)
									{
										if (num3 == 0)
										{
											num22++;
										}
										flag17 = true;
									}
									if (num3 > 0)
									{
										if (num3 + 1 > num21)
										{
											num21 = num3 + 1;
										}
										flag18 = true;
									}
									BeamMainForm1._edt.lblSimulPezzo.Text = "";
									if (flag18)
									{
										BeamMainForm1._edt.lblSimulPezzo.Text = text20 + " (" + num21 + ")";
									}
									if (flag17)
									{
										if (flag18)
										{
											BeamMainForm1._edt.lblSimulPezzo.Text += " - ";
										}
										BeamMainForm1._edt.lblSimulPezzo.Text += text21 + " (" + num22 + ")";
									}
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
									{
										BeamMainForm1.Ritardo(nRitardo);
									}
								}
								// Arms the deferred pause handled at the top of the loop.
								bDopoPrelievo = true;
							}
							else if (sTipoRecord == "30")
							{
								sCampo = sCampi[3];
								if (sCampo != "")
								{
									int Itez = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[4];
								if (sCampo != "")
								{
									num6 = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[5];
								if (sCampo != "")
								{
									// A new num7 restarts the count of unloaded pieces that the
									// type 40 records compare against it.
									num7 = Convert.ToInt32(sCampo);
									nPezziScaricati = 0;
								}
								sCampo = sCampi[17];
								if (sCampo != "")
								{
									num15 = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[18];
								if (sCampo != "")
								{
									dQuotaYRifilo = Convert.ToDouble(sCampo);
								}
								if (Program.AG_bBeamBoardStandUp)
								{
									sCampo = sCampi[19];
									if (sCampo != "")
									{
										num17 = Convert.ToDouble(sCampo);
									}
								}
								sCampo = sCampi[20];
								if (sCampo != "")
								{
									double dTeste = Convert.ToDouble(sCampo);
								}
								// In StandUp mode, type 7 from an earlier record is kept;
								// otherwise this record switches the preview to type 2.
								if (Program.AG_bBeamBoardStandUp)
								{
									if (prev.bTipoPrelievoScarico != 7)
									{
										prev.bTipoPrelievoScarico = 2;
									}
								}
								else
								{
									prev.bTipoPrelievoScarico = 2;
								}
								bMostraRifilo = true;
								// With num5 above 0 and a non-zero quota, CercaScaricoPretaglio2D
								// looks at the file from the current line. If it reports
								// bPretaglio, the rifilo is hidden when fine exceeds inizio, or,
								// with a non-zero AG_sRifiloPretaglio, when fine is at least
								// inizio. For example, inizio and fine both 4 hide it only in the
								// second case.
								if (num5 > 0 && !Funzioni.Uguale(dQuotaYRifilo, 0.0, 0.001))
								{
									bool bPretaglio;
									int inizio;
									int fine;
									this.CercaScaricoPretaglio2D(sFileTxn, this.AG_nRigaSimulazione, out bPretaglio, out inizio, out fine);
									if (bPretaglio)
									{
										if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio), 0.0, 0.001))
										{
											if (fine > inizio)
											{
												bMostraRifilo = false;
											}
										}
										else if (fine >= inizio)
										{
											bMostraRifilo = false;
										}
									}
								}
								// Quotas are compared with a 0.001 tolerance. num5 equal to 1
								// replaces sMsgRifilo with text12 below.
								if (!Funzioni.Uguale(dQuotaYRifilo, 0.0, 0.001) && bMostraRifilo)
								{
									prev.bTipoPrelievoScarico = 2;
									prev.AG_dQuotaYRifilo = dQuotaYRifilo;
									prev.bRefresh = true;
									this.lblSimulOper.Text = sMsgRifilo;
									if (num5 == 1)
									{
										lblSimulOper.Text = text12;
									}
									lblSimulDim.Text = "";
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
									{
										BeamMainForm1.Ritardo(nRitardo);
									}
								}
								else if (!Program.AG_bBeamBoardStandUp)
								{
									// Without a rifilo to show, num6 1 or 2 selects preview type 5
									// or 6 and text14 or text15. Other values leave the preview
									// unchanged.
									if (num6 == 1 || num6 == 2)
									{
										if (num6 == 1)
										{
											prev.bTipoPrelievoScarico = 5;
										}
										else
										{
											if (num6 == 2)
											{
												prev.bTipoPrelievoScarico = 6;
											}
										}
										prev.AG_dQuotaYRifilo = dQuotaYRifilo;
										prev.bRefresh = true;
										if (num6 == 1)
										{
											this.lblSimulOper.Text = text14;
										}
										else
										{
											if (num6 == 2)
											{
												this.lblSimulOper.Text = text15;
											}
										}
										this.lblSimulDim.Text = "";
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
										{
											BeamMainForm1.Ritardo(nRitardo);
										}
									}
								}
								else if (num6 == 1)
								{
									prev.bRefresh = true;
									prev.bTipoPrelievoScarico = 7;
									this.lblSimulOper.Text = sMsgScaricoPezzo + " - " + text23;
									// Dimensions shown are num15 by (num17 minus blade thickness)
									// by dSpessore, each rounded to AG_nDecimaliDouble. For
									// example, 600, 404, blade 4 and thickness 18 give "600 x 400
									// x 18".
									this.lblSimulDim.Text = sMsgDimensioni + ": " + Math.Round(num15, BeamMainForm1.AG_nDecimaliDouble) + " x " + Math.Round(num17 - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama), BeamMainForm1.AG_nDecimaliDouble) + " x " + Math.Round(dSpessore, BeamMainForm1.AG_nDecimaliDouble);
									this.lblSimulOper.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
									{
										BeamMainForm1.Ritardo(nRitardo);
									}
								}
							}
							else if (sTipoRecord == "40")
							{
								sCampo = sCampi[1];
								if (sCampo != "")
								{
									num8 = Convert.ToInt32(sCampo);
								}
								sCampo = sCampi[15];
								if (sCampo != "")
								{
									dIDPezzoScarico = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[17];
								if (sCampo != "")
								{
									double iniTeste = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[19];
								if (sCampo != "")
								{
									dQuotaPezzoEliminato = Convert.ToDouble(sCampo);
								}
								sCampo = sCampi[2];
								if (sCampo != "")
								{
									nPezzoEliminato = Convert.ToInt32(sCampo);
								}
								prev.nPezzoEliminato = nPezzoEliminato;
								// A piece marked as eliminated, or any record once num7 above 1
								// pieces have already been counted since the last type 30, only
								// stores its quota. For example, with num7 equal to 3, the fourth
								// such record lands here and is neither counted, labelled nor
								// printed.
								if (nPezzoEliminato == 1 || (num7 > 1 && nPezziScaricati >= num7))
								{
									prev.dQuotaPezzoEliminato = dQuotaPezzoEliminato;
								}
								else
								{
									nPezziScaricati++;
									sIDPezzo = Math.Round(dIDPezzoScarico, 0).ToString();
									if (sIDPezzo.Length % 2 > 0)
									{
										sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');
									}
									// For StandUp IDs of six or more characters,
									// CercaScaricoZetaStandUp searches from two lines back and
									// updates prev.AG_nTrasversale in place.
									if (Program.AG_bBeamBoardStandUp && sIDPezzo.Length >= 6)
									{
										this.CercaScaricoZetaStandUp(sFileTxn, this.AG_nRigaSimulazione - 2, ref prev.AG_nTrasversale);
									}
									// The first unload of a group replaces the ID list and sets
									// type 3. Later consecutive unloads keep type 3 and change the
									// list in the else branch.
									if (prev.bTipoPrelievoScarico != 3)
									{
										prev.sInfoPrelievoIDPezzo = sIDPezzo;
										prev.bTipoPrelievoScarico = 3;
										prev.bRefresh = true;
										this.lblSimulOper.Text = sMsgScaricoPezzo;
										if (num6 == 1)
										{
											this.lblSimulOper.Text = text14;
										}
										else
										{
											if (num6 == 2)
											{
												this.lblSimulOper.Text = text15;
											}
										}
										this.lblSimulDim.Text = "";
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
										{
											BeamMainForm1.Ritardo(nRitardo);
										}
									}
									else
									{
										bool bPretaglioTrovato = false;
										string sIDPretaglio = "";
										// The sID of the last Pretaglio record in _mxExec is kept.
										// Short IDs then replace the list only when their number
										// is at most that sID, and otherwise leave it unchanged.
										// All other IDs are appended.
										foreach (MxRecord current in BeamMainForm1._edt.prev._mxExec)
										{
											if (current.CutType == CuttingType.Pretaglio)
											{
												bPretaglioTrovato = true;
												sIDPretaglio = current.sID;
											}
										}
										if (bPretaglioTrovato && sIDPezzo.Length <= 2)
										{
											if (Convert.ToInt32(sIDPezzo) <= Convert.ToInt32(sIDPretaglio))
											{
												prev.sInfoPrelievoIDPezzo = sIDPezzo;
												prev.bRefresh = true;
											}
										}
										else
										{
											prev.sInfoPrelievoIDPezzo = prev.sInfoPrelievoIDPezzo + ";" + sIDPezzo;
										}
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
										{
											BeamMainForm1.Ritardo(nRitardo);
										}
									}
									// Labels and the XML report are produced only when num8 is 1,
									// AG_bChiave3D is off and no manual line was requested, so
									// repositioning calls never print.
									if (num8 == 1 && !Program.AG_bChiave3D && nRigaCutsMan <= 0)
									{
										if (BeamMainForm1.AG_bStampaEtichette)
										{
											if (!BeamMainForm1.AG_bPanelLabel)
											{
												// In per-code mode a single label is printed when
												// CalcolaUltimoPezzoCodice reports the last piece of
												// this code. Otherwise one label is printed per
												// repetition, so 0 repetitions print none.
												if (BeamMainForm1.AG_bRepetitionsPieceLabel)
												{
													if (BeamMainForm1._edt.CalcolaUltimoPezzoCodice(sFileTxn, this.AG_nRigaSimulazione, sIDPezzo))
													{
														BeamMainForm1._edt.StampaEtichetta(sIDPezzo, strCutList, dSpessore);
													}
												}
												else
												{
													for (int i = 0; i < nRipetizioni; i++)
													{
														BeamMainForm1._edt.StampaEtichetta(sIDPezzo, strCutList, dSpessore);
													}
												}
											}
											// The panel label is printed once when
											// CalcolaUltimoPezzo reports the last piece.
											// AG_bUltimoPezzo then stays true and blocks further
											// panel labels.
											if (BeamMainForm1.AG_bPanelLabel && !BeamMainForm1.AG_bUltimoPezzo && this.CalcolaUltimoPezzo(sFileTxn, this.AG_nRigaSimulazione))
											{
												BeamMainForm1._edt.StampaEtichettaPannello(strCutList);
												BeamMainForm1.AG_bUltimoPezzo = true;
											}
										}
										if (BeamMainForm1.AG_bXmlReport)
										{
											BeamMainForm1.ScriveXmlReportProgramPiece(sIDPezzo, dSpessore, nRipetizioni);
										}
									}
									bDopoScarico = true;
								}
							}
							else if (sTipoRecord == "50")
							{
								if (!Program.AG_bBeamBoardStandUp)
								{
									// Field 19 is read as an integer before being stored as the
									// residue quota.
									sCampo = sCampi[19];
									if (sCampo != "")
									{
										dQuotaYResiduo = (double)Convert.ToInt32(sCampo);
									}
									bool bRifiloNullo = false;
									// With num5 equal to 1, the residue is not shown when the
									// rifilo setting picked by the length of the whole ID list is
									// zero: at least 8 characters uses Zeta, 6 Trasversale, 4 Long
									// and 2 Pretaglio. Separators count, so "0305" picks Long and
									// "0305;0306" picks Zeta.
									if (num5 == 1)
									{
										if (prev.sInfoPrelievoIDPezzo.Length >= 8)
										{
											if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta), 0.0, 0.001))
											{
												bRifiloNullo = true;
											}
										}
										else
										{
											if (prev.sInfoPrelievoIDPezzo.Length >= 6)
											{
												if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloTrasversale), 0.0, 0.001))
												{
													bRifiloNullo = true;
												}
											}
											else
											{
												if (prev.sInfoPrelievoIDPezzo.Length >= 4)
												{
													if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloLong), 0.0, 0.001))
													{
														bRifiloNullo = true;
													}
												}
												else
												{
													if (prev.sInfoPrelievoIDPezzo.Length >= 2 && Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio), 0.0, 0.001))
													{
														bRifiloNullo = true;
													}
												}
											}
										}
									}
									if (!bRifiloNullo)
									{
										prev.bTipoPrelievoScarico = 4;
										prev.AG_dQuotaYResiduo = dQuotaYResiduo;
										prev.bRefresh = true;
										this.lblSimulOper.Text = sMsgScaricoResiduo;
										this.lblSimulDim.Text = "";
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
										{
											BeamMainForm1.Ritardo(nRitardo);
										}
									}
								}
							}
							else if (sTipoRecord == "32000")
							{
								// End record: shows the end message and clears the dimension
								// label.
								prev.bRefresh = true;
								this.lblSimulOper.Text = sMsgFine;
								this.lblSimulDim.Text = "";
								this.lblSimulOper.Refresh();
								this.lblSimulPezzo.Refresh();
								this.lblSimulDim.Refresh();
								this.prev.ctrOGL.Invalidate();
								if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
								{
									BeamMainForm1.Ritardo(nRitardo);
								}
							}
						}
						if (!prev._Simulazione)
						{
							break;
						}
						// In list modes, the first line processed must open the step. A type 30
						// line ends the call at once when the rifilo is shown; the condition
						// reduces to a non-zero quota with bMostraRifilo. Any line other than 10
						// or 30 also ends it. All these exits leave AG_nRigaSimulazione on that
						// line.
						if ((this.AG_bPaginaListe || this.AG_bPaginaSimul3D || bDaLista) && !bPassoIniziato)
						{
							if (sCampi[0] == "30")
							{
								if (!Funzioni.Uguale(dQuotaYRifilo, 0.0, 0.001) && (Funzioni.Uguale(dQuotaYRifilo, 0.0, 0.001) || bMostraRifilo))
								{
									break;
								}
								bPassoIniziato = true;
							}
							else
							{
								if (!(sCampi[0] == "10"))
								{
									break;
								}
								bPassoIniziato = true;
							}
						}
						// The resume line advances only after a line has been fully handled.
						this.AG_nRigaSimulazione++;
					}
				}
			}
			catch (Exception ex)
			{
				// Any I/O, parse or index error is logged with its stack trace and the call
				// reports failure. The finally block still runs first.
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CaricaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
				this.AG_bSimul2D = false;
				return false;
			}
			finally
			{
				// Runs on every exit, including the returns inside the try, so the file is always
				// closed here.
				if (streamReader != null)
				{
					streamReader.Close();
				}
				if (fileStream != null)
				{
					fileStream.Close();
				}
				if (Simulazione2D)
				{
					Simulazione2D = false;
				}
				// In editor mode the run ends: the resume line goes back to 0 if the simulation
				// was still flagged or stop was checked, and the toggle is released.
				if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !bDaLista)
				{
					if (prev._Simulazione || BeamMainForm1.btnSimul5Stop.Checked)
					{
						this.AG_nRigaSimulazione = 0;
					}
					prev._Simulazione = false;
					BeamMainForm1.btnSimul5.Checked = false;
				}
			}
			if (BeamMainForm1.AG_bDebug)
			{
				Funzioni.ScriveDebug("Editor", 4, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
			}
			// Normal completion releases the busy flag taken at the start.
			this.AG_bSimul2D = false;
			return true;
		}
		
	}
}
