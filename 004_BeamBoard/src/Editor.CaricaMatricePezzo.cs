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
		
		public bool CaricaMatricePezzo(ref int nRigaCutsMan, byte bAvantiIndietro, int nRigaIndietroOk, out bool bPrelievo5, out int nRigaPrelIndietro, out bool bPrelievoPezzi)
		{
			bPrelievo5 = false;
			bPrelievoPezzi = false;
			nRigaPrelIndietro = 0;
			if (BeamMainForm1.AG_bDebug)
			{
				Funzioni.ScriveDebug("Editor", 1, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
			}
			if (this.AG_nRigaSimulazione > 5000){
				return false;
            }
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

            string text = "";
			Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out text);
			string text7 = text;
			Funzioni.RisorsaStringa(45, BeamMainForm1.AG_sLingua, out text);
			string text8 = text;
			Funzioni.RisorsaStringa(46, BeamMainForm1.AG_sLingua, out text);
			string text9 = text;
			Funzioni.RisorsaStringa(47, BeamMainForm1.AG_sLingua, out text);
			Funzioni.RisorsaStringa(48, BeamMainForm1.AG_sLingua, out text);
			string text11 = text;
			Funzioni.RisorsaStringa(274, BeamMainForm1.AG_sLingua, out text);
			string text12 = text;
			Funzioni.RisorsaStringa(49, BeamMainForm1.AG_sLingua, out text);
			string text13 = text;
			Funzioni.RisorsaStringa(50, BeamMainForm1.AG_sLingua, out text);
			string text14 = text;
			Funzioni.RisorsaStringa(51, BeamMainForm1.AG_sLingua, out text);
			string text15 = text;
			Funzioni.RisorsaStringa(52, BeamMainForm1.AG_sLingua, out text);
			string text16 = text;
			Funzioni.RisorsaStringa(53, BeamMainForm1.AG_sLingua, out text);
			string text17 = text;
			Funzioni.RisorsaStringa(54, BeamMainForm1.AG_sLingua, out text);
			string text18 = text;
			Funzioni.RisorsaStringa(96, BeamMainForm1.AG_sLingua, out text);
			string text19 = text;
			Funzioni.RisorsaStringa(209, BeamMainForm1.AG_sLingua, out text);
			string text20 = text;
			Funzioni.RisorsaStringa(210, BeamMainForm1.AG_sLingua, out text);
			string text21 = text;
			Funzioni.RisorsaStringa(6, BeamMainForm1.AG_sLingua, out text);
			string text22 = text;
			Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out text);
			string text23 = text;
			Funzioni.RisorsaStringa(366, BeamMainForm1.AG_sLingua, out text);
			string text24 = text;
			Funzioni.RisorsaStringa(367, BeamMainForm1.AG_sLingua, out text);
			string text25 = text;

			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			int num10 = 0;
			double num12 = 0.0;
			double num13 = 0.0;
			double num14 = 0.0;
			double num15 = 0.0;
			double num16 = 0.0;
			double num17 = 0.0;
			double num18 = 0.0;
			double num19 = 0.0;
			double num20 = 0.0;
			int num21 = 1;
			int num22 = 1;
			int num23 = 0;

			FileStream fileStream = null;
			StreamReader streamReader = null;
			string text26 = "";
			string text27 = "";
			string text28 = "";
			string text29 = "";
			bool flag = false;
			try
			{
				string strCutList = "";
				string strCutListActive = "";
				if (BeamMainForm1._listsManager != null)
				{
					ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();
					if (activeList != null && activeList.programList != null)
					{
						if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0L)
						{
							flag = true;

                            long executionRow = activeList.programList.ExecutionRow;
                            string strRowData = "";
                            activeList.programList.GetRow(executionRow, ref strRowData);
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
							flag = true;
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
				string directoryReportPrGeom = TpaIni.GetDirReport();
				Funzioni.AggiungeSep(ref directoryReportPrGeom);
				if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
				{
					if (BeamMainForm1.AG_sPannelloEditor != "")
					{
						text26 = directoryReportPrGeom + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloEditor) + ".Txn";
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
					if (strCutList == "")
					{						
						if (BeamMainForm1.AG_bDebug)
						{
							Funzioni.ScriveDebug("Editor", 3, 0, "CaricaMatricePezzo-" + AG_nRigaSimulazione.ToString(), "", "", 1, BeamMainForm1.AG_sLingua, false);
						}
						this.AG_bSimul2D = false;
						return false;
					}
					if (flag)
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
					text26 = directoryReportPrGeom + Path.GetFileNameWithoutExtension(strCutList) + ".Txn";
				}
				if (!File.Exists(text26))
				{
					if (flag)
					{
						BeamMainForm1.SetEndOk();
					}
					else
					{
						BeamMainForm1.btnSimul5Stop.Checked = true;
					}
					MessageBox.Show(text7 + text26, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.AG_bSimul2D = false;
					return false;
				}
				DateTime now = DateTime.Now;
				int num24 = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);
				bool flag2 = true;
				prev._Simulazione = true;
				bool flag3 = false;
                if (this.AG_nRigaSimulazione > 0)
                {
                    fileStream = File.Open(text26, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					streamReader = new StreamReader(fileStream);
					int num25 = 1;
					if (nRigaCutsMan > 0)
					{
						this.AG_nRigaSimulazione = nRigaCutsMan;
						bool flag4 = false;
						if (bAvantiIndietro == 0 || bAvantiIndietro == 1)
						{
							bool flag5 = false;
							while ((text27 = streamReader.ReadLine()) != null)
							{
								if (num25 == nRigaCutsMan)
								{
									flag5 = true;
								}
								if (flag5)
								{
									string[] array = text27.Split(new char[]
									{
										';'
									});
									if (array[0] == "10" || array[0] == "30")
									{
										this.AG_nRigaSimulazione = num25;
										nRigaCutsMan = num25;
										flag4 = true;
										if (array[0] == "10")
										{
											nRigaPrelIndietro = num25;
											bPrelievo5 = true;
											break;
										}
										break;
									}
								}
								num25++;
							}
							if (bAvantiIndietro == 1 && !flag4)
							{
								this.AG_nRigaSimulazione = num25;
								nRigaCutsMan = num25;
								flag4 = true;
							}
							if (streamReader != null)
							{
								streamReader.Close();
							}
							if (fileStream != null)
							{
								fileStream.Close();
							}
							fileStream = File.Open(text26, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							streamReader = new StreamReader(fileStream);
							num25 = 1;
						}
						if ((bAvantiIndietro == 0 && !flag4) || bAvantiIndietro == 2)
						{
							bool flag6 = false;
							int num26 = -1;
							while ((text27 = streamReader.ReadLine()) != null)
							{
								if (num25 == nRigaCutsMan)
								{
									flag6 = true;
								}
								string[] array2 = text27.Split(new char[]
								{
									';'
								});
								if (array2[0] == "10" || array2[0] == "30")
								{
									num26 = num25;
									if (array2[0] == "10")
									{
										nRigaPrelIndietro = num26;
									}
								}
								if (flag6 && num26 >= 0 && num26 <= nRigaCutsMan)
								{
									this.AG_nRigaSimulazione = num26;
									nRigaCutsMan = num26;
									flag4 = true;
									if (array2[0] == "10")
									{
										bPrelievo5 = true;
									}
									if (nRigaPrelIndietro == num26)
									{
										bPrelievoPezzi = true;
										break;
									}
									break;
								}
								else
								{
									num25++;
								}
							}
							if (bAvantiIndietro == 2 && !flag4)
							{
								this.AG_nRigaSimulazione = 0;
								nRigaCutsMan = 0;
								flag4 = true;
							}
							if (streamReader != null)
							{
								streamReader.Close();
							}
							if (fileStream != null)
							{
								fileStream.Close();
							}
							fileStream = File.Open(text26, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							streamReader = new StreamReader(fileStream);
						}
						if (this.AG_nRigaSimulazione >= nRigaIndietroOk)
						{
							this.AG_bPannelloNoSimulazioneStep = false;
						}

                    }
                    num25 = 1;
                    if (this.AG_bPaginaListe || this.AG_bPaginaSimul3D || flag)
					{
						if (this.AG_nRigaSimulazione > 1)
						{
							while ((text27 = streamReader.ReadLine()) != null)
							{
								string[] array3 = text27.Split(new char[]
								{
									';'
								});
								if (array3[0] == "1")
								{
									lblSimulPannelli.Text = text19 + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloListe);
									text28 = array3[2];
									if (text28 != "")
									{
										num10 = Convert.ToInt32(text28);
									}
									text28 = array3[4];
									if (text28 != "")
									{
										num5 = Convert.ToInt32(text28);
									}
									text28 = array3[20];
									if (text28 != "")
									{
										num14 = Convert.ToDouble(text28);
									}
									if (num10 > 0)
									{
										LabelX labelX = this.lblSimulPannelli;
										labelX.Text = labelX.Text + " (" + text13 + num10.ToString() + ")";
									}
								}
								if (num25 == this.AG_nRigaSimulazione - 1)
								{
									break;
								}
								num25++;
							}
							if (num25 != this.AG_nRigaSimulazione - 1)
							{
								flag3 = true;
							}
						}
					}
					else
					{
						while ((text27 = streamReader.ReadLine()) != null)
						{
							if (num25 == this.AG_nRigaSimulazione)
							{
								break;
							}
							num25++;
						}
						if (num25 != this.AG_nRigaSimulazione)
						{
							flag3 = true;
						}
					}
					if (this.AG_bPaginaListe || this.AG_bPaginaSimul3D || flag)
					{
						prev.bTipoPrelievoScarico = 0;
						if (this.AG_nRigaSimulazione > 2)
						{
							flag2 = false;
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
						flag2 = false;
					}
				}
				else
				{
					fileStream = File.Open(text26, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					streamReader = new StreamReader(fileStream);
					this.AG_nRigaSimulazione = 1;
				}
				bool flag7 = false;
				string text30 = "";
				bool flag8 = false;
				bool flag9 = false;
				bool flag10 = false;
				bool flag11 = false;
				if (!flag3)
				{
					while ((text27 = streamReader.ReadLine()) != null)
					{
						lblSimulOper.Refresh();
						lblSimulPezzo.Refresh();
						lblSimulDim.Refresh();
						prev.ctrOGL.Invalidate();
						if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag && !BeamMainForm1.btnSimul5.Checked)
						{
							break;
						}
						string[] array4 = text27.Split(new char[]
						{
							';'
						});
						if (flag7)
						{
							if (text30 != "" && text30 != array4[0])
							{
								flag8 = true;
							}
							text30 = array4[0];
						}
						if (flag8)
						{
							break;
						}
						if (BeamMainForm1.AG_bPrelievoScarico2D)
						{
							if (array4[0] != "20")
							{
								if (flag10 && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
								{
									BeamMainForm1.Ritardo(num24);
								}
								flag10 = false;
							}
							if (array4[0] != "40")
							{
								if (flag11 && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
								{
									BeamMainForm1.Ritardo(num24);
								}
								flag11 = false;
							}
						}
						string a;
						if ((a = array4[0]) != null)
						{

							if (a == "1")
							{
								text28 = array4[2];
								if (text28 != "")
								{
									num10 = Convert.ToInt32(text28);
								}
								text28 = array4[4];
								if (text28 != "")
								{
									num5 = Convert.ToInt32(text28);
								}
								text28 = array4[20];
								if (text28 != "")
								{
									num14 = Convert.ToDouble(text28);
								}
								if (num10 > 0)
								{
									lblSimulPannelli.Text = text13 + num10.ToString();
								}
							}
							else if (a == "10")
							{
								if (Program.AG_bBeamBoardStandUp)
								{
									text28 = array4[1];
									if (text28 != "")
									{
										num = Convert.ToInt32(text28);
									}
								}
								text28 = array4[2];
								if (text28 != "")
								{
									int strChar = Convert.ToInt32(text28);
								}
								if (Program.AG_bBeamBoardStandUp)
								{
									text28 = array4[3];
									if (text28 != "")
									{
										num4 = Convert.ToInt32(text28);
									}
								}
								text28 = array4[4];
								if (text28 != "")
								{
									int jobTeste = Convert.ToInt32(text28);
								}
							}
							else if (a == "20")
							{
								if (!Program.AG_bBeamBoardStandUp)
								{
									text28 = array4[1];
									if (text28 != "")
									{
										num = Convert.ToInt32(text28);
									}
								}
								text28 = array4[2];
								if (text28 != "")
								{
									num2 = Convert.ToInt32(text28);
								}
								text28 = array4[3];
								if (text28 != "")
								{
									num3 = Convert.ToInt32(text28);
								}
								text28 = array4[15];
								if (text28 != "")
								{
									num12 = Convert.ToDouble(text28);
								}
								text28 = array4[16];
								if (text28 != "")
								{
									num13 = Convert.ToDouble(text28);
								}
								text28 = array4[17];
								if (text28 != "")
								{
									Convert.ToDouble(text28);
								}
								text28 = array4[19];
								if (text28 != "")
								{
									Convert.ToDouble(text28);
								}
								double num30 = Math.Round(num12, 0);
								text29 = num30.ToString();
								if (text29.Length % 2 > 0)
								{
									text29 = text29.PadLeft(text29.Length + 1, '0');
								}
								if (Program.AG_bBeamBoardStandUp && text29.Length <= 4)
								{
									prev.AG_nTrasversale = 1;
								}
								if (prev.bTipoPrelievoScarico != 1)
								{
									bool flag14 = false;  
									if (Program.AG_bBeamBoardStandUp && num4 == 1)
									{
										flag14 = true;
									}
									prev.sInfoPrelievoIDPezzo = text29;
									if (flag2 || flag14)
									{
										prev.bTipoPrelievoScarico = 0;
										flag2 = false;
									}
									else
									{
										prev.bTipoPrelievoScarico = 1;
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
										{
											num21 = 1;
											num22 = 1;
										}
									}
									prev.bRefresh = true;
									this.lblSimulOper.Text = text8;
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
											LabelX labelX4 = BeamMainForm1._edt.lblSimulPezzo;
											labelX4.Text += " - ";
										}
										LabelX labelX5 = BeamMainForm1._edt.lblSimulPezzo;
										labelX5.Text = labelX5.Text + text21 + " (" + num22 + ")";
									}
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
									{
										BeamMainForm1.Ritardo(num24);
									}
								}
								else
								{
									prev.sInfoPrelievoIDPezzo = prev.sInfoPrelievoIDPezzo + ";" + text29;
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
											LabelX labelX6 = BeamMainForm1._edt.lblSimulPezzo;
											labelX6.Text += " - ";
										}
										LabelX labelX7 = BeamMainForm1._edt.lblSimulPezzo;
										labelX7.Text = labelX7.Text + text21 + " (" + num22 + ")";
									}
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
									{
										BeamMainForm1.Ritardo(num24);
									}
								}
								flag10 = true;
							}
							else if (a == "30")
							{
								text28 = array4[3];
								if (text28 != "")
								{
									int Itez = Convert.ToInt32(text28);
								}
								text28 = array4[4];
								if (text28 != "")
								{
									num6 = Convert.ToInt32(text28);
								}
								text28 = array4[5];
								if (text28 != "")
								{
									num7 = Convert.ToInt32(text28);
									num23 = 0;
								}
								text28 = array4[17];
								if (text28 != "")
								{
									num15 = Convert.ToDouble(text28);
								}
								text28 = array4[18];
								if (text28 != "")
								{
									num16 = Convert.ToDouble(text28);
								}
								if (Program.AG_bBeamBoardStandUp)
								{
									text28 = array4[19];
									if (text28 != "")
									{
										num17 = Convert.ToDouble(text28);
									}
								}
								text28 = array4[20];
								if (text28 != "")
								{
									double dTeste = Convert.ToDouble(text28);
								}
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
								flag9 = true;
								if (num5 > 0 && !Funzioni.Uguale(num16, 0.0, 0.001))
								{
									bool flag19;
									int inizio;
									int fine;
									this.CercaScaricoPretaglio2D(text26, this.AG_nRigaSimulazione, out flag19, out inizio, out fine);
									if (flag19)
									{
										if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio), 0.0, 0.001))
										{
											if (fine > inizio)
											{
												flag9 = false;
											}
										}
										else if (fine >= inizio)
										{
											flag9 = false;
										}
									}
								}
								if (!Funzioni.Uguale(num16, 0.0, 0.001) && flag9)
								{
									prev.bTipoPrelievoScarico = 2;
									prev.AG_dQuotaYRifilo = num16;
									prev.bRefresh = true;
									this.lblSimulOper.Text = text11;
									if (num5 == 1)
									{
										lblSimulOper.Text = text12;
									}
									lblSimulDim.Text = "";
									this.lblSimulOper.Refresh();
									this.lblSimulPezzo.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
									{
										BeamMainForm1.Ritardo(num24);
									}
								}
								else if (!Program.AG_bBeamBoardStandUp)
								{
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
										prev.AG_dQuotaYRifilo = num16;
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
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
										{
											BeamMainForm1.Ritardo(num24);
										}
									}
								}
								else if (num6 == 1)
								{
									prev.bRefresh = true;
									prev.bTipoPrelievoScarico = 7;
									this.lblSimulOper.Text = text16 + " - " + text23;
									this.lblSimulDim.Text = text22 + ": " + Math.Round(num15, BeamMainForm1.AG_nDecimaliDouble) + " x " + Math.Round(num17 - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama), BeamMainForm1.AG_nDecimaliDouble) + " x " + Math.Round(num14, BeamMainForm1.AG_nDecimaliDouble);
									this.lblSimulOper.Refresh();
									this.lblSimulDim.Refresh();
									this.prev.ctrOGL.Invalidate();
									if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
									{
										BeamMainForm1.Ritardo(num24);
									}
								}
							}
							else if (a == "40")
							{
								text28 = array4[1];
								if (text28 != "")
								{
									num8 = Convert.ToInt32(text28);
								}
								text28 = array4[15];
								if (text28 != "")
								{
									num18 = Convert.ToDouble(text28);
								}
								text28 = array4[17];
								if (text28 != "")
								{
									double iniTeste = Convert.ToDouble(text28);
								}
								text28 = array4[19];
								if (text28 != "")
								{
									num19 = Convert.ToDouble(text28);
								}
								text28 = array4[2];
								if (text28 != "")
								{
									num9 = Convert.ToInt32(text28);
								}
								prev.nPezzoEliminato = num9;
								if (num9 == 1 || (num7 > 1 && num23 >= num7))
								{
									prev.dQuotaPezzoEliminato = num19;
								}
								else
								{
									num23++;
									double num31 = Math.Round(num18, 0);
									text29 = num31.ToString();
									if (text29.Length % 2 > 0)
									{
										text29 = text29.PadLeft(text29.Length + 1, '0');
									}
									if (Program.AG_bBeamBoardStandUp && text29.Length >= 6)
									{
										this.CercaScaricoZetaStandUp(text26, this.AG_nRigaSimulazione - 2, ref prev.AG_nTrasversale);
									}
									if (prev.bTipoPrelievoScarico != 3)
									{
										prev.sInfoPrelievoIDPezzo = text29;
										prev.bTipoPrelievoScarico = 3;
										prev.bRefresh = true;
										this.lblSimulOper.Text = text16;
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
										if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
										{
											BeamMainForm1.Ritardo(num24);
										}
									}
									else
									{
										bool flag20 = false;
										string defaultVal = "";
										foreach (MxRecord current in BeamMainForm1._edt.prev._mxExec)
										{
											if (current.CutType == CuttingType.Pretaglio)
											{
												flag20 = true;
												defaultVal = current.sID;
											}
										}
										if (flag20 && text29.Length <= 2)
										{
											if (Convert.ToInt32(text29) <= Convert.ToInt32(defaultVal))
											{
												prev.sInfoPrelievoIDPezzo = text29;
												prev.bRefresh = true;
											}
										}
										else
										{
											prev.sInfoPrelievoIDPezzo = prev.sInfoPrelievoIDPezzo + ";" + text29;
										}
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!BeamMainForm1.AG_bPrelievoScarico2D && !this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
										{
											BeamMainForm1.Ritardo(num24);
										}
									}
									if (num8 == 1 && !Program.AG_bChiave3D && nRigaCutsMan <= 0)
									{
										if (BeamMainForm1.AG_bStampaEtichette)
										{
											if (!BeamMainForm1.AG_bPanelLabel)
											{
												if (BeamMainForm1.AG_bRepetitionsPieceLabel)
												{
													if (BeamMainForm1._edt.CalcolaUltimoPezzoCodice(text26, this.AG_nRigaSimulazione, text29))
													{
														BeamMainForm1._edt.StampaEtichetta(text29, strCutList, num14);
													}
												}
												else
												{
													for (int i = 0; i < num10; i++)
													{
														BeamMainForm1._edt.StampaEtichetta(text29, strCutList, num14);
													}
												}
											}
											if (BeamMainForm1.AG_bPanelLabel && !BeamMainForm1.AG_bUltimoPezzo && this.CalcolaUltimoPezzo(text26, this.AG_nRigaSimulazione))
											{
												BeamMainForm1._edt.StampaEtichettaPannello(strCutList);
												BeamMainForm1.AG_bUltimoPezzo = true;
											}
										}
										if (BeamMainForm1.AG_bXmlReport)
										{
											BeamMainForm1.ScriveXmlReportProgramPiece(text29, num14, num10);
										}
									}
									flag11 = true;
								}
							}
							else if (a == "50")
							{
								if (!Program.AG_bBeamBoardStandUp)
								{
									text28 = array4[19];
									if (text28 != "")
									{
										num20 = (double)Convert.ToInt32(text28);
									}
									bool flag21 = false;
									if (num5 == 1)
									{
										if (prev.sInfoPrelievoIDPezzo.Length >= 8)
										{
											if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta), 0.0, 0.001))
											{
												flag21 = true;
											}
										}
										else
										{
											if (prev.sInfoPrelievoIDPezzo.Length >= 6)
											{
												if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloTrasversale), 0.0, 0.001))
												{
													flag21 = true;
												}
											}
											else
											{
												if (prev.sInfoPrelievoIDPezzo.Length >= 4)
												{
													if (Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloLong), 0.0, 0.001))
													{
														flag21 = true;
													}
												}
												else
												{
													if (prev.sInfoPrelievoIDPezzo.Length >= 2 && Funzioni.Uguale(Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio), 0.0, 0.001))
													{
														flag21 = true;
													}
												}
											}
										}
									}
									if (!flag21)
									{
										prev.bTipoPrelievoScarico = 4;
										prev.AG_dQuotaYResiduo = num20;
										prev.bRefresh = true;
										this.lblSimulOper.Text = text17;
										this.lblSimulDim.Text = "";
										this.lblSimulOper.Refresh();
										this.lblSimulPezzo.Refresh();
										this.lblSimulDim.Refresh();
										this.prev.ctrOGL.Invalidate();
										if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
										{
											BeamMainForm1.Ritardo(num24);
										}
									}
								}
							}
							else if (a == "32000")
							{
								prev.bRefresh = true;
								this.lblSimulOper.Text = text18;
								this.lblSimulDim.Text = "";
								this.lblSimulOper.Refresh();
								this.lblSimulPezzo.Refresh();
								this.lblSimulDim.Refresh();
								this.prev.ctrOGL.Invalidate();
								if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
								{
									BeamMainForm1.Ritardo(num24);
								}
							}
						}
						if (!prev._Simulazione)
						{
							break;
						}
						if ((this.AG_bPaginaListe || this.AG_bPaginaSimul3D || flag) && !flag7)
						{
							if (array4[0] == "30")
							{
								if (!Funzioni.Uguale(num16, 0.0, 0.001) && (Funzioni.Uguale(num16, 0.0, 0.001) || flag9))
								{
									break;
								}
								flag7 = true;
							}
							else
							{
								if (!(array4[0] == "10"))
								{
									break;
								}
								flag7 = true;
							}
						}
						this.AG_nRigaSimulazione++;
					}
				}
			}
			catch (Exception ex)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CaricaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
				this.AG_bSimul2D = false;
				bool result = false;
				return result;
			}
			finally
			{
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
				if (!this.AG_bPaginaListe && !this.AG_bPaginaSimul3D && !flag)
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
			this.AG_bSimul2D = false;
			return true;
		}
		
	}
}
