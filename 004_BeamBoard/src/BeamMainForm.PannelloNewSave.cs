/*
 * Handles the panel editor's file commands: new, save, save as, open and new list. Save and save
 * as share one sequence. First every numeric field of the editor is parsed and the size limits are
 * checked. Then the target path is refused if CercaProgrammaLista finds it in a started program
 * list, the panel is written as XML through the editor, the cut sequence is regenerated unless a
 * simulation is on, and the window title is rebuilt. The current file name lives in the window
 * title after ": ". New, open and save write it there, and save reads it back.
 * AG_sDirPannelloEditor and AG_sPannelloEditor hold the editor's folder and full path. New, open
 * and close call btnSave_Click when the user agrees to keep pending changes.
 */
namespace BeamBoard
{
	using System.IO;
	using System.Collections.Generic;
	using System;
	using System.Windows.Forms;
	using RalneVo.OptiCutterBase;
	using DevComponents.DotNetBar;
	///
	/// Descrizione di riepilogo per BeamMainForm
	///
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// Starts an empty panel. With AG_sTagliRipetuti at "2", pending changes are dropped
		/// without asking and TpaCutsAutom.xml in AG_sDirPannelli is deleted. Otherwise, if the
		/// editor is marked changed, the user is first offered a save.
		/// </summary>
		void btnNew_Click(object sender, System.EventArgs e)
		{
			string myStr = "";

			Funzioni.RisorsaStringa(60, AG_sLingua, out myStr);
			string messaggio = myStr;

			if (_edt.AG_bModificaEditor==true && AG_sTagliRipetuti != "2")
			{
				string sTmp = "";
				int nind = this.Text.IndexOf(": ");
				if (nind >= 0 && _edt.AG_bModificaEditor==true)
				{
					sTmp = this.Text.Substring(nind + ": ".Length).Trim();
				}
				// The name is trimmed, so a title ending in ": " with nothing after it, as this
				// method leaves it, also falls back to "Pannello.Xml".
				if (sTmp == "")
				{
					sTmp = "Pannello.Xml";
				}
				
				if (System.Windows.Forms.MessageBox.Show(this, messaggio +"\""+ sTmp +"\"" + " ?", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					btnSave_Click(null, null);
				}
			}
			else if (AG_sTagliRipetuti == "2")
			{
				// svuoto file TpaCutsAutom.xml
				string sTmp = AG_sDirPannelli;
				// AggiungeSep gives the folder its trailing separator, so the file name can be
				// appended directly.
				Funzioni.AggiungeSep(ref sTmp);
				if (File.Exists(sTmp + "TpaCutsAutom.xml"))
				{
					File.Delete(sTmp + "TpaCutsAutom.xml");
				}
			}

			// nuovo solo se prima non ho modificato
			_edt.ResetPannelloTagli();
			_edt.ResetPannello();

			_edt.AG_bModificaEditor = false;

			string sText = "BeamBoard";
			if (Program.AG_bBeamBoardStandUp)
			{
				sText = "BeamBoardV";
			}
			if (Program.AG_nChiave == 2)
			{
				Funzioni.RisorsaStringa(285, AG_sLingua, out myStr);
				sText = "BeamBoard ("+ myStr +")";
				if (Program.AG_bBeamBoardStandUp)
				{
					sText = "BeamBoardV ("+ myStr +")";
				}
			}

			// The title becomes the product name plus ": " and an empty name, e.g. "BeamBoard: ".
			// btnSave_Click then finds the separator, trims to an empty name and saves as
			// "Pannello.Xml" in this folder.
			string sPannello = "";
			AG_sDirPannelloEditor = AG_sDirPannelli;
			Funzioni.AggiungeSep(ref AG_sDirPannelloEditor);
			AG_sPannelloEditor = sPannello;
			sText = sText + ": " + sPannello;
			this.Text = sText;

			// AG_sOptim starts at "0" for a new panel; btnOpen_Click takes it from the file
			// instead.
			AG_sOptim = "0";

			if (AG_sPresenzaLaser == "1")
			{
				if (AG_sTagliRipetuti != "2")
					btnLaser.Enabled = true;
				else
					btnLaser.Enabled = false;
			}
			else
			{
				btnLaser.Enabled = false;
			}

			btnSimul5.Enabled = false;
			btnSimul5Pause.Enabled = false;
			btnSimul5Stop.Enabled = false;

			btnSimul5.Checked = false;
			btnSimul5Pause.Checked = false;
			btnSimul5Stop.Checked = false;
			_edt.prev._Simulazione = false;

			// In mode "2" the tail trim starts checked with initial value "1". The inverted-load
			// box is usable only in mode "0".
			if (AG_sTagliRipetuti == "2")
			{
				_edt.chkRifiloCoda.Checked = true;
				_edt.AG_sRifiloCodaInit = "1";
			}

			if (AG_sTagliRipetuti == "0")
			{
				_edt.chkInvCarico.Enabled = true;
			}
			else
			{
				_edt.chkInvCarico.Enabled = false;
			}
		}

		/// <summary>
		/// Returns true only when three conditions hold: the program list at index 0 is started,
		/// the active list is started, and a row of the active list names, through its "#161="
		/// parameter, an existing file equal to sPannello ignoring case. Rows are read from 1 to
		/// RowCount and each is split on ';'. For a row "a;#161=dir\A.xml;b" the path taken is
		/// "dir\A.xml". Any exception while scanning is shown in an error box, and the method then
		/// returns false.
		/// </summary>
		private bool CercaProgrammaLista(string sPannello)
		{
			try
			{
				bool bMacchinaIna = false;
				// bMacchinaIna looks only at the first list. The row loop below still runs when it
				// is false, but no match can return true then.
				if (_listsManager != null && _listsManager.GetListByIndex(0)!=null && _listsManager.GetListByIndex(0).programList!=null && _listsManager.GetListByIndex(0).programList.ListInStart)
					bMacchinaIna = true;

				ListUserCtrl activeList = _listsManager.GetActiveList();
				if (activeList != null && activeList.programList != null && activeList.programList.ListInStart)
				{
					long lNumRighe = activeList.programList.RowCount;

					for (int i = 1; i <= lNumRighe; i++)
					{
						if (i < 0)
							continue;
						string sValori = "";
						activeList.programList.GetRow(i, ref sValori);
						string[] arrParametri = sValori.Split(';');
						string sDir = "";
						for (int j = 0; j < arrParametri.Length; j++)
						{
							if (arrParametri[j].IndexOf("#161=") >= 0)
							{
								sDir = arrParametri[j].Substring("#161=".Length);
								if (File.Exists(sDir) && sPannello.ToUpperInvariant()== sDir.ToUpperInvariant() && bMacchinaIna)
								{
									return true; // programma lista presente
								}
							}
						}
					}
				}

			}
			catch (Exception myErr)
			{
				System.Windows.Forms.MessageBox.Show(this, myErr.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return false; // programma lista non trovato
		}

		/// <summary>
		/// Public, and called with null arguments by the new, open and close handlers when the user
		/// accepts saving. Every early return leaves both the file and the title untouched.
		/// </summary>
		public void btnSave_Click(object sender, System.EventArgs e)
		{
			string myStr = "";

			Funzioni.RisorsaStringa(58, AG_sLingua, out myStr);
			string messaggio1 = myStr;

			Funzioni.RisorsaStringa(59, AG_sLingua, out myStr);
			string messaggio2 = myStr;
			
			// The fields are checked in turn: width, length, thickness, cut speed, panel count and
			// the four trims. The first one that does not parse shows resource 249 and stops the
			// save.
			double dLarghezza;
			if (double.TryParse(_edt.txtLarg.Text, out dLarghezza))
			{
				dLarghezza = Convert.ToDouble(_edt.txtLarg.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// The limit is held as text. For example, a width of 3100 against "3000" shows
			// resource 41 followed by "3000", and nothing is saved.
			if (dLarghezza > Convert.ToDouble(AG_sLarghezzaMaxPannello))
			{
				Funzioni.RisorsaStringa(41, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr + AG_sLarghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dLunghezza;
			if (double.TryParse(_edt.txtLung.Text, out dLunghezza))
			{
				dLunghezza = Convert.ToDouble(_edt.txtLung.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			if (dLunghezza > Convert.ToDouble(AG_sLunghezzaMaxPannello))
			{
				Funzioni.RisorsaStringa(42, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr + AG_sLunghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dSpessore;
			if (double.TryParse(_edt.txtSpes.Text, out dSpessore))
			{
				dSpessore = Convert.ToDouble(_edt.txtSpes.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dVelocitaTaglio;
			if (double.TryParse(_edt.txtVelTaglio.Text, out dVelocitaTaglio))
			{
				dVelocitaTaglio = Convert.ToDouble(_edt.txtVelTaglio.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			int nNumero;
			if (int.TryParse(_edt.txtNumPann.Text, out nNumero))
			{
				nNumero = Convert.ToInt32(_edt.txtNumPann.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// qui controllo globale rifili

			double dRifilo = 0;
			if (double.TryParse(_edt.txtRifiloPretaglio.Text, out dRifilo))
			{
				dRifilo = Convert.ToDouble(_edt.txtRifiloPretaglio.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloLong = 0;
			if (double.TryParse(_edt.txtRifiloLong.Text, out dRifiloLong))
			{
				dRifiloLong = Convert.ToDouble(_edt.txtRifiloLong.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloTras = 0;
			if (double.TryParse(_edt.txtRifiloTrasversale.Text, out dRifiloTras))
			{
				dRifiloTras = Convert.ToDouble(_edt.txtRifiloTrasversale.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloZ = 0;
			if (double.TryParse(_edt.txtRifiloZeta.Text, out dRifiloZ))
			{
				dRifiloZ = Convert.ToDouble(_edt.txtRifiloZeta.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// qui controllo globale rifili fine

			List<string> sMatchList = new List<string>();
			string sOldMatchCode = "";
			string sPannello = "";
			int nind = this.Text.IndexOf(": ");
			// The editor folder takes precedence over the default panel folder when it is set.
			// Names are appended straight to it, so it must end with a separator.
			string sDir = AG_sDirPannelli;
			if (AG_sDirPannelloEditor != "")
				sDir = AG_sDirPannelloEditor;

			// A title containing ": " gives the target name. Without one, as after a new list, the
			// else branch saves to "Pannello.Xml".
			if (nind >= 0)
			{
				sPannello = this.Text.Substring(nind + ": ".Length).Trim();
				if (sPannello == "")
				{
					sPannello = "Pannello.Xml";
				}


				// A panel that a started list refers to is not written. The editor is still marked
				// unchanged, and resource 296 is shown with the full path.
				if (CercaProgrammaLista(sDir + sPannello))
				{ // se il programma è in lista non salvare
					_edt.AG_bModificaEditor = false;
					Funzioni.RisorsaStringa(296, AG_sLingua, out myStr);
					System.Windows.Forms.MessageBox.Show(myStr +": "+ "\"" + sDir + sPannello + "\"", "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}

				bool bSalvaPannello = true;
				// Overwrite confirmation: answering No skips the write, yet the title below is
				// still rebuilt with this name.
				if (File.Exists(sDir + sPannello))
				{
					if (System.Windows.Forms.MessageBox.Show(this, messaggio1 + "\"" + sPannello + "\"" + ". " + messaggio2, Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					{
						bSalvaPannello = false;
					}
				}

				if (bSalvaPannello)
				{
					// Cross cuts and piece IDs are refreshed before writing, so the XML holds the
					// editor's current layout.
					_edt.AggiornaTrasversali();
					_edt.ShowIDPezzi();

					int nCountTriangoli = 0;
					int nCountStarWoundWounDoor = 0;

					_edt.SalvaPannelloXml(sDir + sPannello, "", false, false, ref nCountTriangoli, ref nCountStarWoundWounDoor, false);
					// AG_sPannelloEditor records the full saved path for the rest of the form.
					AG_sPannelloEditor = sDir + sPannello;

					// The cut sequence is not regenerated while the editor's 2D simulation is on,
					// or, when _simul exists, while its 3D simulation is on.
					bool bModificaMatch = true;

					if (_simul != null && _edt != null)
					{
						if (_edt.AG_bSimul2D || _simul.AG_bSimul3D)
						{
							bModificaMatch = false;
						}
					}
					else if (_edt != null && _edt.AG_bSimul2D)
					{
						bModificaMatch = false;
					}

					if (bModificaMatch)
					{
						// The paired ScriveDebug calls bracket the sequence step in the debug
						// trace: 1 and 2 here, 3 and 4 in the default-name branch, 5 and 6 in save
						// as.
						if (AG_bDebug)
						{
							Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
						}
						// A nonzero result shows sOldMatchCode as the error text. The panel file
						// has already been written by then and is kept.
						if (AG_Cutter.CreaSequenzaTagli(sDir + sPannello, "", ref sMatchList, ref sOldMatchCode) != 0)
						{
							System.Windows.Forms.MessageBox.Show(sOldMatchCode, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							if (AG_bDebug)
							{
								Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSave_Click-" + sOldMatchCode, "", "", 1, AG_sLingua);
							}
						}
						if (AG_bDebug)
						{
							Funzioni.ScriveDebug("BeamMainForm", 2, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
						}
					}
					_edt.AG_bModificaEditor = false;

					// se il file appartiene con il nome corrente ad una riga della lista
					// aggiornare prima riga

					ListUserCtrl activeList = _listsManager.GetActiveList();
					// The row is refreshed only when the active list is not started. That is the
					// same condition under which CercaProgrammaLista can never block the save.
					if (activeList != null && activeList.programList != null && ! activeList.programList.ListInStart)
						activeList.programList_AggiornaRiga();
				}
			}
			else
			{
				// Same steps as the named branch, using the default name but without the list row
				// refresh.
				sPannello = "Pannello.Xml";
				if (CercaProgrammaLista(sDir + sPannello))
				{ // se il programma è in lista non salvare
					_edt.AG_bModificaEditor = false;
					Funzioni.RisorsaStringa(296, AG_sLingua, out myStr);
					System.Windows.Forms.MessageBox.Show(myStr + ": " + "\"" + sDir + sPannello + "\"", "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}

				bool bSalvaPannello = true;
				if (File.Exists(sDir + sPannello))
				{
					if (System.Windows.Forms.MessageBox.Show(this, messaggio1 + "\"" + sPannello + "\"" + ". " + messaggio2, Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					{
						bSalvaPannello = false;
					}
				}

				if (bSalvaPannello)
				{					
					_edt.AggiornaTrasversali();
					_edt.ShowIDPezzi();

					int nCountTriangoli = 0;
					int nCountStarWoundWounDoor = 0;

					_edt.SalvaPannelloXml(sDir + sPannello, "", false, false, ref nCountTriangoli, ref nCountStarWoundWounDoor, false);
					AG_sPannelloEditor = sDir + sPannello;

					bool bModificaMatch = true;

					if (_simul != null && _edt != null)
					{
						if (_edt.AG_bSimul2D || _simul.AG_bSimul3D)
						{
							bModificaMatch = false;
						}
					}
					else if (_edt != null && _edt.AG_bSimul2D)
					{
						bModificaMatch = false;
					}

					if (bModificaMatch)
					{
						if (AG_bDebug)
						{
							Funzioni.ScriveDebug("BeamMainForm", 3, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
						}
						if (AG_Cutter.CreaSequenzaTagli(sDir + sPannello, "", ref sMatchList, ref sOldMatchCode) != 0)
						{
							System.Windows.Forms.MessageBox.Show(sOldMatchCode, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							if (AG_bDebug)
							{
								Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSave_Click-" + sOldMatchCode, "", "", 1, AG_sLingua);
							}
						}
						if (AG_bDebug)
						{
							Funzioni.ScriveDebug("BeamMainForm", 4, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
						}
					}
					_edt.AG_bModificaEditor = false;
				}
			}

			// The title is rebuilt on every path that reaches here, including a declined
			// overwrite. The name keeps its ": " prefix so the next save can read it back.
			string sText = "BeamBoard";
			if (Program.AG_bBeamBoardStandUp)
			{
				sText = "BeamBoardV";
			}
			if (Program.AG_nChiave == 2)
			{
				Funzioni.RisorsaStringa(285, AG_sLingua, out myStr);
				sText = "BeamBoard ("+ myStr +")";
				if (Program.AG_bBeamBoardStandUp)
				{
					sText = "BeamBoardV ("+ myStr +")";
				}
			}
			sText = sText + ": " + sPannello;
			this.Text = sText;

			_edt.ShowIDPezzi();
		}

		/// <summary>
		/// Validates the same fields as btnSave_Click, then asks for a target through saveEditor;
		/// cancelling the dialog does nothing. Unlike btnSave_Click, it shows no overwrite question
		/// of its own and leaves AG_sDirPannelloEditor as it was. The title then takes only the
		/// chosen file name, not its folder.
		/// </summary>
		void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			string myStr = "";

			Funzioni.RisorsaStringa(61, AG_sLingua, out myStr);
			string messaggio = myStr;

			Funzioni.RisorsaStringa(59, AG_sLingua, out myStr);
			
			double dLarghezza;
			if (double.TryParse(_edt.txtLarg.Text, out dLarghezza))
			{
				dLarghezza = Convert.ToDouble(_edt.txtLarg.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			if (dLarghezza > Convert.ToDouble(AG_sLarghezzaMaxPannello))
			{
				Funzioni.RisorsaStringa(41, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr + AG_sLarghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dLunghezza;
			if (double.TryParse(_edt.txtLung.Text, out dLunghezza))
			{
				dLunghezza = Convert.ToDouble(_edt.txtLung.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			if (dLunghezza > Convert.ToDouble(AG_sLunghezzaMaxPannello))
			{
				Funzioni.RisorsaStringa(42, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr + AG_sLunghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dSpessore;
			if (double.TryParse(_edt.txtSpes.Text, out dSpessore))
			{
				dSpessore = Convert.ToDouble(_edt.txtSpes.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dVelocitaTaglio;
			if (double.TryParse(_edt.txtVelTaglio.Text, out dVelocitaTaglio))
			{
				dVelocitaTaglio = Convert.ToDouble(_edt.txtVelTaglio.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			int nNumero;
			if (int.TryParse(_edt.txtNumPann.Text, out nNumero))
			{
				nNumero = Convert.ToInt32(_edt.txtNumPann.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// qui controllo globale rifili
			double dRifilo = 0;
			if (double.TryParse(_edt.txtRifiloPretaglio.Text, out dRifilo))
			{
				dRifilo = Convert.ToDouble(_edt.txtRifiloPretaglio.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloLong = 0;
			if (double.TryParse(_edt.txtRifiloLong.Text, out dRifiloLong))
			{
				dRifiloLong = Convert.ToDouble(_edt.txtRifiloLong.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloTras = 0;
			if (double.TryParse(_edt.txtRifiloTrasversale.Text, out dRifiloTras))
			{
				dRifiloTras = Convert.ToDouble(_edt.txtRifiloTrasversale.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			double dRifiloZ = 0;
			if (double.TryParse(_edt.txtRifiloZeta.Text, out dRifiloZ))
			{
				dRifiloZ = Convert.ToDouble(_edt.txtRifiloZeta.Text);
			}
			else
			{
				Funzioni.RisorsaStringa(249, AG_sLingua, out myStr);
				System.Windows.Forms.MessageBox.Show(myStr, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// qui controllo globale rifili fine

			List<string> sMatchList = new List<string>();
			string sOldMatchCode = "";
			
			string sDir = AG_sDirPannelli;
			if (AG_sDirPannelloEditor != "")
				sDir = AG_sDirPannelloEditor;
			
			// The filter is resource 61 plus " (*.Xml)|*.Xml", so the dialog lists only XML files.
			messaggio += " (*.Xml)|*.Xml";
			saveEditor.Filter = messaggio;
			saveEditor.InitialDirectory = sDir;
			string sNomeProgCorrente = this.Text;
			// The proposed name is the text after the first ':' in the title, trimmed. For
			// "BeamBoard: A.xml" that is "A.xml".
			int nind = sNomeProgCorrente.IndexOf(":");
			if (nind >= 0)
				saveEditor.FileName = sNomeProgCorrente.Substring(nind + 1).Trim();

			if (AG_bDebug)
			{
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSaveAs_Click", "", "", 1, AG_sLingua);
			}
			if (saveEditor.ShowDialog() == DialogResult.OK)
			{
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 2, 0, "btnSaveAs_Click", "", "", 1, AG_sLingua);
				}

				// The chosen full path is checked against the started list exactly as in
				// btnSave_Click, and a match stops before anything is written.
				if (CercaProgrammaLista(saveEditor.FileName))
				{ // se il programma è in lista non salvare
					_edt.AG_bModificaEditor = false;
					Funzioni.RisorsaStringa(296, AG_sLingua, out myStr);
					System.Windows.Forms.MessageBox.Show(myStr + ": " + "\"" + saveEditor.FileName + "\"", "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}

				_edt.AggiornaTrasversali();
				_edt.ShowIDPezzi();
				
				int nCountTriangoli = 0;
				int nCountStarWoundWounDoor = 0;

				_edt.SalvaPannelloXml(saveEditor.FileName, "", false, false, ref nCountTriangoli, ref nCountStarWoundWounDoor, false);
				AG_sPannelloEditor = saveEditor.FileName;

				string sPannello = Path.GetFileName(saveEditor.FileName);
				sDir = Path.GetDirectoryName(saveEditor.FileName);
				Funzioni.AggiungeSep(ref sDir);
				
				bool bModificaMatch = true;
				if (_simul != null && _edt != null)
				{
					if (_edt.AG_bSimul2D || _simul.AG_bSimul3D)
					{
						bModificaMatch = false;
					}
				}
				else if (_edt != null && _edt.AG_bSimul2D)
				{
					bModificaMatch = false;
				}
				if (bModificaMatch)
				{
					if (AG_bDebug)
					{
						Funzioni.ScriveDebug("BeamMainForm", 5, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
					}
					// Same generation step as in btnSave_Click, but it works on the chosen full
					// path.
					if (AG_Cutter.CreaSequenzaTagli(saveEditor.FileName, "", ref sMatchList, ref sOldMatchCode) != 0)
					{
						System.Windows.Forms.MessageBox.Show(sOldMatchCode, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						if (AG_bDebug)
						{
							Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnSaveAs_Click-" + sOldMatchCode, "", "", 1, AG_sLingua);
						}
					}
					if (AG_bDebug)
					{
						Funzioni.ScriveDebug("BeamMainForm", 6, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
					}
				}

				// The title shows only the file name taken from the chosen path, prefixed by ": ",
				// so a later plain save reads that name back.
				string sText = "BeamBoard";
				if (Program.AG_bBeamBoardStandUp)
				{
					sText = "BeamBoardV";
				}
				if (Program.AG_nChiave == 2)
				{
					Funzioni.RisorsaStringa(285, AG_sLingua, out myStr);
					sText = "BeamBoard (" + myStr + ")";
					if (Program.AG_bBeamBoardStandUp)
					{
						sText = "BeamBoardV (" + myStr + ")";
					}
				}

				sText = sText + ": " + sPannello;
				this.Text = sText;

				_edt.AG_bModificaEditor = false;

				_edt.ShowIDPezzi();

				// se il file appartiene con il nome corrente ad una riga della lista
				// aggiornare prima riga

				ListUserCtrl activeList = _listsManager.GetActiveList();
				// As in btnSave_Click, the active list row is refreshed only while that list is
				// not started.
				if (activeList != null && activeList.programList != null && ! activeList.programList.ListInStart)
					activeList.programList_AggiornaRiga();
			}
		}

		/// <summary>
		/// Loads a panel chosen through openEditor, after offering to save pending changes. The
		/// dialog starts in AG_sDirPannelli, not in the editor folder that save uses.
		/// </summary>
		void btnOpen_Click(object sender, System.EventArgs e)
		{
			string myStr = "";

			Funzioni.RisorsaStringa(61, AG_sLingua, out myStr);
			string messaggio1 = myStr;

			Funzioni.RisorsaStringa(60, AG_sLingua, out myStr);
			string messaggio2 = myStr;

			if (_edt.AG_bModificaEditor==true)
			{
				string sTmp = "";
				int nind = this.Text.IndexOf(": ");
				if (nind >= 0)
				{
					sTmp = this.Text.Substring(nind + ": ".Length);
				}
				else
				{
					sTmp = "Pannello.Xml";
				}
				
				if (System.Windows.Forms.MessageBox.Show(this, messaggio2 +"\""+ sTmp +"\"" + " ?", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					btnSave_Click(null, null);
				}
			}

			string dir = AG_sDirPannelli;
			messaggio1 += " (*.Xml)|*.Xml";
			openEditor.Filter = messaggio1;
			openEditor.InitialDirectory = dir;

			if (AG_bDebug)
			{
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "btnOpen_Click", "", "", 1, AG_sLingua);
			}
			if (openEditor.ShowDialog() == DialogResult.OK)
			{
				if (AG_bDebug)
				{
					Funzioni.ScriveDebug("BeamMainForm", 2, 0, "btnOpen_Click", "", "", 1, AG_sLingua);
				}

				string sNomeFile = Path.GetFileName(openEditor.FileName);
				dir = Path.GetDirectoryName(openEditor.FileName);
				Funzioni.AggiungeSep(ref dir);
				
				// Cut data are cleared first. ImportaPannelloXml fills sLung, sLarg, sTaglioScarto
				// and bTipicaAperta, and LeggePannelloXml must then succeed. If it fails, both cut
				// data and panel are reset and the title is left as it was.
				_edt.ResetPannelloTagli();
				
				string sLung = "";
				string sLarg = "";
				string sTaglioScarto = "";
				bool bTipicaAperta = false;
				_edt.ImportaPannelloXml(dir + sNomeFile, true, true, ref sLung, ref sLarg, ref sTaglioScarto, ref bTipicaAperta);

				// With sTaglioScarto at "2" and no bTipicaAperta, AG_bLeggeTutteLeEtichette is
				// set. In that case the editor is also marked changed right after loading, so a
				// later close, new or open offers to save it.
				if (sTaglioScarto == "2" && ! bTipicaAperta)
					AG_bLeggeTutteLeEtichette = true;
				else
					AG_bLeggeTutteLeEtichette = false;

				string sGraficaAcquisita = "";
				string sUnitaMisura = "";
				string sOptim = "";
				bool bTaglioFondo = false;
				if (!_edt.LeggePannelloXml(dir + sNomeFile, true, false, false, true, ref sGraficaAcquisita, ref sUnitaMisura, ref sOptim, ref bTaglioFondo))
				{
					_edt.ResetPannelloTagli();
					_edt.ResetPannello();
					return;
				}
				
				_edt.AggiornaTrasversali();
				_edt.LeggePannelloXmlLabel(dir + sNomeFile, false, true);

				// The loaded file's path and folder become the editor's, so the next plain save
				// returns to the same folder.
				AG_sPannelloEditor = dir + sNomeFile;
				AG_sDirPannelloEditor = dir;
				Funzioni.AggiungeSep(ref AG_sDirPannelloEditor);
				AG_sOptim = sOptim;
				_edt.SettaTagliRip();
				// AG_bRicorsivo is held true only for the duration of this ShowIDPezzi call.
				AG_bRicorsivo = true;
				_edt.ShowIDPezzi();
				AG_bRicorsivo = false;

				_edt.AG_bModificaEditor = false;
				if (sTaglioScarto == "2" && ! bTipicaAperta)
					_edt.AG_bModificaEditor = true;


				string sText = "BeamBoard";
				if (Program.AG_bBeamBoardStandUp)
				{
					sText = "BeamBoardV";
				}

				if (Program.AG_nChiave == 2)
				{
					Funzioni.RisorsaStringa(285, AG_sLingua, out myStr);
					sText = "BeamBoard (" + myStr + ")";
					if (Program.AG_bBeamBoardStandUp)
					{
						sText = "BeamBoardV (" + myStr + ")";
					}
				}

				sText = sText + ": " + sNomeFile;
				this.Text = sText;
				
				// While the first list is started, the laser and simulation buttons keep their
				// current state. Otherwise the laser is disabled and simulation is enabled. Pause
				// and stop are disabled in both cases.
				bool bMacchinaIna = false;
				if (_listsManager != null && _listsManager.GetListByIndex(0)!=null && _listsManager.GetListByIndex(0).programList!=null && _listsManager.GetListByIndex(0).programList.ListInStart)
					bMacchinaIna = true;

				if (! bMacchinaIna)
				{
					btnLaser.Enabled = false;
					btnSimul5.Enabled = true;
				}

				// Outside mode "2", the stop button is detached from its command.
				if (AG_sTagliRipetuti != "2")
				{
					btnSimul5Stop.Command = null;
				}

				btnSimul5Pause.Enabled = false;
				btnSimul5Stop.Enabled = false;
			}
		}
		
		/// <summary>
		/// Refused with warning resource 62 while the first program list is started. Otherwise it
		/// clears AG_sPannelloListe and resets the title to the product name with no ": name" part,
		/// so the next plain save uses "Pannello.Xml".
		/// </summary>
		void btnNewList_Click(object sender, System.EventArgs e)
		{
			bool bMacchinaIna = false;
			if (_listsManager != null && _listsManager.GetListByIndex(0)!=null && _listsManager.GetListByIndex(0).programList!=null && _listsManager.GetListByIndex(0).programList.ListInStart)
				bMacchinaIna = true;

			if (bMacchinaIna)
			{
				string sLingua="";

				Funzioni.RisorsaStringa(62, AG_sLingua, out sLingua);

				System.Windows.Forms.MessageBox.Show(this, sLingua, Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			AG_sPannelloListe = "";
			this.Text = "BeamBoard";
			if (Program.AG_bBeamBoardStandUp)
			{
				this.Text = "BeamBoardV";
			}
			if (Program.AG_nChiave == 2)
			{
				string sLingua="";
				Funzioni.RisorsaStringa(285, AG_sLingua, out sLingua);
				this.Text = "BeamBoard ("+ sLingua +")";
				if (Program.AG_bBeamBoardStandUp)
				{
					this.Text = "BeamBoardV ("+ sLingua +")";
				}
			}
		}

		void btnStart_Click(object sender, System.EventArgs e)
		{
		}

	}
}
