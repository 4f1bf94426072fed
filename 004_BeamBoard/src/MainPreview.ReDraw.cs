/*
 * Paints the preview. It clears the buffers, rebuilds projection and scale through GL_Resize,
 * centres the frame, draws the base piece and then the pieces of each MxRecord in _mxExec. Records
 * before _rowSelectedId first get their _cuttable flags from how consecutive cut types rank in
 * TaglioSuperiore. In simulation mode, bTipoPrelievoScarico and the ';'-separated IDs in
 * sInfoPrelievoIDPezzo decide which pieces get HighLight and what _edt.lblSimulDim shows;
 * otherwise pieces are simply drawn. Dimension and code labels follow, and cuts in the dump colour
 * are drawn once more at the end. Exceptions are logged, and the matrix stack is popped first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Tao.OpenGl;


namespace BeamBoard 
{
    public partial class MainPreview : System.Windows.Forms.UserControl 
    {
	    //----DDL----//

		private void ReDraw()
		{
			// Every failure inside, including number parsing of settings and ID substring errors,
			// ends in the logging catch at the bottom. The frame is then left partly drawn.
			try
			{
				 // Nothing is cleared or drawn until the control reports it is loaded.
				 if (!_loaded) return;

				 String sPezzo = "";
				 String sRisorsa = "";
				 String sAppoggio = "";
				 String sCommessa = "";
			
				 // Without an editor or main form, the resource strings stay empty, so labels
				 // start with ": " and no piece word.
				 if (_edt != null && _edt.BeamMainForm1 != null)
				 {
					 Funzioni.RisorsaStringa(6,_edt.BeamMainForm1.AG_sLingua,out sPezzo);
					 Funzioni.RisorsaStringa(134,_edt.BeamMainForm1.AG_sLingua,out sRisorsa);
				 }
				
				 // sDimensioni is the prefix of every text written to lblSimulDim below. sRisorsa
				 // is overwritten by each CercaPezzo call, which takes it by reference.
				 string sDimensioni = sPezzo;

				 // On-screen dimensions are rounded to one decimal, for example 1234.56 becomes
				 // "1234.6". The status label instead uses the form's AG_nDecimaliDouble.
				 Int32 nDecimaliDouble=1;
				
				 // Colour bytes from 0 to 255 are scaled to the 0..1 range that glClearColor
				 // takes.
				 Gl.glClearColor(_backColor.R/255.0f, _backColor.G/255.0f, _backColor.B/255.0f, _backColor.A/255.0f); 
				 Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

				 //spostamento della telecamera
				 GL_Resize(this.ctrOGL.Width, this.ctrOGL.Height);

				 // GL_Resize, called just above, has reset the model-view matrix and put the
				 // origin at the viewport centre. Without frame dimensions nothing but the clear
				 // colour is drawn.
				 if (_dimensionFrameSet)
				 {
					 // Shifts by half the scaled frame so the frame is centred on the origin. A
					 // 3000-unit frame at scale 0.2 moves by -300 and so spans -300..300.
					 Gl.glTranslated(-_lengthTotalFrame*_scale/2.0f,-_heightTotalFrame*_scale/2.0f,0); //per posizionare il telaio al centro della grafica

					 //costruisco telaio asse e graffette
					 Gl.glPushMatrix();
					 try
					 {
					 // The base piece is drawn before any record, so record pieces are laid down
					 // after it.
					 _piece.Draw(_scale); //telaio

					 //Disegno ricorsivamente tutti i pezzi che ho nella tela
					 if (_mxExec != null)
					 {
						 //Colorazione grafica per selezione pezzo da tagliare
						 bool bPezziOk = true;
						 // bPezziOk becomes false if any record has no finished pieces. An empty
						 // _mxExec leaves it true, and the loops below then skip straight to the
						 // frame-only dimensions.
						 foreach (MxRecord mxRecord in _mxExec)
						 {
							 if (mxRecord.PieceOk.Count <= 0)
							 {
								 bPezziOk = false;
								 break;
							 }
						 }

						 if (bPezziOk)
						 {
							 // First pass: at each change of cut level, it clears _cuttable on the
							 // previous record's finished pieces and on the current record's
							 // residues. mxRecordPrecedente is null until a record has been seen,
							 // so the record with IdRow 1 must come first.
							 MxRecord mxRecordPrecedente = null;
							 foreach (MxRecord mxRecord in _mxExec)
							 {
								 // Records are expected in ascending IdRow order. The loop stops
								 // at the first record at or past the selected row instead of
								 // skipping it.
								 if (mxRecord.IdRow >= _rowSelectedId) break;
								 if (mxRecord.IdRow != 1)
								 {
									 // Flags change only when the current cut is not ranked above
									 // the previous one. Example: Longitudinale then Trasversale
									 // gives TaglioSuperiore(Trasversale, Longitudinale) = false,
									 // so flags are set. Trasversale then Longitudinale gives
									 // true, so that record is skipped.
									 if (!TaglioSuperiore(mxRecord.CutType, mxRecordPrecedente.CutType))
									 {
										 // A step from a P-chain cut to a cut outside the P chain
										 // changes nothing. Example: Pretaglio then Longitudinale
										 // matches here. Otherwise only a change of cut type sets
										 // flags, so two Zeta records in a row leave them alone.
										 if ((mxRecordPrecedente.CutType == CuttingType.Pretaglio ||
											 mxRecordPrecedente.CutType == CuttingType.LongitudinaleP ||
											 mxRecordPrecedente.CutType == CuttingType.TrasversaleP ||
											 mxRecordPrecedente.CutType == CuttingType.ZetaP || 
											 mxRecordPrecedente.CutType == CuttingType.WP )&&
											 (mxRecord.CutType != CuttingType.Pretaglio &&
											 mxRecord.CutType != CuttingType.LongitudinaleP &&
											 mxRecord.CutType != CuttingType.TrasversaleP &&
											 mxRecord.CutType != CuttingType.ZetaP &&
											 mxRecord.CutType != CuttingType.WP))
										 {

										 }
										 else if (mxRecord.CutType != mxRecordPrecedente.CutType)
										 {
											 foreach (Piece piece in mxRecordPrecedente.PieceOk)
											 {
												 piece._cuttable = false; //valore già assunto
											 }
											 foreach (Piece piece in mxRecord.Residue) 
											 {
												 piece._cuttable = false;//valore già assunto
											 }
										 }

									 }
								   
								 }
								 mxRecordPrecedente = mxRecord;
							 }

							 // Second pass: the same walk under the same conditions sets the same
							 // pieces' _cuttable to true. This loop also clears highlights on
							 // grooves, windows and trims and draws each record's cuts.
							 mxRecordPrecedente = null;
							 foreach (MxRecord mxRecord in _mxExec)
							 {
								 if (mxRecord.IdRow >= _rowSelectedId) break;
								 if (mxRecord.IdRow != 1)
								 {
									 if (!TaglioSuperiore(mxRecord.CutType, mxRecordPrecedente.CutType))
									 {

									   if ((mxRecordPrecedente.CutType == CuttingType.Pretaglio ||
											   mxRecordPrecedente.CutType == CuttingType.LongitudinaleP ||
											   mxRecordPrecedente.CutType == CuttingType.TrasversaleP ||
											   mxRecordPrecedente.CutType == CuttingType.ZetaP ||
											   mxRecordPrecedente.CutType == CuttingType.WP) &&
											   (mxRecord.CutType != CuttingType.Pretaglio &&
											   mxRecord.CutType != CuttingType.LongitudinaleP &&
											   mxRecord.CutType != CuttingType.TrasversaleP &&
											   mxRecord.CutType != CuttingType.ZetaP &&
											   mxRecord.CutType != CuttingType.WP))
									   {

									   }
									   else if (mxRecord.CutType != mxRecordPrecedente.CutType)
									   {
										   foreach (Piece piece in mxRecordPrecedente.PieceOk)
										   {
											   piece._cuttable = true; //valore definitivo!
										   }
										   foreach (Piece piece in mxRecord.Residue) 
										   {
											   piece._cuttable = true; //valore definitivo!
										   }
									   }

									 }
									
								 }
								 mxRecordPrecedente = mxRecord;

								 //Prima il telaio di base, pezzi residui e varii
								 foreach (Piece piece in mxRecord.PieceSolchi) piece.HighLight = false;
								 foreach (Piece piece in mxRecord.PieceFinestre) piece.HighLight = false;
								 for (Int32 i = 0; i < mxRecord.PieceRifili.Count; i++) mxRecord.PieceRifili[i].HighLight = false;
								 // Cuts of the records before the selected row are drawn here,
								 // before any other record pieces.
								 foreach (Piece piece in mxRecord.PieceTagli) piece.Draw(_scale); //tagli
							 }
							 // Plain drawing is used when simulation is off or when either editor
							 // flag for no simulation is set. Only records before the selected row
							 // are drawn, in the order finished pieces, residues, grooves,
							 // windows, trims, cuts.
							 if (!_Simulazione || _edt.AG_bPannelloNoSimulazione || _edt.AG_bPannelloNoSimulazioneStep)
							 {
								 foreach (MxRecord mxRecord in _mxExec)
								 {
									 if (mxRecord.IdRow >= _rowSelectedId) break;
									 foreach (Piece piece in mxRecord.PieceOk) piece.Draw(_scale);
									 foreach (Piece piece in mxRecord.Residue) piece.Draw(_scale);
									 foreach (Piece piece in mxRecord.PieceSolchi) piece.Draw(_scale);
									 foreach (Piece piece in mxRecord.PieceFinestre) piece.Draw(_scale);
									 foreach (Piece piece in mxRecord.PieceRifili) piece.Draw(_scale);
									 foreach (Piece piece in mxRecord.PieceTagli) piece.Draw(_scale); //tagli 

								 }
								 
							 }
							 else
							 {
								 // pieceValue is created once per repaint. It is replaced by the
								 // exactly matching finished piece in modes 1 and 3, and that
								 // match stays in force for all later records and IDs.
								 // pieceValueSec is a second bounding box used in the containment
								 // tests.
								 Piece pieceValue = new Piece();
								 Piece pieceValueSec = new Piece();
								 // One-shot reset: when bRefresh is set, highlights on all
								 // finished pieces and residues are cleared once, and the flag is
								 // turned off.
								 if (bRefresh==true)
								 {
									bRefresh = false;
									foreach (MxRecord mxRecord in _mxExec)
									{
										foreach (Piece piece in mxRecord.PieceOk) piece.HighLight = false;
										foreach (Piece piece in mxRecord.Residue) piece.HighLight = false;

									}									
								 }
								
								 
								 
								 foreach (MxRecord mxRecord in _mxExec)
								 {

									// Highlights only ever get set to true unless a branch sets
									// them false. So when several IDs are given, the highlights
									// from each pass add up across records and IDs.
									int nContPezziTotali=1;
									string sPezziTotali = sInfoPrelievoIDPezzo;
									string[] sPezziTotaliSplit=null;

									// "0102;0103" gives two passes, with sPezziTotali "0102" and
									// then "0103". An empty string gives one pass with
									// sPezziTotali empty.
									if (sInfoPrelievoIDPezzo!="")
									{
										sPezziTotaliSplit = sInfoPrelievoIDPezzo.Split(';');

										nContPezziTotali = sPezziTotaliSplit.Length;
									}

									for (int j = 0; j < nContPezziTotali; j++)
									{
										if (sInfoPrelievoIDPezzo!="")
										{
											sPezziTotali = sPezziTotaliSplit[j];
										}
										foreach (Piece piecesol in mxRecord.PieceOk) 
										{
											// Mode 0 highlights every finished piece. It shows the
											// whole panel's size, from _piece, and the label data
											// of the label whose ID equals _piece._sID.
											if (bTipoPrelievoScarico == 0 )
											{
												sAppoggio = "";
												if (_piece._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
												{
													for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
													{
														Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
														if (ste.AG_sId == _piece._sID)
														{
															_edt.CercaPezzo(ste.AG_sCodice,ref sRisorsa,ref sCommessa);
															sAppoggio = " - " + sRisorsa + sCommessa;
														}
													}
												}

												// Label format is "<piece word>: X x Y x thickness"
												// followed by " - " and the CercaPezzo resource and
												// order text when a label matched. Values are
												// rounded to the form's decimals.
												_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(_piece.XMax - _piece.XMin,_edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																				Math.Round(_piece.YMax - _piece.YMin,_edt.BeamMainForm1.AG_nDecimaliDouble) +" x " + 
																				Math.Round(AG_dSpessore,_edt.BeamMainForm1.AG_nDecimaliDouble).ToString()	 + sAppoggio;

												piecesol.HighLight = true;

											}
											else if (bTipoPrelievoScarico==2 || bTipoPrelievoScarico == 4)
											{
												// Modes 2 and 4 leave finished pieces unchanged;
												// they work on residues and trims below.
												continue;
											}
											else if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
											{
												// Prefix match: with sPezziTotali "0102", pieces
												// "0102" and "010203" are highlighted but "0201" is
												// not. An empty sPezziTotali matches every piece,
												// because IndexOf of an empty string returns 0.
												if (piecesol._sID.IndexOf(sPezziTotali) == 0)
												{
													piecesol.HighLight = true;

													// Only the exact ID updates the status label and
													// becomes pieceValue, the box that residues, trims,
													// grooves and windows are tested against below.
													if (piecesol._sID == sPezziTotali)
													{
														sAppoggio = "";
														if (piecesol._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
														{
															for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
															{
																Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																if (ste.AG_sId == piecesol._sID)
																{
																	_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																	sAppoggio = " - " + sRisorsa + sCommessa;
																}
															}
														}
														

														_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(piecesol.XMax - piecesol.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																						Math.Round(piecesol.YMax - piecesol.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																						Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

														pieceValue = piecesol;
														pieceValueSec.SetData5(0,0,0,0);
													}
												}												
											}
											else if (bTipoPrelievoScarico == 7)
											{
												
												// Applies only to 8-character IDs whose first four
												// characters equal those of sPezziTotali, which
												// therefore needs at least four characters. Example:
												// ID "01020305" with AG_nTrasversale 3 reads "03",
												// and 3 >= 3 gives a highlight.
												if (Program.AG_bBeamBoardStandUp && piecesol._sID.Length >= 6 && piecesol._sID.Substring(0,4)==sPezziTotali.Substring(0,4) && piecesol._sID.Length == 8)
												{
													if (AG_nTrasversale>1)
													{
														// Characters 4 and 5 must be digits, or the parse
														// throws and the repaint ends in the catch.
														if (Convert.ToInt32(piecesol._sID.Substring(4,2))>=AG_nTrasversale)
														{
															piecesol.HighLight = true;														
														}
													}
													else
													{
														piecesol.HighLight = true;
													}
												}
											}
											else
											{
												// Every other mode, including 5 and 6, clears the
												// highlight on finished pieces.
												piecesol.HighLight = false;
											}
										}
										// Residues use modes 2 and 4 with opposite AG_nRifiloCoda
										// values from trims: mode 4 reads residues at 0 and trims
										// at 1, mode 2 the reverse. For a given setting each mode
										// therefore picks from residues or from trims, not both.
										foreach (Piece pieceRes in mxRecord.Residue)
										{
											if (bTipoPrelievoScarico == 0)
											{
												pieceRes.HighLight = true;
											}
											else if (bTipoPrelievoScarico == 4)
											{
												if (_edt.AG_nRifiloCoda == 0)//disco angolato
												{
													//solo caso eliminazione rifilo coda		
													switch (pieceRes._cuttingType)
													{

														case CuttingType.Pretaglio:
														case CuttingType.TrasversaleP:
														case CuttingType.TrasversaleSB:
														case CuttingType.Trasversale:
														case CuttingType.W:
														case CuttingType.WP:
														{
															Convert.ToDouble(AG_sSpessoreLama);
															break;
														}
														case CuttingType.LongitudinaleP:
														case CuttingType.Longitudinale:
														case CuttingType.Zeta:
														case CuttingType.ZetaP:
														{
															Convert.ToDouble(AG_sSpessoreLama);
															break;
														}					
													}



													// Mode 4 picks residues whose ID has the same length
													// as the target. Longer IDs must share the same
													// parent, meaning everything but the last two
													// characters. Example: target "0102" matches residue
													// "0105" through the common "01".
													if (pieceRes._sID.Length == sPezziTotali.Length)
													{
														//stampa solo ultimi tagli
														if (pieceRes._sID.Length > 2)
														{
															if (pieceRes._sID.Substring(0, pieceRes._sID.Length - 2) == sPezziTotali.Substring(0, sPezziTotali.Length - 2))
															{
																
																sAppoggio = "";

																// When nPezzoEliminato is 1, the label width is
																// dQuotaPezzoEliminato instead of the residue's X
																// extent. The label is left unchanged when the
																// rounded Y extent is zero, within 0.001, or
																// negative.
																if (nPezzoEliminato == 1)
																{
																	if( Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) < 0 || Funzioni.Uguale(Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble), 0.0,0.001))
																	{

																	}
																	else
																	{
																		_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(dQuotaPezzoEliminato, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																			Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																			Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

																	}
																}
																else
																{
																	_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRes.XMax - pieceRes.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																		Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																		Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

																}

																pieceRes.HighLight = true;
															}

														}
														else //prelievo/scarico tutti e due livelli
														{
															// Two-character residues of the same length as the
															// target are highlighted without comparing IDs, and
															// this branch also adds the resource and order text
															// from the labels.
															sAppoggio = "";
																if (pieceRes._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
																{
																	for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
																	{
																		Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																		if (ste.AG_sId == pieceRes._sID)
																		{
																			_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																			sAppoggio = " - " + sRisorsa + sCommessa;
																		}
																	}
																}

																if (nPezzoEliminato == 1)
																{
																	if( Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) < 0 || Funzioni.Uguale(Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble), 0.0,0.001))
																	{

																	}
																	else
																	{
																		_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(dQuotaPezzoEliminato, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																			Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																			Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

																	}
																}
																else
																{
																	_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRes.XMax - pieceRes.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																		Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																		Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;
																}										

															pieceRes.HighLight = true;
														}
													}

												}
											}
											else if (bTipoPrelievoScarico == 2)
											{
												// Mode 2 picks direct children of the target, whose
												// IDs are two characters longer with the target as
												// prefix. Example: target "01" matches "0103". Here
												// the label carries only sizes.
												if (_edt.AG_nRifiloCoda == 1)//disco angolato
												{
													switch (pieceRes._cuttingType)
													{

														case CuttingType.Pretaglio:
														case CuttingType.TrasversaleP:
														case CuttingType.TrasversaleSB:
														case CuttingType.Trasversale:
														case CuttingType.W:
														case CuttingType.WP:
														{
															Convert.ToDouble(AG_sSpessoreLama);
															break;
														}
														case CuttingType.LongitudinaleP:
														case CuttingType.Longitudinale:
														case CuttingType.Zeta:
														case CuttingType.ZetaP:
														{
															Convert.ToDouble(AG_sSpessoreLama);
															break;
														}					
													}

													if (pieceRes._sID.Length - 2 == sPezziTotali.Length) //pezzi di livello successivo
													{
														//stampa solo ultimi tagli (eccetto taglio sotto)
														if (pieceRes._sID.Length > 2)
														{																														
															if (pieceRes._sID.Substring(0, pieceRes._sID.Length - 2) == sPezziTotali)
															{																
																sAppoggio = "";
																_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRes.XMax - pieceRes.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																	Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																	Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;																
																pieceRes.HighLight = true;

															}

														}

													}
													else if (pieceRes._sID.Length == 2 &&
														pieceRes._sID.Length == sPezziTotali.Length && pieceRes._sID != sPezziTotali)
													{
														// With a two-character target, the other top-level
														// residues are also highlighted. Example: target
														// "01" also picks "02", but not "01" itself.
														sAppoggio = "";
														if (pieceRes._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
														{
															for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
															{
																Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																if (ste.AG_sId == pieceRes._sID)
																{
																	_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																	sAppoggio = " - " + sRisorsa + sCommessa;
																}
															}
														}
														_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRes.XMax - pieceRes.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
															Math.Round(pieceRes.YMax - pieceRes.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
															Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;		
														pieceRes.HighLight = true;                             
													}
												}
											
											}
											else if (bTipoPrelievoScarico != 5  && bTipoPrelievoScarico!=6 && bTipoPrelievoScarico!=7) //pannello intero e solchi pezzo e finestre pezzo
											{
												// With an exact match found in modes 1 and 3,
												// residues are tested by geometry instead of ID.
												// This branch also handles any mode other than 0, 2,
												// 4, 5, 6 and 7.
												if (pieceValue._nRep > 0)
												{


													// True when the residue lies inside pieceValue, or
													// inside pieceValueSec, on all four sides. Edges
													// within 0.001 count as equal.
													if (((Funzioni.Uguale(pieceRes.XMin, pieceValue.XMin, 0.001) || pieceRes.XMin > pieceValue.XMin) && (Funzioni.Uguale(pieceRes.XMax, pieceValue.XMax, 0.001)  || pieceRes.XMax < pieceValue.XMax) && (Funzioni.Uguale(pieceRes.YMin, pieceValue.YMin, 0.001)  || pieceRes.YMin > pieceValue.YMin) && (Funzioni.Uguale(pieceRes.YMax, pieceValue.YMax, 0.001)  || pieceRes.YMax < pieceValue.YMax)) || ((Funzioni.Uguale(pieceRes.XMin, pieceValueSec.XMin, 0.001) || pieceRes.XMin > pieceValueSec.XMin) && (Funzioni.Uguale(pieceRes.XMax, pieceValueSec.XMax, 0.001)  || pieceRes.XMax < pieceValueSec.XMax) && (Funzioni.Uguale(pieceRes.YMin, pieceValueSec.YMin, 0.001)  || pieceRes.YMin > pieceValueSec.YMin) && (Funzioni.Uguale(pieceRes.YMax, pieceValueSec.YMax, 0.001)  || pieceRes.YMax < pieceValueSec.YMax)))
													{

														//il residuo appartiene al pezzo prelevato
														if (sPezziTotali.Length <= 8)
														{
															// Contained residues are highlighted only when the
															// target ID has at most 8 characters.
															pieceRes.HighLight = true;
														}


													}
													else
													{
														if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
														{
															// Otherwise every record's residues are scanned from
															// the end, and each residue whose ID extends the
															// target by at least two characters is highlighted.
															// Example: target "0102" matches "010205" but not
															// "0102".
															for (int k=_mxExec.Count-1;k>=0; k--)//cerco a ritroso nel pezzo da prelevare
															{
																MxRecord mxRecordRes=(MxRecord)_mxExec[k];
																for (int i=mxRecordRes.Residue.Count-1;i>=0; i--)
																{
																	Piece pieceResPrec=(Piece)mxRecordRes.Residue[i];
																	if (pieceResPrec._sID.Length>=sPezziTotali.Length+2)
																	{
																		if (pieceResPrec._sID.Substring(0,sPezziTotali.Length)==sPezziTotali)
																		{
																			pieceResPrec.HighLight = true;
																		}
																	
																	}
																}
															}                                                   
														}
														else
														{
															continue; //non appartiene agli altri tronconi del pezzo
														}
													}
												}
												else
												{
													// Without a match, only a two-character target
													// selects residues: its direct children. The status
													// label is updated only when AG_nRifiloCoda is 0.
													if (sPezziTotali.Length == 2)
													{
														if (pieceRes._sID.Length > 2 && pieceRes._sID.Substring(0, pieceRes._sID.Length - 2) == sPezziTotali)
														{
															sAppoggio = "";
															if (_edt.AG_nRifiloCoda == 0) //disco angolato, calcolo senza rifilo coda
															{
																// The Y value here is YMax itself, not YMax minus
																// YMin, so it equals the height only for residues
																// that start at Y zero.
																_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRes.XMax - pieceRes.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " + Math.Round(pieceRes.YMax, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																				Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;
															}

															pieceRes.HighLight = true;

														}

													}
												}
												
											}

										}
										//pannello intero/finestra o solco passanti	
										{
											// Trims follow the same ID and geometry rules as
											// residues, with the AG_nRifiloCoda values for modes 2
											// and 4 swapped. Modes outside 0 to 4 skip trims.
											foreach (Piece pieceRif in mxRecord.PieceRifili)
											{
												if (bTipoPrelievoScarico == 0)
												{

													pieceRif.HighLight = true;
												}
												else if (bTipoPrelievoScarico == 2)
												{
													// Mode 2 accepts trims that are direct children of
													// the target, or any two-character trim. The
													// two-character case does not compare IDs.
													if (_edt.AG_nRifiloCoda == 0 && (pieceRif._sID.Length - 2 == sPezziTotali.Length || pieceRif._sID.Length == 2)) //disco angolato conteggio tagli senza rifilo (dimensioni da etichetta scarico si riferiscono a misure senza rifilo)
													{
														if (pieceRif._sID.Length > 2)
														{
															if (pieceRif._sID.Substring(0, pieceRif._sID.Length - 2) == sPezziTotali)
															{
																sAppoggio = "";

																_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

																pieceRif.HighLight = true;

															}

														}
														else //prelievo/scarico tutti e due livelli
														{
															sAppoggio = "";
															if (pieceRif._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
															{
																for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
																{
																	Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																	if (ste.AG_sId == pieceRif._sID)
																	{
																		_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																		sAppoggio = " - " + sRisorsa + sCommessa;
																	}
																}
															}
															_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
															Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
															Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

															pieceRif.HighLight = true;

														}
													}
												}
												else if (bTipoPrelievoScarico == 4)
												{
													// Subtracting 2 on both sides makes this a
													// same-length test. Like residues in mode 4, trims
													// of the target's length must share its parent
													// prefix.
													if (_edt.AG_nRifiloCoda == 1 && (pieceRif._sID.Length - 2 == sPezziTotali.Length - 2 ||
														pieceRif._sID.Length == 2))//disco angolato conteggio tagli senza rifilo
													{
														if (pieceRif._sID.Length > 2)
														{
															if (pieceRif._sID.Substring(0, pieceRif._sID.Length - 2) == sPezziTotali.Substring(0, sPezziTotali.Length - 2))
															{

																sAppoggio = "";

																_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

																pieceRif.HighLight = true;

															}

														}
														else //prelievo/scarico tutti e due livelli
														{
															sAppoggio = "";
															if (pieceRif._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
															{
																for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
																{
																	Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																	if (ste.AG_sId == pieceRif._sID)
																	{
																		_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																		sAppoggio = " - " + sRisorsa + sCommessa;
																	}
																}
															}
															_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
															Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
															Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;
															pieceRif.HighLight = true;
														}
													}
												}
												else if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
												{
													// In modes 1 and 3, contained trims are highlighted
													// with no limit on ID length. Otherwise the trims of
													// every record are scanned from the end for
													// descendants of the target.
													if (pieceValue._nRep > 0)
													{
														if (((Funzioni.Uguale(pieceRif.XMin, pieceValue.XMin, 0.001) || pieceRif.XMin > pieceValue.XMin) && (Funzioni.Uguale(pieceRif.XMax, pieceValue.XMax, 0.001)  || pieceRif.XMax < pieceValue.XMax) &&
															(Funzioni.Uguale(pieceRif.YMin, pieceValue.YMin, 0.001)  || pieceRif.YMin > pieceValue.YMin) && (Funzioni.Uguale(pieceRif.YMax, pieceValue.YMax, 0.001)  || pieceRif.YMax < pieceValue.YMax)) || ((Funzioni.Uguale(pieceRif.XMin, pieceValueSec.XMin, 0.001) || pieceRif.XMin > pieceValueSec.XMin) && (Funzioni.Uguale(pieceRif.XMax, pieceValueSec.XMax, 0.001)  || pieceRif.XMax < pieceValueSec.XMax) &&
															(Funzioni.Uguale(pieceRif.YMin, pieceValueSec.YMin, 0.001)  || pieceRif.YMin > pieceValueSec.YMin) && (Funzioni.Uguale(pieceRif.YMax, pieceValueSec.YMax, 0.001)  || pieceRif.YMax < pieceValueSec.YMax)))
														{
															//il rifilo appartiene al pezzo prelevato
															pieceRif.HighLight = true;


														}
														else
														{
															if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
															{
																for (int k=_mxExec.Count-1;k>=0; k--)//cerco a ritroso nel pezzo da prelevare
																{
																	MxRecord mxRecordRif=(MxRecord)_mxExec[k];
																	for (int i=mxRecordRif.PieceRifili.Count-1;i>=0; i--)
																	{
																		Piece pieceRifPrec=(Piece)mxRecordRif.PieceRifili[i];
																		if (pieceRifPrec._sID.Length>=sPezziTotali.Length+2)
																		{
																			if (pieceRifPrec._sID.Substring(0,sPezziTotali.Length)==sPezziTotali)
																			{
																				pieceRifPrec.HighLight = true;
																			}
																	
																		}
																	}
																}
															}
															else
															{
																continue;//non appartiene agli altri tronconi del pezzo
															}
														}
													}
													else
													{
														// Without a match, a two-character target highlights
														// its child trims. Any other target length clears
														// the trim's highlight.
														if (sPezziTotali.Length == 2)
														{
															if (pieceRif._sID.Length > 2 && pieceRif._sID.Substring(0, pieceRif._sID.Length - 2) == sPezziTotali)
															{
																sAppoggio = "";
																if (pieceRif._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
																{
																	for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
																	{
																		Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																		if (ste.AG_sId == pieceRif._sID)
																		{
																			_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																			sAppoggio =" - " + sRisorsa + sCommessa;
																		}
																	}
																}

																	if (_edt.AG_nRifiloCoda == 1) //disco angolato conteggio tagli senza rifilo
																	{
																		_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
																		Math.Round(pieceRif.YMax, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
																		Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;
																	}

																	pieceRif.HighLight = true;
															}

														}
														else
														{
															pieceRif.HighLight = false;//pannello originale non mi serve
														}
													}
												}
												else
												{
													continue;
												}
											}
										}
						
										// Grooves react only to modes 0, 5, 1 and 3; in any other
										// mode their highlight stays as set earlier in this
										// repaint.
										foreach (Piece pieceRif in mxRecord.PieceSolchi)
										{
											if (bTipoPrelievoScarico == 0)
											{
												pieceRif.HighLight = true;
											}
										    else if (bTipoPrelievoScarico == 5)
											{
												// Mode 5 needs an exact ID match and shows that
												// groove's size and label data.
												if (pieceRif._sID == sPezziTotali)
												{                                                                                
													sAppoggio = "";
													if (pieceRif._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
													{
														for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
														{
															Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
															if (ste.AG_sId == pieceRif._sID)
															{
																_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																sAppoggio =" - " + sRisorsa + sCommessa;
															}
														}
													}
													_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
													Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
													Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

													pieceRif.HighLight = true;
												}

											}
											else if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
											{
												if (pieceValue._nRep > 0)
												{
													// The groove is tested against pieceValue alone,
													// with pieceValueSec ignored. Grooves outside the
													// box keep their current highlight.
													if ((Funzioni.Uguale(pieceRif.XMin, pieceValue.XMin, 0.001) || pieceRif.XMin > pieceValue.XMin) && (Funzioni.Uguale(pieceRif.XMax, pieceValue.XMax, 0.001)  || pieceRif.XMax < pieceValue.XMax) &&
														(Funzioni.Uguale(pieceRif.YMin, pieceValue.YMin, 0.001)  || pieceRif.YMin > pieceValue.YMin) && (Funzioni.Uguale(pieceRif.YMax, pieceValue.YMax, 0.001)  || pieceRif.YMax < pieceValue.YMax))
													{
														//il solco appartiene al pezzo prelevato
														pieceRif.HighLight = true;


													}
												}
												else
												{
													// Without a match, the groove with exactly the
													// target ID is highlighted and every other groove is
													// cleared.
													if (pieceRif._sID == sPezziTotali)
													{                                                                                
														sAppoggio = "";
														if (pieceRif._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
														{
															for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
															{
																Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																if (ste.AG_sId == pieceRif._sID)
																{
																	_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																	sAppoggio = " - " + sRisorsa + sCommessa;
																}
															}
														}
														_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(pieceRif.XMax - pieceRif.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
														Math.Round(pieceRif.YMax - pieceRif.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
														Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

														pieceRif.HighLight = true;
													}
													else
													{
														pieceRif.HighLight = false;//pannello originale non mi serve

													}
												}
											}
										}

										// Windows mirror grooves, with mode 6 in place of mode 5.
										foreach (Piece piecesol in mxRecord.PieceFinestre)
										{
											if (bTipoPrelievoScarico == 0)
											{
												piecesol.HighLight = true;
											}
											else if (bTipoPrelievoScarico == 6)
											{
												if (piecesol._sID == sPezziTotali)
												{                                                                                
													sAppoggio = "";
													if (piecesol._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
													{
														for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
														{
															Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
															if (ste.AG_sId == piecesol._sID)
															{
																_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																sAppoggio = " - " + sRisorsa + sCommessa;
															}
														}
													}
													_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(piecesol.XMax - piecesol.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
													Math.Round(piecesol.YMax - piecesol.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
													Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;
													piecesol.HighLight = true;												
												}

											}
											else if (bTipoPrelievoScarico == 1 || bTipoPrelievoScarico == 3)
											{
												if (pieceValue._nRep > 0)
												{
													if (((Funzioni.Uguale(piecesol.XMin, pieceValue.XMin, 0.001) || piecesol.XMin > pieceValue.XMin) && (Funzioni.Uguale(piecesol.XMax, pieceValue.XMax, 0.001)  || piecesol.XMax < pieceValue.XMax) &&
														(Funzioni.Uguale(piecesol.YMin, pieceValue.YMin, 0.001)  || piecesol.YMin > pieceValue.YMin) && (Funzioni.Uguale(piecesol.YMax, pieceValue.YMax, 0.001)  || piecesol.YMax < pieceValue.YMax)))
													{
														//la finestra appartiene al pezzo prelevato
														piecesol.HighLight = true;


													}
												}
												else
												{
													if (piecesol._sID == sPezziTotali)
													{                                                                                
														sAppoggio = "";
														if (piecesol._sID != "" && mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
														{
															for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
															{
																Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
																if (ste.AG_sId == piecesol._sID)
																{
																	_edt.CercaPezzo(ste.AG_sCodice, ref sRisorsa, ref sCommessa);
																	sAppoggio = " - " + sRisorsa + sCommessa;
																}
															}
														}
														_edt.lblSimulDim.Text = sDimensioni + ": " + Math.Round(piecesol.XMax - piecesol.XMin, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + " x " +
														Math.Round(piecesol.YMax - piecesol.YMin, _edt.BeamMainForm1.AG_nDecimaliDouble) + " x " +
														Math.Round(AG_dSpessore, _edt.BeamMainForm1.AG_nDecimaliDouble).ToString() + sAppoggio;

														piecesol.HighLight = true;
													}
													else
													{
														piecesol.HighLight = false;
													}
												}											
											}										
										}

									}
									
								 }
						
						         
									 
									// In simulation, every record is drawn whatever the selected
									// row, after all highlights for this repaint are settled.
									foreach (MxRecord mxRecord in _mxExec)
									{
									
										foreach (Piece piece in mxRecord.PieceOk) piece.Draw(_scale);
										foreach (Piece piece in mxRecord.Residue) piece.Draw(_scale);
										foreach (Piece piece in mxRecord.PieceSolchi) piece.Draw(_scale);
										foreach (Piece piece in mxRecord.PieceFinestre) piece.Draw(_scale);
										foreach (Piece piece in mxRecord.PieceRifili) piece.Draw(_scale);
										foreach (Piece piece in mxRecord.PieceTagli) piece.Draw(_scale); //tagli
									}
							 }



									//punti disegno in alto x, y, m, n																	
									Double dPosY = 5.0 * _scale;

									//gestione etichette pezzi
									foreach (MxRecord mxRecord in _mxExec)
									{
										
										// Dimension labels cover all records, not only those
										// before the selected row, and finished pieces also get
										// their code labels.
										foreach (Piece pieceLab in mxRecord.PieceOk)
										{
											// Rectangles use truncated integer coordinates. Since
											// IntersectsWith needs a true overlap, pieces that
											// only touch along an edge do not hide each other's
											// labels.
											System.Drawing.Rectangle rLab = new System.Drawing.Rectangle((Int32)(pieceLab.XMin), (Int32)(pieceLab.YMin), (Int32)(pieceLab.XMax - pieceLab.XMin), (Int32)(pieceLab.YMax - pieceLab.YMin));
											bool bPulsargb = false;
											//controllo l'intero vettore della lista matrXExec in modo da etichette solo il pezzo che deve rimanere in vita
											foreach (MxRecord mxRecordLab in _mxExec)
											{
												foreach (Piece pieceSolArray in mxRecordLab.PieceOk)
												{
													System.Drawing.Rectangle rLabAr = new System.Drawing.Rectangle((Int32)(pieceSolArray.XMin), (Int32)(pieceSolArray.YMin),
														(Int32)(pieceSolArray.XMax - pieceSolArray.XMin), (Int32)(pieceSolArray.YMax - pieceSolArray.YMin));
													if (rLab.IntersectsWith(rLabAr))
													{
														// A finished piece loses its dimensions when any
														// overlapping finished piece has a longer ID.
														// Example: "01" at 0,0,1000,500 and "0101" at
														// 0,0,400,500 overlap, so only "0101" is
														// dimensioned. Comparing a piece with itself never
														// excludes it, because the test is strictly longer.
														if ((pieceSolArray._sID.Length > pieceLab._sID.Length) && Rectangle.Intersect(rLab, rLabAr).IsEmpty == false)
														{
															bPulsargb = true;
														}
														if (bPulsargb) break;
													}		 
												}
												if (bPulsargb) break;
											}


											bool bStampato = false;
											bool bStampatoY = false;
											//disegno quote solo nel caso in cui non ci siano pezzi fratelli più piccoli stampati ovvero rimane il più grande
											if (!bPulsargb && _edt.BeamMainForm1.AG_bAnteprimaDimensioni)
											{
												//Disegno dimensioni
												bStampato = PrintDimX((Math.Round(pieceLab.XMax - pieceLab.XMin, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), (pieceLab.XMin) * _scale, (pieceLab.YMax) * _scale, (pieceLab.XMax) * _scale, (pieceLab.YMin) * _scale, dPosY);
												// PrintDimX's result is passed to PrintDimY, and
												// PrintDimY's result later goes to Print. Each text
												// call therefore receives the outcome of the one
												// before.
												bStampatoY = PrintDimY((Math.Round(pieceLab.YMax - pieceLab.YMin, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), (pieceLab.XMin) * _scale, (pieceLab.YMax) * _scale, (pieceLab.XMax) * _scale, (pieceLab.YMin) * _scale, dPosY, bStampato, (Math.Round(pieceLab.XMax - pieceLab.XMin, nDecimaliDouble)).ToString());      
											}

											// The code text is printed for each label whose ID
											// matches and only when code preview is enabled. It
											// does not depend on whether dimensions were printed.
											if (mxRecord.nEtichetta >= 1 && mxRecord.AG_aLabel != null)
											{
												for (int i = 0; i < mxRecord.AG_aLabel.Count; i++)
												{
													Editor.stEtichetta ste = (Editor.stEtichetta)mxRecord.AG_aLabel[i];
													if (ste.AG_sId == pieceLab._sID && _edt.BeamMainForm1.AG_bAnteprimaCodice)
													{
														Print(ste.AG_sCodice, (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), (pieceLab.XMin) * _scale, (pieceLab.YMax) * _scale, (pieceLab.XMax) * _scale, (pieceLab.YMin) * _scale, dPosY, bStampatoY);
													}
												}
											}
										}
									
										

										//residui come virtuali
										foreach (Piece pieceRes in mxRecord.Residue)
										{
											// Residues get dimensions only, never code text. Here
											// an overlapping finished piece with an equal ID
											// length also hides them, because the test is >=
											// rather than >.
											System.Drawing.Rectangle rLab = new System.Drawing.Rectangle((Int32)(pieceRes.XMin), (Int32)(pieceRes.YMin), (Int32)(pieceRes.XMax - pieceRes.XMin), (Int32)(pieceRes.YMax - pieceRes.YMin));
											bool bPulsargb = false;
											//controllo l'intero vettore della lista matrXExec in modo da etichette solo il pezzo che deve rimanere in vita
											foreach (MxRecord mxRecordLab in _mxExec)
											{
												foreach (Piece pieceSolArray in mxRecordLab.PieceOk)
												{
													System.Drawing.Rectangle rLabAr = new System.Drawing.Rectangle((Int32)(pieceSolArray.XMin), (Int32)(pieceSolArray.YMin),
														(Int32)(pieceSolArray.XMax - pieceSolArray.XMin), (Int32)(pieceSolArray.YMax - pieceSolArray.YMin));
													if (rLab.IntersectsWith(rLabAr))
													{
														if ((pieceSolArray._sID.Length >= pieceRes._sID.Length) && Rectangle.Intersect(rLab, rLabAr).IsEmpty == false)
														{
															bPulsargb = true;
														}
														if (bPulsargb) break;
													}													
												}
												if (bPulsargb) break;
											}

											if (!bPulsargb && _edt.BeamMainForm1.AG_bAnteprimaDimensioni)
											{
												bool bStampato = PrintDimX((Math.Round(pieceRes.XMax - pieceRes.XMin, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), (pieceRes.XMin) * _scale, (pieceRes.YMax) * _scale, (pieceRes.XMax) * _scale, (pieceRes.YMin) * _scale, dPosY);
												PrintDimY((Math.Round(pieceRes.YMax - pieceRes.YMin, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), (pieceRes.XMin) * _scale, (pieceRes.YMax) * _scale, (pieceRes.XMax) * _scale, (pieceRes.YMin) * _scale, dPosY, bStampato, (Math.Round(pieceRes.XMax - pieceRes.XMin, nDecimaliDouble)).ToString());             
											}
											

										}

									}

									// With no records, only the frame's length and its height
									// minus 50 are printed.
									if (_mxExec.Count <= 0 && _edt.BeamMainForm1.AG_bAnteprimaDimensioni)
									{
										Double dYFrame = _heightTotalFrame - 50;
										bool bStampato = PrintDimX((Math.Round(_lengthTotalFrame, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), 0 * _scale, (dYFrame) * _scale, (_lengthTotalFrame) * _scale, 0 * _scale, dPosY);
										bool bStampatoY = PrintDimY((Math.Round(dYFrame, nDecimaliDouble)).ToString(), (Single)Convert.ToDouble(_edt.BeamMainForm1.AG_sFontSizeEtichetta), 0 * _scale, (dYFrame) * _scale, (_lengthTotalFrame) * _scale, 0 * _scale, dPosY, bStampato, (Math.Round(_lengthTotalFrame, nDecimaliDouble)).ToString());
										
									}
							
							}
							else
							{
								//disegno solo rifili con colore dedicato e solchi/finestre passante dentro al prelievo fatto!
								foreach (MxRecord mxRecord in _mxExec)
								{
									foreach (Piece piece in mxRecord.PieceSolchi) piece.Draw(_scale);
									foreach (Piece piece in mxRecord.PieceFinestre) piece.Draw(_scale); 
									foreach (Piece piece in mxRecord.PieceRifili) piece.Draw(_scale);
									foreach (Piece piece in mxRecord.PieceTagli) piece.Draw(_scale); //tagli 
								}
							}

							//disegno tagli per ultimo!
							foreach (MxRecord mxRecord in _mxExec)
							{
								foreach (Piece piece in mxRecord.PieceTagli)
								{
									// This runs after both branches. Cuts in the dump colour are
									// drawn once more, so they come after every other piece in
									// draw order.
									if (piece.Color == _pieceDumpColor)
									{
										piece.Draw(_scale); //ultimi tagli
									}
								}
							}



							
						}

					 }
					 finally
					 {
						// Inside finally, so the matrix pushed before the frame is popped even
						// when drawing throws, keeping the stack balanced for the next repaint.
						Gl.glPopMatrix();
					 }
				   
				 }
		  }
		  catch (Exception exc)
		  {
				// The error goes to the debug log with its stack trace, and the preview simply
				// stays as far as it got.
				Funzioni.ScriveDebug("MainPreview", 1, 0, "ReDraw-"+ exc.Message.ToString()+exc.StackTrace.ToString(), "", "",0,_edt.BeamMainForm1.AG_sLingua,false);	
		  }
		}
	    
    }
}
