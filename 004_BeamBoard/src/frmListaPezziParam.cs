/*
 * Lets the user edit the per-piece parameter values of one of three piece lists in a grid dialog.
 * Before showing the form, the caller sets BeamMainForm1, nTipo and the owner of the chosen list:
 * frmListaPezzi1 for 0, or frmOptimize1 for 1 and 2. On load, one column is added after the code
 * column for each entry of BeamMainForm1.AG_aPiecesParam. Each row is then filled from the list
 * record at the same index, and empty values are shown as that parameter's default. On Ok the
 * cells are copied back into the records in row order, so grid row j must still match list index
 * j.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using Tao.Platform.Windows;
using Tao.OpenGl;


using RalneVo.OptiCutterBase;

using DevComponents.DotNetBar;



namespace BeamBoard
{
	public class frmListaPezziParam : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main form that supplies the parameter definitions, the language and the editor; both
		/// Load and Ok return without doing anything when it is null.
		/// </summary>
		public BeamBoard.BeamMainForm					BeamMainForm1;
		/// <summary>
		/// Owner of AG_aPezziParam, which is read and written only when nTipo is 0.
		/// </summary>
		public BeamBoard.frmListaPezzi					frmListaPezzi1;
		/// <summary>
		/// Owner of grdPart and AG_aPartParam (nTipo 1) and of grdExtraPart and AG_aExtraPartParam
		/// (nTipo 2).
		/// </summary>
		public BeamBoard.Optimize						frmOptimize1;

		public byte										AG_bOrient;
		public double									AG_dQIn, AG_dQFin, AG_dQBaseT, AG_dProf, AG_dLarg;
		public bool										AG_bInterr;
		public double									AG_dCorrez;
		public string									AG_sQuota;
		public string									AG_sRipetizioni;			
		public double									AG_dLimite;
		public System.String							AG_sFileCsv;
		
		private System.ComponentModel.IContainer	components;
		private DevComponents.DotNetBar.ButtonX btnOk;
		private DevComponents.DotNetBar.ButtonX btnAnnulla;
		private DevComponents.DotNetBar.SuperTabItem tabProduzione;
		private System.Windows.Forms.FolderBrowserDialog fldDirettori;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
		/// <summary>
		/// Column 0 holds the piece code and column i + 1 holds parameter i, so grid column indexes
		/// run one ahead of AG_aPiecesParam indexes.
		/// </summary>
		public  System.Windows.Forms.DataGridView grdPezzi;
		private Infragistics.Win.UltraDataGridView.UltraCheckEditorColumn Abilita;
		private System.Windows.Forms.DataGridViewTextBoxColumn Codice;
		/// <summary>
		/// Selects which list is shown and edited: 0, 1 or 2; any other value leaves the grid with
		/// headers only, and Ok then changes nothing.
		/// </summary>
		public int nTipo;
		/// <summary>
		/// Helper for localized resource strings; Load sets its frmMain1 before the first lookup.
		/// </summary>
		public FunzioniGlobali Funzioni;

		public frmListaPezziParam()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			Funzioni = new FunzioniGlobali();
		}

		/// <summary>
		/// Same as the default constructor, but also keeps the two given strings in AG_sQuota and
		/// AG_sRipetizioni.
		/// </summary>
		public frmListaPezziParam(string sQuota, string sRipetizioni)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			Funzioni = new FunzioniGlobali();

			AG_sQuota = sQuota;
			AG_sRipetizioni = sRipetizioni;
		}

		/// <summary>
		/// Copies the edited cells back into the selected list; it requires BeamMainForm1._edt to
		/// be non-null even for nTipo 1 and 2, which do not otherwise use the editor.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(BeamMainForm1 == null) return;
				
				if(BeamMainForm1._edt != null)
				{
					// Grid row j is written to list index j, which holds only because Load added
					// rows in list order and no rows have been inserted, removed or sorted since.
					for(Int32 j = 0; j < grdPezzi.Rows.Count; j++)
					{
						// Rows with a null or whitespace-only code cell are skipped, and so is the
						// grid's blank new-entry row, which the designer defaults leave enabled.
						if(grdPezzi.Rows[j].Cells[0].Value != null && grdPezzi.Rows[j].Cells[0].Value.ToString().Trim() != "")
						{
							BeamMainForm.stPiecesParamXml stPieceParam = new BeamMainForm.stPiecesParamXml();
							
							// The record is fetched from the list first so that any fields not
							// covered by the loop below keep their stored values.
							if(nTipo == 0)
							{
								stPieceParam = (BeamMainForm.stPiecesParamXml)frmListaPezzi1.AG_aPezziParam[j];
							}
							else if(nTipo == 1)
							{
								stPieceParam = (BeamMainForm.stPiecesParamXml)frmOptimize1.AG_aPartParam[j];
							}
							else if(nTipo == 2)
							{
								stPieceParam = (BeamMainForm.stPiecesParamXml)frmOptimize1.AG_aExtraPartParam[j];
							}
							
							// One pass per parameter definition; indexes 15 and above match no
							// case, so only sParam1 to sParam15 can ever be set.
							for(Int32 i = 0; i < BeamMainForm1.AG_aPiecesParam.Count; i++)
							{
								if(grdPezzi.Rows[j].Cells[i + 1].Value != null)
								{
									switch(i)
									{
										case 0:
											stPieceParam.sParam1 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 1:
											stPieceParam.sParam2 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 2:
											stPieceParam.sParam3 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 3:
											stPieceParam.sParam4 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 4:
											stPieceParam.sParam5 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 5:
											stPieceParam.sParam6 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 6:
											stPieceParam.sParam7 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 7:
											stPieceParam.sParam8 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 8:
											stPieceParam.sParam9 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 9:
											stPieceParam.sParam10 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 10:
											stPieceParam.sParam11 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 11:
											stPieceParam.sParam12 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 12:
											stPieceParam.sParam13 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 13:
											stPieceParam.sParam14 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
										case 14:
											stPieceParam.sParam15 = grdPezzi.Rows[j].Cells[i + 1].Value.ToString(); break;
									}
								}
								else
								{
									// An empty cell is stored as an empty string, so the next Load
									// shows that parameter's default again instead of a blank.
									switch(i)
									{
										case 0:
											stPieceParam.sParam1 = ""; break;
										case 1:
											stPieceParam.sParam2 = ""; break;
										case 2:
											stPieceParam.sParam3 = ""; break;
										case 3:
											stPieceParam.sParam4 = ""; break;
										case 4:
											stPieceParam.sParam5 = ""; break;
										case 5:
											stPieceParam.sParam6 = ""; break;
										case 6:
											stPieceParam.sParam7 = ""; break;
										case 7:
											stPieceParam.sParam8 = ""; break;
										case 8:
											stPieceParam.sParam9 = ""; break;
										case 9:
											stPieceParam.sParam10 = ""; break;
										case 10:
											stPieceParam.sParam11 = ""; break;
										case 11:
											stPieceParam.sParam12 = ""; break;
										case 12:
											stPieceParam.sParam13 = ""; break;
										case 13:
											stPieceParam.sParam14 = ""; break;
										case 14:
											stPieceParam.sParam15 = ""; break;
									}
								}
							}
							
							// Stores the edited record back at the same index, so the list holds
							// the new values after the dialog closes.
							if(nTipo == 0)
							{
								frmListaPezzi1.AG_aPezziParam[j] = stPieceParam;
							}
							else if(nTipo == 1)
							{
								frmOptimize1.AG_aPartParam[j] = stPieceParam;
							}
							else if(nTipo == 2)
							{
								frmOptimize1.AG_aExtraPartParam[j] = stPieceParam;
							}
						}
					}
				}
			}
			catch(Exception x)
			{
				// Any failure, such as a list shorter than the grid, stops the copy at that row;
				// records already written back keep their new values.
				System.Windows.Forms.MessageBox.Show(x.Message);
			}
		}

		/// <summary>
		/// Builds the parameter columns and fills one row per list record; it runs on the form's
		/// Load event, so the caller's fields must be set before the form is shown.
		/// </summary>
		private void frmInsLavorazione_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(BeamMainForm1 == null) return;
				// The main form is handed to the string helper before any resource lookup, because
				// the lookups take it from there.
				if(BeamMainForm1 != null) Funzioni.frmMain1 = BeamMainForm1;
				
				string strText;

				// Resource 69 gives the localized window title, replacing the designer text.
				Funzioni.RisorsaStringa(69, BeamMainForm1.AG_sLingua, out strText);
				this.Text = strText;

				for(int i = 0; i < BeamMainForm1.AG_aPiecesParam.Count; i++)
				{
					BeamMainForm.stPiecesParam stPiecesParam = (BeamMainForm.stPiecesParam)BeamMainForm1.AG_aPiecesParam[i];

					// sMsg holds the resource id of the column caption as text; a non-numeric
					// value throws here and aborts the load with only the earlier columns added.
					Funzioni.RisorsaStringa4(Convert.ToInt32(stPiecesParam.sMsg), BeamMainForm1.AG_sLingua, out strText);

					System.Windows.Forms.DataGridViewColumn column = new System.Windows.Forms.DataGridViewColumn();
					column.Name = "Param" + i;
					column.HeaderText = strText;
					column.CellTemplate = new System.Windows.Forms.DataGridViewTextBoxCell();

					// The last parameter column fills the remaining width of the grid.
					if(i == BeamMainForm1.AG_aPiecesParam.Count - 1) column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

					grdPezzi.Columns.Add(column);
				}
				
				Funzioni.RisorsaStringa(162, BeamMainForm1.AG_sLingua, out strText);
				// Replaces the designer caption of the code column with localized resource 162.
				grdPezzi.Columns[0].HeaderText = strText;

				BeamMainForm.stPiecesParamXml stPieceParam = new BeamMainForm.stPiecesParamXml();

				if(nTipo == 0)
				{
					if(BeamMainForm1._edt != null && BeamMainForm1._edt.AG_aPezzi != null)
					{
						if(BeamMainForm1._edt.AG_aPezzi.Count >= 1)
						{
							// k walks every editor piece, while j counts only the rows actually
							// added, so j is both the grid row index and the AG_aPezziParam index.
							for(int j = 0, k = 0; k < BeamMainForm1._edt.AG_aPezzi.Count; k++)
							{
								Editor.stPezzo stPezzo = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k];
								
								// Only pieces with AG_nPezzo of 1 or more get a row. For example,
								// with AG_nPezzo values 2, 0, 3, pieces k=0 and k=2 become rows
								// and records 0 and 1.
								if(stPezzo.AG_nPezzo >= 1)
								{
									// AG_aPezziParam must therefore hold at least as many records
									// as there are qualifying pieces, or the cast index throws.
									stPieceParam = (BeamMainForm.stPiecesParamXml)frmListaPezzi1.AG_aPezziParam[j];

									grdPezzi.Rows.Add();

									grdPezzi.Rows[j].Cells[0].Value = stPezzo.AG_sCodice;
																
									// A non-empty AG_sCodice5 replaces AG_sCodice as the code
									// shown for the piece.
									if(stPezzo.AG_sCodice5 != "") 
										grdPezzi.Rows[j].Cells[0].Value = stPezzo.AG_sCodice5;

									// Each parameter fills cell i + 1; as in Ok, only the first
									// fifteen parameters map to fields.
									for(int i = 0; i < BeamMainForm1.AG_aPiecesParam.Count; i++)
									{
										BeamMainForm.stPiecesParam stPieceParam2 = (BeamMainForm.stPiecesParam)BeamMainForm1.AG_aPiecesParam[i];

										switch(i)
										{
											case 0:
												// An empty stored value is shown as the definition's
												// sDefault. For example, sParam1 = "" with sDefault
												// "10" displays 10, and Ok later stores "10" into
												// the record.
												if(stPieceParam.sParam1 == "") stPieceParam.sParam1 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam1; break;
											case 1:
												if(stPieceParam.sParam2 == "") stPieceParam.sParam2 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam2; break;
											case 2:
												if(stPieceParam.sParam3 == "") stPieceParam.sParam3 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam3; break;
											case 3:
												if(stPieceParam.sParam4 == "") stPieceParam.sParam4 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam4; break;
											case 4:
												if(stPieceParam.sParam5 == "") stPieceParam.sParam5 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam5; break;
											case 5:
												if(stPieceParam.sParam6 == "") stPieceParam.sParam6 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam6; break;
											case 6:
												if(stPieceParam.sParam7 == "") stPieceParam.sParam7 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam7; break;
											case 7:
												if(stPieceParam.sParam8 == "") stPieceParam.sParam8 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam8; break;
											case 8:
												if(stPieceParam.sParam9 == "") stPieceParam.sParam9 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam9; break;
											case 9:
												if(stPieceParam.sParam10 == "") stPieceParam.sParam10 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam10; break;
											case 10:
												if(stPieceParam.sParam11 == "") stPieceParam.sParam11 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam11; break;
											case 11:
												if(stPieceParam.sParam12 == "") stPieceParam.sParam12 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam12; break;
											case 12:
												if(stPieceParam.sParam13 == "") stPieceParam.sParam13 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam13; break;
											case 13:
												if(stPieceParam.sParam14 == "") stPieceParam.sParam14 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam14; break;
											case 14:
												if(stPieceParam.sParam15 == "") stPieceParam.sParam15 = stPieceParam2.sDefault;
												grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam15; break;
										}
									}
									// j advances only when a row was added, which keeps grid rows
									// and list records aligned.
									j++;
								}
							}
						}
					}
				}
				else if(nTipo == 1)
				{
					// The loop stops one short of grdPart's row count, so the last row of that
					// grid gets no entry here.
					for(int j = 0; j < frmOptimize1.grdPart.Rows.Count - 1; j++)
					{
						stPieceParam = (BeamMainForm.stPiecesParamXml)frmOptimize1.AG_aPartParam[j];
						
						grdPezzi.Rows.Add();
						// The code is taken directly from column 0 of the matching row in grdPart.
						grdPezzi.Rows[j].Cells[0].Value = frmOptimize1.grdPart.Rows[j].Cells[0].Value;
						
						for(int i = 0; i < BeamMainForm1.AG_aPiecesParam.Count; i++)
						{
							BeamMainForm.stPiecesParam stPieceParam2 = (BeamMainForm.stPiecesParam)BeamMainForm1.AG_aPiecesParam[i];

							switch(i)
							{
								case 0:
									if(stPieceParam.sParam1 == "") stPieceParam.sParam1 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam1; break;
								case 1:
									if(stPieceParam.sParam2 == "") stPieceParam.sParam2 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam2; break;
								case 2:
									if(stPieceParam.sParam3 == "") stPieceParam.sParam3 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam3; break;
								case 3:
									if(stPieceParam.sParam4 == "") stPieceParam.sParam4 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam4; break;
								case 4:
									if(stPieceParam.sParam5 == "") stPieceParam.sParam5 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam5; break;
								case 5:
									if(stPieceParam.sParam6 == "") stPieceParam.sParam6 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam6; break;
								case 6:
									if(stPieceParam.sParam7 == "") stPieceParam.sParam7 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam7; break;
								case 7:
									if(stPieceParam.sParam8 == "") stPieceParam.sParam8 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam8; break;
								case 8:
									if(stPieceParam.sParam9 == "") stPieceParam.sParam9 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam9; break;
								case 9:
									if(stPieceParam.sParam10 == "") stPieceParam.sParam10 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam10; break;
								case 10:
									if(stPieceParam.sParam11 == "") stPieceParam.sParam11 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam11; break;
								case 11:
									if(stPieceParam.sParam12 == "") stPieceParam.sParam12 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam12; break;
								case 12:
									if(stPieceParam.sParam13 == "") stPieceParam.sParam13 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam13; break;
								case 13:
									if(stPieceParam.sParam14 == "") stPieceParam.sParam14 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam14; break;
								case 14:
									if(stPieceParam.sParam15 == "") stPieceParam.sParam15 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam15; break;
							}
						}
					}
				}
				else if(nTipo == 2)
				{
					// Same as the nTipo 1 branch, but reads from grdExtraPart and
					// AG_aExtraPartParam.
					for(int j = 0; j < frmOptimize1.grdExtraPart.Rows.Count - 1; j++)
					{
						stPieceParam = (BeamMainForm.stPiecesParamXml)frmOptimize1.AG_aExtraPartParam[j];
						
						grdPezzi.Rows.Add();
						grdPezzi.Rows[j].Cells[0].Value = frmOptimize1.grdExtraPart.Rows[j].Cells[0].Value;
						
						for(int i = 0; i < BeamMainForm1.AG_aPiecesParam.Count; i++)
						{
							BeamMainForm.stPiecesParam stPieceParam2 = (BeamMainForm.stPiecesParam)BeamMainForm1.AG_aPiecesParam[i];

							switch(i)
							{
								case 0:
									if(stPieceParam.sParam1 == "") stPieceParam.sParam1 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam1; break;
								case 1:
									if(stPieceParam.sParam2 == "") stPieceParam.sParam2 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam2; break;
								case 2:
									if(stPieceParam.sParam3 == "") stPieceParam.sParam3 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam3; break;
								case 3:
									if(stPieceParam.sParam4 == "") stPieceParam.sParam4 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam4; break;
								case 4:
									if(stPieceParam.sParam5 == "") stPieceParam.sParam5 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam5; break;
								case 5:
									if(stPieceParam.sParam6 == "") stPieceParam.sParam6 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam6; break;
								case 6:
									if(stPieceParam.sParam7 == "") stPieceParam.sParam7 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam7; break;
								case 7:
									if(stPieceParam.sParam8 == "") stPieceParam.sParam8 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam8; break;
								case 8:
									if(stPieceParam.sParam9 == "") stPieceParam.sParam9 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam9; break;
								case 9:
									if(stPieceParam.sParam10 == "") stPieceParam.sParam10 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam10; break;
								case 10:
									if(stPieceParam.sParam11 == "") stPieceParam.sParam11 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam11; break;
								case 11:
									if(stPieceParam.sParam12 == "") stPieceParam.sParam12 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam12; break;
								case 12:
									if(stPieceParam.sParam13 == "") stPieceParam.sParam13 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam13; break;
								case 13:
									if(stPieceParam.sParam14 == "") stPieceParam.sParam14 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam14; break;
								case 14:
									if(stPieceParam.sParam15 == "") stPieceParam.sParam15 = stPieceParam2.sDefault;
										grdPezzi.Rows[j].Cells[i + 1].Value = stPieceParam.sParam15; break;
							}
						}
					}
				}

			}
			catch(Exception x)
			{ 
				// If loading fails, the message is shown and any columns and rows added so far
				// stay in the grid.
				System.Windows.Forms.MessageBox.Show(x.Message);
			}
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaPezziParam));
			this.btnOk = new DevComponents.DotNetBar.ButtonX();
			this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
			this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
			this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.grdPezzi = new System.Windows.Forms.DataGridView();
			this.Codice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gpTagli.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).BeginInit();
			this.SuspendLayout();
			// btnOk
			this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(367, 395);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// btnAnnulla
			this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAnnulla.Location = new System.Drawing.Point(459, 395);
			this.btnAnnulla.Name = "btnAnnulla";
			this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
			this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnAnnulla.TabIndex = 7;
			this.btnAnnulla.Text = "Annulla";
			// tabProduzione
			this.tabProduzione.GlobalItem = false;
			this.tabProduzione.Name = "tabProduzione";
			this.tabProduzione.Text = "Produzione";
			// gpTagli
			this.gpTagli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gpTagli.BackColor = System.Drawing.Color.Transparent;
			this.gpTagli.CanvasColor = System.Drawing.SystemColors.Control;
			this.gpTagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.gpTagli.Controls.Add(this.grdPezzi);
			this.gpTagli.Location = new System.Drawing.Point(17, 12);
			this.gpTagli.Name = "gpTagli";
			this.gpTagli.Size = new System.Drawing.Size(517, 366);
			this.gpTagli.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.gpTagli.Style.BackColorGradientAngle = 90;
			this.gpTagli.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.gpTagli.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderBottomWidth = 1;
			this.gpTagli.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.gpTagli.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderLeftWidth = 1;
			this.gpTagli.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderRightWidth = 1;
			this.gpTagli.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderTopWidth = 1;
			this.gpTagli.Style.Class = "";
			this.gpTagli.Style.CornerDiameter = 4;
			this.gpTagli.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.gpTagli.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.gpTagli.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.gpTagli.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.gpTagli.StyleMouseDown.Class = "";
			this.gpTagli.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpTagli.StyleMouseOver.Class = "";
			this.gpTagli.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpTagli.TabIndex = 3;
			this.gpTagli.Text = "Impostazioni";
			// grdPezzi
			this.grdPezzi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grdPezzi.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.grdPezzi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdPezzi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codice});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdPezzi.DefaultCellStyle = dataGridViewCellStyle3;
			this.grdPezzi.Location = new System.Drawing.Point(16, 15);
			this.grdPezzi.Name = "grdPezzi";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grdPezzi.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.grdPezzi.Size = new System.Drawing.Size(478, 295);
			this.grdPezzi.TabIndex = 2;
			// Codice
			this.Codice.HeaderText = "Codice";
			this.Codice.Name = "Codice";
			this.Codice.ReadOnly = true;
			this.Codice.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Codice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// frmListaPezziParam
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAnnulla;
			this.ClientSize = new System.Drawing.Size(546, 430);
			this.Controls.Add(this.gpTagli);
			this.Controls.Add(this.btnAnnulla);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListaPezziParam";
			this.Text = "Parametri";
			this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
			this.gpTagli.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
