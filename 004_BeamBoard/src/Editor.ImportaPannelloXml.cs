/*
 * Reads selected attributes from a saved panel XML file and numbers the pieces produced by the
 * current cut execution. ImportaPannelloXml walks the root's child elements and pulls attribute
 * values out of the raw OuterXml text. It returns thickness, repetitions and optimization values
 * through ref parameters and sets bImportato once a PANEL element is met. AssegnaID walks
 * prev._mxExec in order and gives each piece a hierarchical ID of two-digit counters, one per cut
 * level, labelling trims, residues, grooves and windows with the ID of the first piece of the
 * matching parent copy. Counters carry over from record to record, and both methods log exceptions
 * through ScriveDebug.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using RalneVo.CncInizialization.v2;
using Infragistics.Win;

namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		#region Load Ultimo Pannello
		//*************************************************************************************************
		//   Importa Pannello chiuso in formato XML
		public void ImportaPannelloXml(string sPannelloXml, bool bShow, bool bArdis, ref string sSpessore5, ref string sRipet5, ref string sOptim5, ref bool bImportato)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// With XmlResolver set to null, external resources referenced by the file are not
				// fetched during Load.
				doc.XmlResolver = null;
				// A missing or malformed file throws into the catch before any ref output has been
				// written.
				doc.Load(sPannelloXml);        // contenuto del file

				XmlElement root = doc.DocumentElement;
				int k1 = 0;
				int k2 = 0;
				string sValore = "";

				// percorso la radice del documento
				foreach (XmlNode nodeSezioni in root)
				{
					switch (nodeSezioni.Name)
					{
						//------------------------
						// DIMENSIONI DEL PANNELLO
						//------------------------
						case "DIM":
							// Attributes are found by text search: k1 is where the name and
							// opening quote start, and k2 is the length up to the closing quote.
							// Example: for <DIM T="18"/> the value starts at k1 + 3 and k2 is 2,
							// giving "18". The first occurrence anywhere in OuterXml is taken,
							// including inside child elements.
							k1 = nodeSezioni.OuterXml.IndexOf("L=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 3).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 3, k2) ;
							}

							k1 = nodeSezioni.OuterXml.IndexOf("H=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 3).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 3, k2) ;
							}

							k1 = nodeSezioni.OuterXml.IndexOf("T=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1+3).IndexOf("\"");
								if (k2 >= 0)
								{
									sValore = nodeSezioni.OuterXml.Substring(k1 + 3, k2) ;
									sSpessore5 = sValore ;
								}
							}
							break;

						//------------------------
						// DATI DI TAGLIO
						//------------------------
						case "DATA":
							// Each offset equals the length of the searched text, for example 11
							// for NumRepPan=" and 5 for Rep=".
							k1 = nodeSezioni.OuterXml.IndexOf("NumRepPan=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 11).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 11, k2) ;
							}

							k1 = nodeSezioni.OuterXml.IndexOf("Rep=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 5).IndexOf("\"");
								if (k2 >= 0)
								{
									sValore = nodeSezioni.OuterXml.Substring(k1 + 5, k2) ;
									sRipet5 = sValore ;
								}
							}

							k1 = nodeSezioni.OuterXml.IndexOf("CutSpeed=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 10).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 10, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("StripesSeq=\""); 
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 12).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 12, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("NoOverlap=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 11).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 11, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("RearTrim=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 10).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 10, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("RepCuts=\"");
							if(k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1+9).IndexOf("\"");
								if(k2 >= 0)
								{
									sValore = nodeSezioni.OuterXml.Substring(k1 + 9, k2);
									bool bSenzaPos = (BeamMainForm1.AG_sSplitInPresa == "EDITOR" || BeamMainForm1.AG_sSplitInPresa == "LISTER");
								}
							}

							// The text between the quotes goes to sOptim5 unchanged, with no
							// conversion or check.
							k1 = nodeSezioni.OuterXml.IndexOf("Optim=\""); 
							if(k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1+7).IndexOf("\"");
								if(k2 >= 0)
									sOptim5 = nodeSezioni.OuterXml.Substring(k1+7, k2);
							}
							break;

						//------------------------
						// DISTANZE PER TRIMS
						//------------------------
						case "DIMTRIMS":
							k1 = nodeSezioni.OuterXml.IndexOf("PreCut=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 8).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 8, k2) ;
							}

							k1 = nodeSezioni.OuterXml.IndexOf("LongCut=\"");		
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 9).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 9, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("TransvCut=\"");
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 11).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 11, k2);
							}

							k1 = nodeSezioni.OuterXml.IndexOf("ZCut=\"");	
							if (k1 >= 0)
							{
								k2 = nodeSezioni.OuterXml.Substring(k1 + 6).IndexOf("\"");
								if (k2 >= 0) sValore = nodeSezioni.OuterXml.Substring(k1 + 6, k2);
							}
							break;

						//---------------------------------------------------------------
						// ELENCO DELLE DISTINTE - label 1 e label 2 sono presi qui sopra
						//---------------------------------------------------------------
						case "PANEL":
							// The REP search here is case-insensitive through ToUpperInvariant.
							// bImportato is set whether or not the attribute is present.
							k1 = nodeSezioni.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
							if (k1 >= 0) k2 = nodeSezioni.OuterXml.ToUpperInvariant().Substring(k1 + 5).IndexOf("\"");

							bImportato = true ;
							break;
					}
				}
			}
			catch (Exception Err)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "ImportaPannelloXml-" + Err.Message.ToString() + Err.StackTrace.ToString (), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}
		#endregion

		/// <summary>
		/// IDs join one zero-padded counter per level: pretaglio gives one, longitudinal two,
		/// transversal three, Z four and W five. nID_k is the level-k counter. nRepCnK holds the
		/// Rep of the last record at level K − 1, which is both the number of parent copies and how
		/// far the next sibling's counter advances.
		/// </summary>
		public void AssegnaID()
		{
			try
			{
				// nID_1 starts at 1, so longitudinal pieces with no pretaglio before them are
				// numbered under 01.
				int nID_1 = 1; // Provino Cn1
				int nID_2 = 0; // Taglio Longitudinale Cn2
				int nID_3 = 0; // Taglio Trasversale Cn3
				int nID_4 = 0; // Taglio Z Cn4
				int nID_5 = 0; // Taglio W Cn5

				int nRepCn2 = 1; // Rip amm TaglioCn1
				int nRepCn3 = 1; // Rip amm TaglioCn2
				int nRepCn4 = 1; // Rip amm TaglioCn3
				int nRepCn5 = 1; // Rip amm TaglioCn4
				int nRepCn6 = 1; // Rip amm TaglioCn5

				// bFirstPre lets the first pretaglio start counting at 1 instead of 2. bCn3 notes
				// that a pretaglio was seen, and bFirstLong makes the shift below happen once.
				bool bFirstPre = true;		// Primo precut
				bool bFirstLong = true;		// Primo Long
				bool bCn3 = false;		// Previa sequneza Trasv
				string sPriPezzoCn1 = "";

				foreach (MxRecord myMxRecord in prev._mxExec)
				{
					if (myMxRecord.CutType == CuttingType.Pretaglio )
					{
						if (bFirstPre)
						{
							nID_1 = 0;
							bFirstPre = false;
						}

						// Example: a first pretaglio with Rep 3 gets 01, 02 and 03, and the next
						// pretaglio then starts at 1 + 3 = 4.
						nID_1 = nID_1 + nRepCn2;

						int iPieceRip = 0;
						for (int h = 0; h < myMxRecord.Rep; h++)
						{
							// PieceOk is read in order, so a record with fewer pieces than it is
							// indexed for throws and the catch ends the numbering.
							Piece p = myMxRecord.PieceOk[iPieceRip] ;
							p._sID = (nID_1 + h).ToString().PadLeft(2, '0'); 
							
							if (iPieceRip == 0)
								sPriPezzoCn1 = p._sID ;
							iPieceRip++ ;
						}

						//ASSEGNO ID AI RIFILI CORRISPONDENTI A PEZZI GIA' FATTI 
						for (int i=0; i<myMxRecord.PieceRifili.Count;i++)
						{
							Piece Rifilo0 = myMxRecord.PieceRifili[i] ;
							if (Rifilo0._sID == "") {Rifilo0._sID = sPriPezzoCn1; break;} 
						}

						//ASSEGNO ID AI RESIDUI CORRISPONDENTI A PEZZI GIA' FATTI 
						for (int i=0; i<myMxRecord.Residue.Count;i++)
						{
							Piece Residuo0 = myMxRecord.Residue[i] ;
							if (Residuo0._sID == "") { Residuo0._sID = sPriPezzoCn1; break; }
						}

						//ASSEGNO ID AI SOLCHI CORRISPONDENTI A PEZZI GIA' FATTI 
						for (int i=0; i<myMxRecord.PieceSolchi.Count;i++)
						{
							Piece Solco0 = myMxRecord.PieceSolchi[i] ;
							if (Solco0._sID == "") { Solco0._sID = sPriPezzoCn1; break; }
						}

						//ASSEGNO ID ALLE FINESTRE CORRISPONDENTI A PEZZI GIA' FATTI
						for (int i=0; i<myMxRecord.PieceFinestre.Count;i++)
						{
							Piece Finestra0 = myMxRecord.PieceFinestre[i] ;
							if (Finestra0._sID == "") { Finestra0._sID = sPriPezzoCn1; break; }
						}

						// Prepares the lower levels: longitudinal numbering restarts at 1 and runs
						// once per pretaglio copy.
						nRepCn2 = myMxRecord.Rep;
						nID_2 = 0;
						nRepCn3 = 1;
						bCn3 = true ;
					}

					else if (myMxRecord.CutType == CuttingType.Longitudinale || myMxRecord.CutType == CuttingType.LongitudinaleP)
					{
						if (myMxRecord.CutType == CuttingType.Longitudinale)
						{
							// The first Longitudinale after a pretaglio moves level 1 past the
							// pretaglio pieces and counts the strip as a single copy;
							// LongitudinaleP does not, and repeats under every pretaglio copy.
							// Example: after a pretaglio with Rep 3, Longitudinale Rep 2 gives
							// 0401 and 0402. LongitudinaleP Rep 2 gives 0101, 0102, 0201, 0202,
							// 0301 and 0302.
							if (bFirstLong & bCn3)
							{
								nID_1 = nID_1 + nRepCn2;
								nID_2 = 0;
								nRepCn3 = 1;
								bFirstLong = false;
								nRepCn2 = 1;
							}
						}

						nID_2 = nID_2 + nRepCn3;

						int iPieceRip = 0;
						string sPriPezzoCn2 = "" ;
						for (int c2 = 0; c2 < nRepCn2; c2++)
						{
							for (int i = 0; i < myMxRecord.Rep; i++)
							{
								Piece p = myMxRecord.PieceOk[iPieceRip] ;
								// PadLeft widens only to two digits, so a counter of 100 or more
								// yields three digits and a longer ID.
								p._sID = (nID_1 + c2).ToString().PadLeft(2, '0') + (nID_2 + i).ToString().PadLeft(2, '0');

								if (iPieceRip == 0)
									sPriPezzoCn1 = p._sID ;
								
								if (i == 0)
									sPriPezzoCn2 = p._sID ;
								
								iPieceRip++ ;
							}


							//ASSEGNO ID AI RIFILI CORRISPONDENTI A PEZZI GIA' FATTI 
							for (int i=0; i<myMxRecord.PieceRifili.Count;i++)
							{
								Piece Rifilo0 = myMxRecord.PieceRifili[i] ;
								// Trims, residues, grooves and windows are matched to parent
								// copies by list position. Entry c2 gets the ID of the first piece
								// cut from copy c2, if it has no ID yet.
								if (Rifilo0._sID == "" && (i == c2) ) 
								{
									Rifilo0._sID = sPriPezzoCn2;
									break;
								} 
							}

							//ASSEGNO ID AI RESIDUI CORRISPONDENTI A PEZZI GIA' FATTI 
							for (int i=0; i<myMxRecord.Residue.Count;i++)
							{
								Piece Residuo0 = myMxRecord.Residue[i] ;
								if (Residuo0._sID == "" && (i == c2))
								{ 
									Residuo0._sID = sPriPezzoCn2;
									break; 
								}
							}

							//ASSEGNO ID AI SOLCHI CORRISPONDENTI A PEZZI GIA' FATTI 
							for (int i=0; i<myMxRecord.PieceSolchi.Count;i++)
							{
								Piece Solco0 = myMxRecord.PieceSolchi[i] ;
								if (Solco0._sID == "" && (i == c2))
								{ 
									Solco0._sID = sPriPezzoCn2;
									break; 
								}
							}

							//ASSEGNO ID ALLE FINESTRE CORRISPONDENTI A PEZZI GIA' FATTI
							for (int i=0; i<myMxRecord.PieceFinestre.Count;i++)
							{
								Piece Finestra0 = myMxRecord.PieceFinestre[i] ;
								if (Finestra0._sID == "" && (i == c2))
								{ 
									Finestra0._sID = sPriPezzoCn2;
									break; 
								}
							}
						}

						// Transversal numbering restarts at 1 and runs once per longitudinal piece
						// of every pretaglio copy.
						nRepCn3 = myMxRecord.Rep;
						nID_3 = 0;
						nRepCn4 = 1;

					}

					else if (myMxRecord.CutType == CuttingType.Trasversale || myMxRecord.CutType == CuttingType.TrasversaleSB || myMxRecord.CutType == CuttingType.TrasversaleP)
					{
						nID_3 = nID_3 + nRepCn4;
				
						int iPeaceRp = 0;
						string sPriPezzoCn3 = "";
						// Loops over every parent copy in row-major order, so PieceOk is read as
						// nRepCn2 × nRepCn3 × Rep pieces in that order. Example: 2 pretaglio
						// copies with 3 strips each and Rep 2 give 12 pieces, starting 010101,
						// 010102, then 010201.
						for (int c1 = 0; c1 < nRepCn2; c1++)
						{
							for (int c2 = 0; c2 < nRepCn3; c2++)
							{

								for (int i = 0; i < myMxRecord.Rep; i++)
								{
									Piece p = myMxRecord.PieceOk[iPeaceRp] ;
									p._sID = (nID_1 + c1).ToString().PadLeft(2, '0') + (nID_2 + c2).ToString().PadLeft(2, '0') + (nID_3 + i).ToString().PadLeft(2, '0'); 

									if (iPeaceRp == 0)
										sPriPezzoCn1 = p._sID ;
								
									if (i == 0)
										sPriPezzoCn3 = p._sID ;

									iPeaceRp++ ;

								}


								//ASSEGNO ID AI RIFILI CORRISPONDENTI A PEZZI GIA' FATTI 
								for (int i=0; i<myMxRecord.PieceRifili.Count;i++)
								{
									Piece Rifilo0 = myMxRecord.PieceRifili[i] ;
									// c2 + c1 × nRepCn3 is the copy's flat index: copy (1, 2) with
									// 3 strips per pretaglio copy is entry 5.
									if (Rifilo0._sID == "" && (i == c2 + c1 * nRepCn3) )
									{ 
										Rifilo0._sID = sPriPezzoCn3;
										break; 
									}
								}

								//ASSEGNO ID AI RESIDUI CORRISPONDENTI A PEZZI GIA' FATTI 
								for (int i=0; i<myMxRecord.Residue.Count;i++)
								{
									Piece Residuo0 = myMxRecord.Residue[i] ;
									if (Residuo0._sID == "" && (i == c2 + c1 * nRepCn3))
									{ 
										Residuo0._sID = sPriPezzoCn3;
										break; 
									}
								}

								//ASSEGNO ID AI SOLCHI CORRISPONDENTI A PEZZI GIA' FATTI 
								for (int i=0; i<myMxRecord.PieceSolchi.Count;i++)
								{
									Piece Solco0 = myMxRecord.PieceSolchi[i] ;
									if (Solco0._sID == "" && (i == c2 + c1 * nRepCn3))
									{ 
										Solco0._sID = sPriPezzoCn3;
										break; 
									}
								}

								//ASSEGNO ID ALLE FINESTRE CORRISPONDENTI A PEZZI GIA' FATTI
								for (int i=0; i<myMxRecord.PieceFinestre.Count;i++)
								{
									Piece Finestra0 = myMxRecord.PieceFinestre[i] ;
									if (Finestra0._sID == "" && (i == c2 + c1 * nRepCn3))
									{ 
										Finestra0._sID = sPriPezzoCn3;
										break; 
									}
								}
							}
						}
						// Z numbering restarts at 1 and is repeated for every transversal piece
						// produced so far.
						nRepCn4 = myMxRecord.Rep;
						nID_4 = 0;
						nRepCn5 = 1;
					}
				
					else if (myMxRecord.CutType == CuttingType.Zeta || myMxRecord.CutType == CuttingType.ZetaP)
					{
						// Z pieces add a fourth counter and loop over all three parent levels,
						// continuing the same row-major scheme.
						nID_4 = nID_4 + nRepCn5;
				
						int iPeaceRp = 0;
						string sPriPezzoCn3 = "";
						for (int c1 = 0; c1 < nRepCn2; c1++)
						{
							for (int c2 = 0; c2 < nRepCn3; c2++)
							{
								for (int c3 = 0; c3 < nRepCn4; c3++)
								{
									for (int i = 0; i < myMxRecord.Rep; i++)
									{
										Piece p = myMxRecord.PieceOk[iPeaceRp] ;
										p._sID = (nID_1 + c1).ToString().PadLeft(2, '0') + (nID_2 + c2).ToString().PadLeft(2, '0') + (nID_3 + c3).ToString().PadLeft(2, '0') + (nID_4 + i).ToString().PadLeft(2, '0');

										if (iPeaceRp == 0)
											sPriPezzoCn1 = p._sID ;

										if (i == 0)
											sPriPezzoCn3 = p._sID ;

										iPeaceRp++ ;
									}


									//ASSEGNO ID AI RIFILI CORRISPONDENTI A PEZZI GIA' FATTI 
									for (int i=0; i<myMxRecord.PieceRifili.Count;i++)
									{
										Piece Rifilo0 = myMxRecord.PieceRifili[i] ;
										// Example of the flat index: with nRepCn3 = 2 and nRepCn4
										// = 3, copy (c1 1, c2 0, c3 2) is entry 2 + 6 + 0 = 8.
										if (Rifilo0._sID == "" && (i == c3 + c1 * nRepCn3 * nRepCn4 + c2 * nRepCn4) )
										{ 
											Rifilo0._sID = sPriPezzoCn3;
											break; 
										}
									}

									//ASSEGNO ID AI RESIDUI CORRISPONDENTI A PEZZI GIA' FATTI 
									for (int i=0; i<myMxRecord.Residue.Count;i++)
									{
										Piece Residuo0 = myMxRecord.Residue[i] ;
										if (Residuo0._sID == "" && (i == c3 + c1 * nRepCn3 * nRepCn4 + c2 * nRepCn4) )
										{ 
											Residuo0._sID = sPriPezzoCn3;
											break; 
										}
									}

									//ASSEGNO ID AI SOLCHI CORRISPONDENTI A PEZZI GIA' FATTI 
									for (int i=0; i<myMxRecord.PieceSolchi.Count;i++)
									{
										Piece Solco0 = myMxRecord.PieceSolchi[i] ;
										if (Solco0._sID == "" && (i == c3 + c1 * nRepCn3 * nRepCn4 + c2 * nRepCn4) )
										{ 
											Solco0._sID = sPriPezzoCn3;
											break; 
										}
									}

									//ASSEGNO ID ALLE FINESTRE CORRISPONDENTI A PEZZI GIA' FATTI
									for (int i=0; i<myMxRecord.PieceFinestre.Count;i++)
									{
										Piece Finestra0 = myMxRecord.PieceFinestre[i] ;
										if (Finestra0._sID == "" && (i == c3 + c1 * nRepCn3 * nRepCn4 + c2 * nRepCn4) )
										{ 
											Finestra0._sID = sPriPezzoCn3;
											break; 
										}
									}
								}
							}
						}

						nRepCn5 = myMxRecord.Rep;
						nID_5 = 0;
						nRepCn6 = 1;
					}

					else if (myMxRecord.CutType == CuttingType.W || myMxRecord.CutType == CuttingType.WP)
					{
						// W pieces add a fifth counter. nRepCn6 only advances sibling W records,
						// because no deeper level follows.
						nID_5 = nID_5 + nRepCn6;
				
						int iPeaceRp = 0;
						string sPriPezzoCn3 = "";
						for (int c1 = 0; c1 < nRepCn2; c1++)
						{
							for (int c2 = 0; c2 < nRepCn3; c2++)
							{
								for (int c3 = 0; c3 < nRepCn4; c3++)
								{
									for (int c4 = 0; c4 < nRepCn5; c4++)
									{
										for (int i = 0; i < myMxRecord.Rep; i++)
										{
											Piece p = myMxRecord.PieceOk[iPeaceRp] ;
											p._sID = (nID_1 + c1).ToString().PadLeft(2, '0') + (nID_2 + c2).ToString().PadLeft(2, '0') + (nID_3 + c3).ToString().PadLeft(2, '0') + (nID_4 + c4).ToString().PadLeft(2, '0') + (nID_5 + i).ToString().PadLeft(2, '0');

											if (iPeaceRp == 0)
												sPriPezzoCn1 = p._sID ;
							
											if (i == 0)
												sPriPezzoCn3 = p._sID ;
								
											iPeaceRp++ ;
										}

										//ASSEGNO ID AI RIFILI CORRISPONDENTI A PEZZI GIA' FATTI 
										for (int i=0; i<myMxRecord.PieceRifili.Count;i++)
										{
											Piece Rifilo0 = myMxRecord.PieceRifili[i] ;
											// Flat index over four parent levels: c4 varies
											// fastest, then c3, c2 and c1, each weighted by the
											// copy counts below it.
											if (Rifilo0._sID == "" && (i == c4 + c1 * nRepCn3 * nRepCn4 * nRepCn5 + c2 * nRepCn4 * nRepCn5 + c3 * nRepCn5) )
											{ 
												Rifilo0._sID = sPriPezzoCn3;

												break; 
											}
										}

										//ASSEGNO ID AI RESIDUI CORRISPONDENTI A PEZZI GIA' FATTI 
										for (int i=0; i<myMxRecord.Residue.Count;i++)
										{
											Piece Residuo0 = myMxRecord.Residue[i] ;
											if (Residuo0._sID == "" && (i == c4 + c1 * nRepCn3 * nRepCn4 * nRepCn5 + c2 * nRepCn4 * nRepCn5 + c3 * nRepCn5))
											{ 
												Residuo0._sID = sPriPezzoCn3;

												break; 
											}
										}

										//ASSEGNO ID AI SOLCHI CORRISPONDENTI A PEZZI GIA' FATTI 
										for (int i=0; i<myMxRecord.PieceSolchi.Count;i++)
										{
											Piece Solco0 = myMxRecord.PieceSolchi[i] ;
											if (Solco0._sID == "" && (i == c4 + c1 * nRepCn3 * nRepCn4 * nRepCn5 + c2 * nRepCn4 * nRepCn5 + c3 * nRepCn5))
											{ 
												Solco0._sID = sPriPezzoCn3;
												break; 
											}
										}

										//ASSEGNO ID ALLE FINESTRE CORRISPONDENTI A PEZZI GIA'
										for (int i=0; i<myMxRecord.PieceFinestre.Count;i++)
										{
											Piece Finestra0 = myMxRecord.PieceFinestre[i] ;
											if (Finestra0._sID == "" && (i == c4 + c1 * nRepCn3 * nRepCn4 * nRepCn5 + c2 * nRepCn4 * nRepCn5 + c3 * nRepCn5))
											{ 
												Finestra0._sID = sPriPezzoCn3;
												break; 
											}
										}
									}
								}
							}
						}
						nRepCn6 = myMxRecord.Rep;
					}
				}
			}
			catch (Exception Err)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaID-" + Err.Message.ToString() + Err.StackTrace.ToString (), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}
	}
}
