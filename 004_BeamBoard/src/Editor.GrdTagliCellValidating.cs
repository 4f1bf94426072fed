/*
 * Validates edits to the dimension and quantity columns of the cut grid grdTagli, and revalidates
 * the panel width typed in txtLarg. Both show a localized error and block the change when the
 * pieces would not fit. For a grid edit, grdTagli_CellValidating maps the row's function text to a
 * CuttingType and works out how much space the row may fill, either from the execution records in
 * prev._mxExec or, on the first row, from the panel size minus preset trims. It compares dimension
 * × quantity plus blade kerfs against that space, and in stand-up mode it also checks Z nesting
 * and gripper clearance. txtLarg_KeyUp checks the width against the machine maximum and the widest
 * stacked row sequence, then passes trims and frame sizes to prev and redraws; exceptions in every
 * handler go to ScriveDebug instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Runs before a grdTagli cell edit is committed, and setting e.Cancel keeps the old value
		/// with the focus in the cell. Column 0 holds the function text, column 1 the piece
		/// dimension and column 2 the quantity. The stored cell values are still the pre-edit ones;
		/// the new text exists only in e.FormattedValue.
		/// </summary>
		private void grdTagli_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
		{
			try
			{
				int i = e.RowIndex;
				if (i >= grdTagli.Rows.Count) return;
				// Rows with no function in column 0 are not validated at all.
				if (grdTagli.Rows [i].Cells[0].Value == null) return;

				// Localized function names are fetched by resource number in the current
				// AG_sLingua. Every later branch compares column 0 against these texts, so a row
				// only matches when its text equals one of them exactly.
				string s;
				//se aggiungo una funzioen, la devo aggiungere anche sopra
				Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out s);
				string sTaglioPF  = s;
				Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out s);
				string sLongitudinaleP  = s;
				Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out s);
				string sTrasversaleP  = s;
				Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out s);
				string sZetaP = s;
				Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out s);
				string sWP = s;

				Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out s);
				string sLongitudinale  = s;
				Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out s);
				string sTrasversale  = s;
				Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out s);
				string sTrasversaleSB = s;
				Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out s);
				string sZeta  = s;
				Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out s);
				string sW = s;

				Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out s);
				string sRifiloZeta = s;
				// bFlag records that a limit was derived for this row, and dSommaDim holds that
				// limit.
				bool bFlag = false;
				double dSommaDim = 0;
				string xFunVal = grdTagli.Rows [i].Cells[0].Value.ToString(); 
				CuttingType cutTypeCurr;
				// sRifiloZeta maps to Longitudinale, and text that matches no name falls back to
				// Pretaglio. cutTypeCurr is used only to rank the current row against the previous
				// row's record.
				if (xFunVal == sTaglioPF)
				{
					cutTypeCurr = CuttingType.Pretaglio;
				}
				else if (xFunVal == sLongitudinaleP)
				{
					cutTypeCurr = CuttingType.LongitudinaleP;
				}
				else if (xFunVal == sTrasversaleP)
				{
					cutTypeCurr = CuttingType.TrasversaleP;
				}
				else if (xFunVal == sLongitudinale)
				{
					cutTypeCurr = CuttingType.Longitudinale;
				}
				else if (xFunVal == sRifiloZeta)
				{
					cutTypeCurr = CuttingType.Longitudinale;
				}
				else if (xFunVal == sTrasversaleSB)
				{
					cutTypeCurr = CuttingType.TrasversaleSB;
				}
				else if (xFunVal == sTrasversale)
				{
					cutTypeCurr = CuttingType.Trasversale;
				}
				else if (xFunVal == sZeta)
				{
					cutTypeCurr = CuttingType.Zeta;
				}
				else if (xFunVal == sZetaP)
				{
					cutTypeCurr = CuttingType.ZetaP;
				}
				else if (xFunVal == sW)
				{
					cutTypeCurr = CuttingType.W;
				}
				else if (xFunVal == sWP)
				{
					cutTypeCurr = CuttingType.WP;
				}
				else
				{
					cutTypeCurr = CuttingType.Pretaglio;
				}

				// Only the dimension and quantity columns are checked. An edit whose text equals
				// the stored value returns with no message.
				if (e.ColumnIndex != 1 && e.ColumnIndex != 2) return;
				if (e.ColumnIndex == 1 && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[1].Value.ToString() == e.FormattedValue.ToString()) return;
				if (e.ColumnIndex == 2 && grdTagli.Rows[i].Cells[2].Value != null && grdTagli.Rows[i].Cells[2].Value.ToString() == e.FormattedValue.ToString()) return;

				// Text that does not convert throws, and the catch then ends the handler without
				// cancelling the edit.
				double dLarghTot = Convert.ToDouble(txtLarg.Text);
				double dLungTot = Convert.ToDouble(txtLung.Text);

				//Verifica esecuzione codice corrente per controllare limite
				//in alternativa ho verificato l'esecuzione di un taglio precedente del tipo giusto
				// e poi ho sottratto il rifilo prestabilito. Questa cosa funzionava solo se il pezzo era
				// grande di default e i rifili relativamente piccoli. Il caso in cui falliva era quando l'operatore voleva
				//ridurre il pezzo rimanente a dimensioni inferiori.
				if (i > 0)
				{
					// Show(i + 1, false) runs before the scan, so the records read from
					// prev._mxExec are whatever that call leaves there.
					Show(i + 1, false);
					// First case: the current row already has a record (AG_nIndiceTagli == i). The
					// limit is the row's own old occupancy plus the unused part of the tail trim
					// piece, so the row can grow into all the space it and that remainder cover.
					foreach (MxRecord mxX in prev._mxExec)
					{
						if (mxX.AG_nIndiceTagli == i)
						{
							if (xFunVal == sTaglioPF || xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP || xFunVal == sWP || xFunVal == sW)
							{
								// Example on X: old dimension 100, quantity 2 and blade 4 give 200
								// + 4 = 204. A tail piece 500 wide with AG_dQuoteTot 204 and
								// AG_nTagliTot 2 adds 500 − 204 − 4 = 292, for 496 in total;
								// subtracting a pretaglio trim of 10 leaves 486.
								dSommaDim = Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + (Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) - 1) * Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
								dSommaDim += mxX.PieceRifiloCodaX.XMax - mxX.PieceRifiloCodaX.XMin - mxX.AG_dQuoteTot - (mxX.AG_nTagliTot - 1) * Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
								// The trim subtracted follows the type of the found record, not
								// the edited text. The Ardis left or top trim is taken off only
								// when Program.AG_bBeamBoardStandUp is false.
								switch (mxX.CutType)
								{
									case CuttingType.Pretaglio:
										dSommaDim -= Convert.ToDouble(AG_sRifiloPretaglioPrec);
										if (!Program.AG_bBeamBoardStandUp)
											dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										break;
									case CuttingType.TrasversaleP:
									case CuttingType.TrasversaleSB:
									case CuttingType.Trasversale:
										dSommaDim -= Convert.ToDouble(AG_sRifiloTrasversalePrec);
										if ((mxX.CutType == CuttingType.Trasversale || mxX.CutType == CuttingType.TrasversaleSB) && !Program.AG_bBeamBoardStandUp)
											dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										break;
									case CuttingType.W:
									case CuttingType.WP:
										dSommaDim -= Convert.ToDouble(AG_sRifiloZetaPrec);
										break;
								}
							}
							// Same computation on the Y axis, using PieceRifiloCodaY, for the
							// longitudinal, Z and sRifiloZeta functions.
							if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sZeta || xFunVal == sZetaP  || xFunVal == sRifiloZeta)
							{
								dSommaDim = Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + (Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) - 1) * Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
								dSommaDim += mxX.PieceRifiloCodaY.YMax - mxX.PieceRifiloCodaY.YMin - mxX.AG_dQuoteTot - (mxX.AG_nTagliTot - 1) * Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
								switch (mxX.CutType)
								{
									case CuttingType.LongitudinaleP:
									case CuttingType.Longitudinale:
										dSommaDim -= Convert.ToDouble(AG_sRifiloLongPrec);
										if (!Program.AG_bBeamBoardStandUp)
											dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
										break;
									case CuttingType.Zeta:
									case CuttingType.ZetaP:
										dSommaDim -= Convert.ToDouble(AG_sRifiloZetaPrec);
										break;
								}
							}
							bFlag = true;
							break;
						}
					}



					// verifico che il limite corrisponda al taglio fatto nell'esecuzione corrente
					MxRecord prevRecord = null;
					MxRecord mxNext = null;
					if (bFlag == false)
					{
						foreach (MxRecord mxX in prev._mxExec)
						{
							//codice nella riga precedente
							if (mxX.AG_nIndiceTagli == i-1) 
							{
								bool bRetrait = false;
								bool bFixedCut = true;
								// bFixedCut stays true unless the current type comes after the
								// previous record's type in CuttingType's declared order. When it
								// does come after, the previous record's dLimiteX or dLimiteY is
								// used directly.
								if (cutTypeCurr > mxX.CutType)
								{
									bFixedCut = false;
								}
								if (xFunVal == sTaglioPF || xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP || xFunVal == sWP || xFunVal == sW)
								{
									if (bFixedCut)
									{
										if (xFunVal == sTaglioPF)
										{
											// For a fixed cut the limit is the extent of the last
											// residue of the record returned in mxNext. If the
											// search call returns false, dSommaDim keeps its
											// earlier value.
											if (CercaPretaglio(ref prev, mxX.sID, ref mxNext))
											{
												dSommaDim = mxNext.Residue[mxNext.Residue.Count - 1].XMax - mxNext.Residue[mxNext.Residue.Count-1].XMin;
												if (xFunVal == sTaglioPF && !Program.AG_bBeamBoardStandUp)
													dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
											}
										}
										else if (VerificaTaglioPrec5(ref prev, mxX.sID, cutTypeCurr, ref mxNext, ref bRetrait)) 
										{
											dSommaDim = mxNext.Residue[mxNext.Residue.Count - 1].XMax - mxNext.Residue[mxNext.Residue.Count - 1].XMin;
											if ((xFunVal == sTrasversaleSB || xFunVal == sTrasversale) && !Program.AG_bBeamBoardStandUp)
											{
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
											}
										}
									}
									else
									{
										// The previous record's X limit, minus the preset trim
										// that matches the edited function.
										dSommaDim = mxX.dLimiteX;

										if (xFunVal == sTaglioPF)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloPretaglioPrec);
											if (!Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										}
										else if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sRifiloZeta)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloLongPrec);
											if (!Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
										}
										else if (xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloTrasversalePrec);
											if ((xFunVal == sTrasversaleSB || xFunVal == sTrasversale) && !Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										}
										else if (xFunVal == sZeta || xFunVal == sZetaP || xFunVal == sWP || xFunVal == sW)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloZetaPrec);
										}
									}
								}
								else if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sZeta || xFunVal == sZetaP  || xFunVal == sRifiloZeta)
								{
									if (bFixedCut)
									{
										bool bZetaL = false;
										// A longitudinal row that follows a pretaglio-family
										// record, with another record listed before it, takes the
										// height of the last residue found by CercaPretaglio minus
										// the longitudinal trim. bZetaL then skips the
										// VerificaTaglioPrec5 path.
										if (prevRecord != null && xFunVal == sLongitudinale)
										{
											if (mxX.CutType == CuttingType.Pretaglio || mxX.CutType == CuttingType.LongitudinaleP || mxX.CutType == CuttingType.TrasversaleP || mxX.CutType == CuttingType.ZetaP || mxX.CutType == CuttingType.WP)
											{
												if (CercaPretaglio(ref prev, mxX.sID, ref mxNext))
												{
													dSommaDim = mxNext.Residue[mxNext.Residue.Count-1].YMax - mxNext.Residue[mxNext.Residue.Count-1].YMin;
													dSommaDim -= Convert.ToDouble(AG_sRifiloLongPrec);
													if (xFunVal == sLongitudinale && !Program.AG_bBeamBoardStandUp)
														dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
													bZetaL = true;
												}
											}
										}
										if (bZetaL == false && VerificaTaglioPrec5(ref prev, mxX.sID, cutTypeCurr, ref mxNext, ref bRetrait))
										{
											dSommaDim = mxNext.Residue[mxNext.Residue.Count-1].YMax - mxNext.Residue[mxNext.Residue.Count-1].YMin;
											if (xFunVal == sLongitudinale && !Program.AG_bBeamBoardStandUp)
											{
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
											}
										}
									}
									else
									{
										// Same as the X branch, starting from the previous
										// record's dLimiteY.
										dSommaDim = mxX.dLimiteY;
			
										if (xFunVal == sTaglioPF)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloPretaglioPrec);
											if (!Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										}
										else if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sRifiloZeta)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloLongPrec);
											if (!Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
										}
										else if (xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloTrasversalePrec);
											if ((xFunVal == sTrasversaleSB || xFunVal == sTrasversale) && !Program.AG_bBeamBoardStandUp)
												dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
										}
										else if (xFunVal == sZeta || xFunVal == sZetaP || xFunVal == sWP || xFunVal == sW)
										{
											dSommaDim -= Convert.ToDouble(AG_sRifiloZetaPrec);
										}
									}
								}
								// bFlag is set as soon as the row i − 1 record is found, so the
								// comparison below runs in every such case.
								bFlag = true;
								break;
							}
							prevRecord = mxX;
						} //end foreach
					}
				}
				else //caso i==0
				{
					// First row: the limit is the panel width for X functions or the panel length
					// for Y functions, minus the edited function's preset trim and, outside
					// stand-up mode, the Ardis trim. Example: width 2000, pretaglio trim 10 and
					// Ardis left 5 give 1985.
					if (xFunVal == sTaglioPF || xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP)
					{
						dSommaDim = dLarghTot;
					}
					else if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sRifiloZeta)
					{
						dSommaDim = dLungTot;
					}
					if (xFunVal == sTaglioPF)
					{
						dSommaDim -= Convert.ToDouble(AG_sRifiloPretaglioPrec);
						if (!Program.AG_bBeamBoardStandUp)
							dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
					}
					else if (xFunVal == sLongitudinale || xFunVal == sLongitudinaleP || xFunVal == sRifiloZeta)
					{
						dSommaDim -= Convert.ToDouble(AG_sRifiloLongPrec);
						if (!Program.AG_bBeamBoardStandUp)
							dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSuperioreArdis);
					}
					else if (xFunVal == sTrasversaleSB || xFunVal == sTrasversale || xFunVal == sTrasversaleP)
					{
						dSommaDim -= Convert.ToDouble(AG_sRifiloTrasversalePrec);
						if ((xFunVal == sTrasversaleSB || xFunVal == sTrasversale) && !Program.AG_bBeamBoardStandUp)
							dSommaDim -= Convert.ToDouble(BeamMainForm1.AG_sRifiloSinistroArdis);
					}
					else if (xFunVal == sZeta || xFunVal == sZetaP || xFunVal == sWP || xFunVal == sW)
					{
						dSommaDim -= Convert.ToDouble(AG_sRifiloZetaPrec);
					}
					bFlag = true;
				}


				// When bFlag is false, meaning a row past the first with no matching record, the
				// edit is accepted without checks.
				if (bFlag)
				{
					if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
					{
						string sDimMaggiore;
						string sDimMinore;
						string sDimNull;
						string sDimQtaP;
						string sDimQtaPIngomb;
						Funzioni.RisorsaStringa(66, BeamMainForm1.AG_sLingua, out sDimMaggiore);
						Funzioni.RisorsaStringa(322, BeamMainForm1.AG_sLingua, out sDimMinore);
						Funzioni.RisorsaStringa(323, BeamMainForm1.AG_sLingua, out sDimNull);
						Funzioni.RisorsaStringa(327, BeamMainForm1.AG_sLingua, out sDimQtaP);
						Funzioni.RisorsaStringa(328, BeamMainForm1.AG_sLingua, out sDimQtaPIngomb);

						//ricavo dati correnti
						string sDimPrec = "";
						string sQtaPrec = "";
						if (grdTagli.Rows[i].Cells[1].Value != null)
							sDimPrec = grdTagli.Rows[i].Cells[1].Value.ToString();
						if (grdTagli.Rows[i].Cells[2].Value != null)
							sQtaPrec = grdTagli.Rows[i].Cells[2].Value.ToString();

						//aggiorno dimensioni correnti
						if (e.ColumnIndex == 1)
							sDimPrec = e.FormattedValue.ToString();
						else if (e.ColumnIndex == 2)
							sQtaPrec = e.FormattedValue.ToString();

						double dDimPrec, dQtaPrec;
			
						// If either value is not a number, the edit passes with no message.
						if (double.TryParse(sDimPrec, out dDimPrec) && double.TryParse(sQtaPrec, out dQtaPrec))
						{
							double dSommaDimMin = 0, dSommaDimMax = 0;
							// dSommaInge and dSommaIngeT start at the longitudinal and transversal
							// trims and collect piece sizes plus one blade per piece in the
							// gripper checks below.
							double dSommaInge = Convert.ToDouble(AG_sRifiloLongPrec);
							double dSommaIngeT= Convert.ToDouble(AG_sRifiloTrasversalePrec);
							bool bPinzeR = false;
							bool bPinzeT = false;
							//calcolo limiti in caso di taglio z per frammenti rettangolari INIZIO
							if (Program.AG_bBeamBoardStandUp)
							{
								// For a Z row, dSommaDimMax is the dimension of the last Z row
								// above it, and dSommaDimMin is the first Z row below it before
								// any longitudinal row. Stacked Z cuts therefore may not grow past
								// their predecessor or shrink below their successor, and both
								// limits stay 0 when no such row exists.
								if (xFunVal == sZeta)
								{
									bool bUscita = false;
									// Rows.Count - 1 leaves the last grid row out of each of these
									// scans.
									for (int y = 0; y < grdTagli.Rows.Count-1; y++)
									{
										if (y <= i)
										{
											if (y < i && grdTagli.Rows [y].Cells[0].Value.ToString() == sZeta)
											{
												dSommaDimMax = Convert.ToDouble(grdTagli.Rows [y].Cells[1].Value);
											}
											if (y == i)
											{
												bUscita = true;
											}
										}
										else if (bUscita)
										{
											if (grdTagli.Rows[y].Cells[0].Value.ToString() == sLongitudinale)
											{
												break;
											}
											else if (grdTagli.Rows[y].Cells[0].Value.ToString() == sZeta)
											{
												dSommaDimMin = Convert.ToDouble(grdTagli.Rows [y].Cells[1].Value);
												break;
											}
										}
									}
								}
								// Walks longitudinal pieces in order and counts in j how many end
								// beyond dLungTot − AG_sIngombroPinzeY − 1; more than one sets
								// bPinzeR. Example: length 1000 and gripper 100 give 899, and trim
								// 10, dimension 300, blade 4, quantity 3 end at 314, 618 and 922,
								// so j = 1. One more piece of 50, ending at 976, makes j = 2,
								// since j is not reset between rows.
								if (xFunVal == sLongitudinale)
								{
									int j=0;
									for (int y = 0; y < grdTagli.Rows.Count-1; y++)
									{
										if (grdTagli.Rows [y].Cells[0].Value.ToString() == sLongitudinale)
										{
											int iQtaTmp =Convert.ToInt32(grdTagli.Rows [y].Cells[2].Value);
											//considero le quantità effettive
											if (y == i)
											{
												// Row i uses the edited quantity and dimension
												// instead of the stored ones.
												iQtaTmp = Convert.ToInt32(sQtaPrec);
											}
											for (int p = 0; p < iQtaTmp; p++)
											{
												if (y == i)
												{
													dSommaInge += Convert.ToDouble(sDimPrec);
												}
												else
												{
													dSommaInge += Convert.ToDouble(grdTagli.Rows [y].Cells[1].Value);
												}
												dSommaInge += Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
												if(dSommaInge > (dLungTot - Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY)-1))
												{
													j++;
												}
											}
											if (j > 1)
											{
												bPinzeR = true;
												break;
											}
										}
									}
								}
								// Same count for TrasversaleSB pieces across the width, with
								// AG_sIngombroPinzeX plus AG_sIngombroLama as clearance. Each
								// longitudinal row restarts both the sum and the count, so only
								// the transversal rows inside one strip add up.
								if (xFunVal == sTrasversaleSB)
								{
									int j=0;
									for (int y = 0; y < grdTagli.Rows.Count-1; y++)
									{
										if (grdTagli.Rows [y].Cells[0].Value.ToString() == sLongitudinale)
										{
											dSommaIngeT = Convert.ToDouble(AG_sRifiloTrasversalePrec);
											j = 0;

										}
										if (grdTagli.Rows [y].Cells[0].Value.ToString() == sTrasversaleSB)
										{
											int iQtaTmp =Convert.ToInt32(grdTagli.Rows [y].Cells[2].Value);
											//considero le quantità effettive
											if (y == i)
											{
												iQtaTmp = Convert.ToInt32(sQtaPrec);
											}
											for (int p = 0; p < iQtaTmp; p++)
											{
												if (y == i)
												{
													dSommaIngeT += Convert.ToDouble(sDimPrec);
												}
												else
												{
													dSommaIngeT += Convert.ToDouble(grdTagli.Rows [y].Cells[1].Value);
												}
												dSommaIngeT += Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
												if(dSommaIngeT > (dLarghTot - Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(BeamMainForm1.AG_sIngombroLama)-1))
												{
													j++;
												}
											}
											if (j > 1)
											{
												bPinzeT = true;
												break;
											}
										}
									}
								}
							}
							// Blade kerfs between pieces: quantity 3 with blade 4 adds 8, and a
							// single piece adds none.
							double dSpessLame = 0;
							if (dQtaPrec > 1)
								dSpessLame = (dQtaPrec-1)*Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
							//calcolo limiti in caso di taglio z per frammenti rettangolari FINE
							bool bIncoerenzeLoc = false;
							if (Program.AG_bBeamBoardStandUp)
							{
								// Stand-up checks, where the first one that fails wins: below
								// dSommaDimMin; a Z row with quantity above 1, which cancels with
								// no message; above dSommaDimMax when that is not 0; then the two
								// gripper flags. Values that Funzioni.Uguale reports equal within
								// 0.001 pass the size checks.
								if ((dDimPrec*dQtaPrec+dSpessLame) < Math.Round(dSommaDimMin, 2) && (!Funzioni.Uguale(dDimPrec*dQtaPrec+dSpessLame, Math.Round(dSommaDimMin, 2), 0.001))
									|| ((xFunVal == sZeta && dQtaPrec > 1 && !Funzioni.Uguale(dQtaPrec, 1,0.001))))
								{
									if (!(xFunVal == sZeta && dQtaPrec > 1 && !Funzioni.Uguale(dQtaPrec, 1,0.001)))
									{
										MessageBox.Show(sDimNull + dSommaDimMin.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									e.Cancel = true;
									bIncoerenzeLoc = true;
								}
								else if ((dDimPrec*dQtaPrec+dSpessLame) > Math.Round(dSommaDimMax, 2) && (!Funzioni.Uguale(dDimPrec*dQtaPrec+dSpessLame, Math.Round(dSommaDimMax, 2), 0.001)) && !Funzioni.Uguale(dSommaDimMax,0,0.001))
								{
									MessageBox.Show(sDimMinore + dSommaDimMax.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
									e.Cancel = true;
									bIncoerenzeLoc = true;
								}
								else if (bPinzeR)
								{
									MessageBox.Show(sDimQtaP + Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
									e.Cancel = true;
									bIncoerenzeLoc = true;
								}
								else if (bPinzeT)
								{
									MessageBox.Show(sDimQtaPIngomb + (Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama)).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
									e.Cancel = true;
									bIncoerenzeLoc = true;
								}
							}
							//verifica singola pezzi

							if (!bIncoerenzeLoc)
							{
								// Main check of total occupancy against dSommaDim rounded to two
								// decimals. Example: dimension 245, quantity 2 and blade 4 give
								// 494, which exceeds 486 and cancels the edit.
								if ((dDimPrec*dQtaPrec+dSpessLame) > Math.Round(dSommaDim, 2))
								{
									MessageBox.Show(sDimMaggiore + dSommaDim.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
									e.Cancel = true;

								}
								else
								{
									// Accepted edit: unless AG_sTagliRipetuti is "2", the editor
									// is flagged modified and btnSimul5Stop.Command is cleared.
									// btnLaser is disabled, and btnSimul5 is enabled only when the
									// first list's programList is not ListInStart, with each link
									// of that chain null-checked.
									if (BeamMainForm1.AG_sTagliRipetuti != "2")
									{
										AG_bModificaEditor = true;
									}
									//schiacciamanto pulsante
									BeamMainForm1.btnLaser.Enabled = false;
									//selezione pulsante
									bool bCapCheck = false;
									if (BeamMainForm1._listsManager != null && BeamMainForm1._listsManager.GetListByIndex(0) != null && BeamMainForm1._listsManager.GetListByIndex(0).programList != null && BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart)
									{
										bCapCheck = true;
									}
									if (bCapCheck == false)
									{
										BeamMainForm1.btnSimul5.Enabled = true;
									}
									//selezione pulsante
									if (BeamMainForm1.AG_sTagliRipetuti != "2")
									{	
										BeamMainForm1.btnSimul5Stop.Command = null;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception er)
			{
				// The message and stack trace are logged, and e.Cancel keeps whatever value it had
				// when the exception occurred.
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "grdTagli_CellValidating-" + er.Message.ToString() + er.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Every cell state change in grdTagli, such as a selection change, triggers
		/// AggiornaTrasversali.
		/// </summary>
		private void grdTagli_CellStateChanged(object sender, System.Windows.Forms.DataGridViewCellStateChangedEventArgs e)
		{
		try
		{
			AggiornaTrasversali();		
		}
		catch(Exception er)
		{			
			BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "grdTagli_CellStateChanged-" + er.Message.ToString() + er.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
		}
		}

		private void lblSimulazione_Click(object sender, System.EventArgs e)
		{}
		/// <summary>
		/// Applies a new panel width when Enter is released in txtLarg, or restores the last
		/// accepted width on Escape.
		/// </summary>
		private void txtLarg_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Escape) return;

				if (AG_bLettura) return;

				// Each error below sets AG_bEnter, so the next Enter or Escape key-up is consumed
				// here without validating or restoring.
				if (AG_bEnter)
				{
					AG_bEnter = false;
					return;
				}

				if (e.KeyCode == Keys.Escape)
				{
					txtLarg.Text = AG_sLargPrec;
					return;
				}

				// The old panel width is captured first so the modified flag at the end can
				// compare against it. AG_bDimX ends true only when this validation rejects the
				// width.
				string sLarghezzaPannelloPrec = AG_sLarghezzaPannello;
				AG_bDimX = false;
				string sMsg;
				Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sMsg);
				string sDimMaggiore = sMsg;

				string sTrasversale;
				string sTrasversaleP;
				string sZetaP;

				// Resource numbers 22, 24 and 21 are the ones grdTagli_CellValidating stores as
				// sLongitudinale, sTrasversaleSB and sTaglioPF. Rows are matched by that text,
				// whatever these local names say.
				Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sMsg);
				sTrasversale = sMsg;
				Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sMsg);
				sTrasversaleP = sMsg;
				Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sMsg);
				sZetaP = sMsg;


				// Key presses before the editor has loaded stop here.
				if (AG_bEditorLoad == false) return;


				double dLarg = 0;
				double dLung = 0;
				double dSpess = 0;

				if (double.TryParse(txtLarg.Text, out dLarg) == true)
				{
					dLarg = Convert.ToDouble(txtLarg.Text);
				}
				else
				{
					// A width that does not parse shows resource 249 and leaves the previous frame
					// in place.
					Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
					MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
					AG_bEnter = true;
					AG_bDimX = true;
					return;
				}

				// Length and thickness stay 0 when their text does not parse, and a zero length
				// then skips the rest with no message.
				if (double.TryParse(txtLung.Text, out dLung) == true)
				{
					dLung = Convert.ToDouble(txtLung.Text);
				}

				if (double.TryParse(txtSpes.Text, out dSpess) == true)
				{
					dSpess = Convert.ToDouble(txtSpes.Text);
				}


				if (BeamMainForm1 != null && dLarg > 0 && dLung > 0)
				{
					BeamMainForm1.CaricaParametriMacchina();
					bool bMinPinze = false, bTagliTrasv = false;
					if (dLarg < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
					{
						bMinPinze = true;
					}
					// bTagliTrasv is true when btnTagli is unchecked or the width is below
					// AG_sDistanzaMinimaPinze.
					if (!BeamMainForm1.btnTagli.Checked | bMinPinze) bTagliTrasv = true;

					// Both sides are rounded to AG_nDecimaliDouble, so a width equal to the
					// maximum after rounding passes.
					if (Math.Round(dLarg, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(Convert.ToDouble(BeamMainForm1.AG_sLarghezzaMaxPannello),BeamMainForm1.AG_nDecimaliDouble))
					{
						MessageBox.Show(sDimMaggiore + BeamMainForm1.AG_sLarghezzaMaxPannello, "BeamBoard", MessageBoxButtons.OK,MessageBoxIcon.Error);
						AG_bEnter = true;
						AG_bDimX = true;
						return;

					}

					// Finds the widest stack of rows. A resource-21 row starts from
					// AG_sRifiloPretaglio, but only the first time, because bcel is never reset;
					// resource-24 rows add on; a resource-22 row restarts the sum from
					// AG_sRifiloTrasversale. Each row adds dimension × quantity plus one blade per
					// piece, and the running maximum is kept.
					double dMaxEspansione = Convert.ToDouble(AG_sRifiloTrasversale);
					double dMaxEspansioneSize = 0;
					bool bcel = false;
					// prima controllo larghezza, cercando di inserire x righe di oggetti X
					//moco c'è anche il rifilo
					for (int i = 0; i < grdTagli.Rows.Count-1; i++)
					{
						if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
						{

							if (grdTagli.Rows[i].Cells[0].Value.ToString() == sZetaP)
							{
								if (!bcel) dMaxEspansione = Convert.ToDouble(AG_sRifiloPretaglio) ;
								dMaxEspansione += Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());
								bcel = true;
								if (dMaxEspansione > dMaxEspansioneSize) 
								{
									dMaxEspansioneSize = dMaxEspansione;	
								}
							}
							if (grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasversaleP)
							{
								dMaxEspansione += Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());
								bcel = true;
								if (dMaxEspansione > dMaxEspansioneSize) 
								{
									dMaxEspansioneSize = dMaxEspansione;	
								}
							}
							if (grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasversale)
							{
								dMaxEspansione = Convert.ToDouble(AG_sRifiloTrasversale);
							}
						}
					}
					// One blade is taken back because the last piece needs no kerf. Example: trim
					// 10 and one row of 2 × 200 with blade 4 give 10 + 400 + 8 = 418, then 414,
					// which must not exceed the width.
					if (bcel) dMaxEspansioneSize -= Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
					if (Math.Round(dMaxEspansioneSize,BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dLarg,BeamMainForm1.AG_nDecimaliDouble))
					{
						MessageBox.Show(sDimMaggiore + dMaxEspansioneSize, "BeamBoard", MessageBoxButtons.OK,MessageBoxIcon.Error);
						AG_bEnter = true;
						AG_bDimX = true;
						return;
					}
					//fine controllo larghezza


					// modifico parametri
					if (!AG_bDimY)
					{
						prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
						prev.SetFrameDimensions(dLarg, dLung, dSpess, bTagliTrasv, BeamMainForm1.pinze);

						Show(-1, false);


						//visualizza gli id dei pezzi
						ShowIDPezzi();

						// The editor is marked modified only if the width moved by more than
						// 0.001. AG_sLargPrec then becomes the value that Escape restores.
						if (!Funzioni.Uguale(dLarg, Convert.ToDouble(sLarghezzaPannelloPrec), 0.001))
						{
							AG_bModificaEditor = true;
						}

						AG_sLargPrec = txtLarg.Text;
					}
				}
			}
			catch(Exception er)
			{			
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtLarg_KeyUp-" + er.Message.ToString() + er.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}
	}//end class
}//end namespace
