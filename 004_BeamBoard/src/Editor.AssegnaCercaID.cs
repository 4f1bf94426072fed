/*
 * Builds XML ELEMENT nodes, with GROOVE, WINDOW and LABEL children, for the transversal cuts that
 * follow a record in prev._mxExec, and assigns or finds piece IDs on those records. IDs are chains
 * of two-digit segments, so a record's sID length gives its level: 2 for Pannello, 4 Striscia, 6
 * Trasversale, 8 Zeta, 10 W. Each AssegnaID method tags the n-th PieceOk piece of its level, then
 * the first piece with an empty _sID in that record's Residue, PieceRifili, PieceSolchi and
 * PieceFinestre lists. Each CercaID method finds the record holding a given ID. All of them catch
 * exceptions, log them through ScriveDebug and return.
 */
using System;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Tao.OpenGl;
namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		#region''  Costruttore/Distruttore 

		#endregion
		#region''  proprietà Private 
		#endregion
		#region''  Gestori eventi 





		#endregion
		#region''  Routine Private 
		/// <summary>
		/// Scans the records after rec and, for the run of transversal records found there, appends
		/// to eleLotto5 one ELEMENT per repetition of each plain Trasversale record. The scan stops
		/// at the first Pretaglio record, or at the first non-transversal record once the run has
		/// started. H comes from p, while L comes from the first PieceOk piece of each transversal
		/// record. xmlLotto1 is the owner document for every node created. After each plain
		/// Trasversale record, eleLottoTrasv is set to the last ELEMENT built so far; it stays
		/// untouched if no such record is processed.
		/// </summary>
		private void Trasversale(MxRecord rec,Piece p,int nRepPannello,int nRepStriscia,int nRepTrasv,int nRepZeta,int nRepW,ref XmlDocument xmlLotto1,ref XmlNode eleLotto1,ref XmlElement eleLotto5,ref XmlElement eleLottoTrasv)
		{
			try
			{
				// Becomes true at the first transversal record found; from then on any other
				// record type ends the run.
				bool bStriscia=false;
				int rip=1;
				Piece pTras=null;
				XmlElement eleLotto6=null;
				XmlAttribute attLotto=null;
				XmlElement eleLotto7=null;
				XmlAttribute attLotto1=null;
				string sID="";
				// Only records with IdRow greater than rec.IdRow are looked at, and they are taken
				// in list order.
				foreach(MxRecord rec1 in prev._mxExec)
				{
					if(rec1.IdRow>rec.IdRow)
					{
						//Trova la prossima striscia
						if(rec1.CutType == CuttingType.Pretaglio)break;
						// TrasversaleSB and TrasversaleP records extend the run, because they set
						// bStriscia, but they produce no XML here.
						if(rec1.CutType==CuttingType.Trasversale || rec1.CutType==CuttingType.TrasversaleSB || rec1.CutType==CuttingType.TrasversaleP)
						{
							if(rec1.CutType == CuttingType.Trasversale)
							{
								// Records flagged bTrasversaleNOSBReplica are skipped entirely and
								// do not set bStriscia.
								if(rec1.bTrasversaleNOSBReplica)continue;
								//Salva i dati del trasversale
								pTras=rec1.PieceOk[0];
								//Salva i dati del trasversale
								rip=rec1._rep;
								// Writes one ELEMENT per repetition: a _rep of 3 writes three
								// ELEMENTs with consecutive IDs and identical L, H and children,
								// while a _rep of 0 writes none.
								for(int k=0;k<rip;k++)
								{
									eleLotto6 = xmlLotto1.CreateElement("ELEMENT");
									//Scrive l'indice basato su 6 cifre come per il padre
									attLotto = xmlLotto1.CreateAttribute("ID");
									attLotto.Value = rec.sID;
									// The ID joins the three counters, each zero-padded to two
									// digits: nRepPannello=1, nRepStriscia=2 and nRepTrasv=3 give
									// "010203". A counter of 100 or more adds a third digit and
									// lengthens the ID.
									attLotto.Value = nRepPannello.ToString().PadLeft(2,'0')+
													 nRepStriscia.ToString().PadLeft(2,'0')+
													 nRepTrasv.ToString().PadLeft(2,'0');
									// sID keeps this ELEMENT's ID for the LABEL match further
									// down.
									sID = attLotto.Value;

									eleLotto6.Attributes.Append(attLotto); 
									attLotto = xmlLotto1.CreateAttribute("L");
									// L is the absolute X extent of the transversal's piece and H
									// the absolute Y extent of p; both are written with the
									// current culture's number format.
									attLotto.Value = System.Convert.ToString(Math.Abs(pTras.XMax-pTras.XMin));
									eleLotto6.Attributes.Append(attLotto);
									attLotto = xmlLotto1.CreateAttribute("H");
									attLotto.Value = System.Convert.ToString(Math.Abs(p.YMax-p.YMin));
									eleLotto6.Attributes.Append(attLotto);

									eleLotto5.AppendChild(eleLotto6);

									nRepZeta=1;
									nRepW=1;
									// Advances the number for the next ELEMENT in this call,
									// including those of later transversal records. The caller's
									// counter is not changed, because the parameter is passed by
									// value.
									nRepTrasv++;
									//allora ricava dati per il disegno e per il file xml
									if (rec1.AG_aRecord!=null)
									{
										// nRipetiz numbers grooves continuously across all groove
										// entries, and nQ accumulates the offset where the next
										// entry's grooves start. Both restart for each ELEMENT.
										int nRipetiz=0;
										double nQ=0;
										for (int k2=0; k2<rec1.AG_aRecord.Count; k2++)
										{
											frmInsSolchi.stRecord stTmp1 = (frmInsSolchi.stRecord)rec1.AG_aRecord[k2];

											// Entries with AG_nSolco below 1 add no grooves and
											// leave nQ unchanged, including their AG_dDistanza.
											if (stTmp1.AG_nSolco>=1)
											{
												// From index 1 on, an entry's AG_dDistanza is added
												// as the gap before its first groove. At index 0 the
												// distance is used only between that entry's own
												// repetitions.
												if (k2>0)
													nQ += stTmp1.AG_dDistanza;
												int k3;
												// k3 is declared outside the loop because its final
												// value, AG_nRipetizioni, is reused below to advance
												// nQ.
												for (k3=0; k3<stTmp1.AG_nRipetizioni; k3++)
												{
													// Orient 0 steps the grooves along QD and keeps QL
													// and QR fixed; orient 1 keeps QD fixed and steps QL
													// and QR instead. Any other orient value writes
													// nothing but still advances nRipetiz.
													if (stTmp1.AG_bOrient==0)
													{ 
														eleLotto7=xmlLotto1.CreateElement("GROOVE");
							
														attLotto1 = xmlLotto1.CreateAttribute("Num");							
														// Num continues from the previous entries: after an
														// entry with 3 repetitions, the next entry's grooves
														// are numbered 4, 5 and so on.
														attLotto1.Value = (k3+1+nRipetiz).ToString();
														eleLotto7.Attributes.Append(attLotto1);


														attLotto1 = xmlLotto1.CreateAttribute("Orient");							
														attLotto1.Value = stTmp1.AG_bOrient.ToString();
														eleLotto7.Attributes.Append(attLotto1);

														attLotto1 = xmlLotto1.CreateAttribute("QL");							
														attLotto1.Value = (stTmp1.AG_dLungBox-stTmp1.AG_dQFin).ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("QR");					
														attLotto1.Value = (stTmp1.AG_dLungBox-stTmp1.AG_dQIn).ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("QD");							
														// With nQ=0, AG_dQBaseT=100, AG_dLarg=5 and
														// AG_dDistanza=10, QD is 100, 115 and 130 for k3 =
														// 0, 1 and 2; each step is one width plus one gap.
														attLotto1.Value = (nQ+stTmp1.AG_dQBaseT+(stTmp1.AG_dLarg*k3)+(stTmp1.AG_dDistanza*k3)).ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Depth");							
														attLotto1.Value = stTmp1.AG_dProf.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("DimY");							
														attLotto1.Value = stTmp1.AG_dLarg.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Interr");							
														attLotto1.Value = stTmp1.AG_bInterr.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Corr");							
														attLotto1.Value = stTmp1.AG_dCorrez.ToString();
														eleLotto7.Attributes.Append(attLotto1);

														attLotto1 = xmlLotto1.CreateAttribute("AutoCorr");							
														attLotto1.Value = stTmp1.AG_bAutoCorrez.ToString();
														eleLotto7.Attributes.Append(attLotto1);

														eleLotto6.AppendChild(eleLotto7);
													}

													else if (stTmp1.AG_bOrient==1)
													{
														eleLotto7=xmlLotto1.CreateElement("GROOVE");
							
														attLotto1 = xmlLotto1.CreateAttribute("Num");							
														attLotto1.Value = (k3+1+nRipetiz).ToString();
														eleLotto7.Attributes.Append(attLotto1);


														attLotto1 = xmlLotto1.CreateAttribute("Orient");							
														attLotto1.Value = stTmp1.AG_bOrient.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		

														
														attLotto1 = xmlLotto1.CreateAttribute("QL");							
														// Each repetition moves QL and QR down by the span
														// AG_dQFin-AG_dQIn plus the gap, starting from nQ.
														// With AG_dLungBox=1000, nQ=0, AG_dQIn=20,
														// AG_dQFin=30 and AG_dDistanza=10, QL is 970, 950,
														// 930 and QR is 980, 960, 940.
														attLotto1.Value = (stTmp1.AG_dLungBox-nQ-stTmp1.AG_dQFin-
																				(stTmp1.AG_dQFin-stTmp1.AG_dQIn)*k3-(stTmp1.AG_dDistanza*k3)).ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("QR");							
														attLotto1.Value = (stTmp1.AG_dLungBox-nQ-stTmp1.AG_dQIn-
																				(stTmp1.AG_dQFin-stTmp1.AG_dQIn)*k3-(stTmp1.AG_dDistanza*k3)).ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("QD");							
														attLotto1.Value = stTmp1.AG_dQBaseT.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Depth");							
														attLotto1.Value = stTmp1.AG_dProf.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("DimY");							
														attLotto1.Value = stTmp1.AG_dLarg.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Interr");							
														attLotto1.Value = stTmp1.AG_bInterr.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														attLotto1 = xmlLotto1.CreateAttribute("Corr");							
														attLotto1.Value = stTmp1.AG_dCorrez.ToString();
														eleLotto7.Attributes.Append(attLotto1);

														attLotto1 = xmlLotto1.CreateAttribute("AutoCorr");							
														attLotto1.Value = stTmp1.AG_bAutoCorrez.ToString();
														eleLotto7.Attributes.Append(attLotto1);
		
														eleLotto6.AppendChild(eleLotto7);
													}
												}
												// Counts every repetition, whatever the orient, so
												// numbering stays continuous.
												nRipetiz=nRipetiz+stTmp1.AG_nRipetizioni;

												// Moves nQ past this entry's grooves, counting every
												// width and the gaps between them. With AG_dLarg=5,
												// AG_dDistanza=10 and 3 repetitions, nQ grows by
												// 5+10+20=35. For orient 1 the span AG_dQFin-AG_dQIn
												// takes the place of the width. With zero
												// repetitions the change is minus AG_dDistanza.
												if (stTmp1.AG_bOrient==0)
		                                           nQ = nQ+stTmp1.AG_dLarg+stTmp1.AG_dLarg*(k3-1)+(stTmp1.AG_dDistanza*(k3-1));

												else if (stTmp1.AG_bOrient==1)
		                                           nQ = nQ+(stTmp1.AG_dQFin-stTmp1.AG_dQIn)+(stTmp1.AG_dQFin-stTmp1.AG_dQIn)*(k3-1)+(stTmp1.AG_dDistanza*(k3-1));
											}

										}
									}
									//Window
									if (rec1.nFinestra>=1)
									{
										// Writes at most one WINDOW per ELEMENT, built from the
										// transversal record's own fields; nFinestra only supplies
										// Num.
										eleLotto7=xmlLotto1.CreateElement("WINDOW");
							
										attLotto1 = xmlLotto1.CreateAttribute("Num");							
										attLotto1.Value = rec1.nFinestra.ToString();
										eleLotto7.Attributes.Append(attLotto1);
		
										attLotto1 = xmlLotto1.CreateAttribute("QL");							
										attLotto1.Value = (rec1.dLungBox-rec1.dQFin).ToString();
										eleLotto7.Attributes.Append(attLotto1);
		
										attLotto1 = xmlLotto1.CreateAttribute("QR");							
										attLotto1.Value = (rec1.dLungBox-rec1.dQIn).ToString();
										eleLotto7.Attributes.Append(attLotto1);
		
										attLotto1 = xmlLotto1.CreateAttribute("QD");							
										attLotto1.Value = rec1.dQBaseT.ToString();
										eleLotto7.Attributes.Append(attLotto1);
		
										attLotto1 = xmlLotto1.CreateAttribute("DimY");							
										attLotto1.Value = rec1.dAlt.ToString();
										eleLotto7.Attributes.Append(attLotto1);
		
										attLotto1 = xmlLotto1.CreateAttribute("Corr");							
										attLotto1.Value = rec1.dCorrez.ToString();
										eleLotto7.Attributes.Append(attLotto1);

										attLotto1 = xmlLotto1.CreateAttribute("AutoCorr");							
										attLotto1.Value = rec1.bAutoCorrez.ToString();
										eleLotto7.Attributes.Append(attLotto1);

										eleLotto6.AppendChild(eleLotto7);
									}
									//Label
									if (rec1.nEtichetta>=1 && rec1.AG_aLabel!=null)
									{
										// Only the first matching label is written, so each
										// ELEMENT gets at most one LABEL. When
										// AG_bLeggeTutteLeEtichette is set, the first entry of
										// AG_aLabel is taken whatever its ID.
										for (int k2=0; k2<rec1.AG_aLabel.Count; k2++)
										{
											stEtichetta stTmp3 = (stEtichetta)rec1.AG_aLabel[k2];
											//Se gli ID corrispondono, l'etichetta sta sul pezzo
											if (stTmp3.AG_sId==sID || BeamMainForm1.AG_bLeggeTutteLeEtichette)
											{
												eleLotto7=xmlLotto1.CreateElement("LABEL");
							
												attLotto1 = xmlLotto1.CreateAttribute("Code");							
												attLotto1.Value = stTmp3.AG_sCodice.ToString();
												eleLotto7.Attributes.Append(attLotto1);
		
												attLotto1 = xmlLotto1.CreateAttribute("Rep");							
												attLotto1.Value = stTmp3.AG_nRip.ToString();
												eleLotto7.Attributes.Append(attLotto1);
												eleLotto6.AppendChild(eleLotto7);
												break;
											}
										}
									}
								}
								// Runs after the repetition loop, so the caller gets the last
								// ELEMENT. If _rep is 0, it gets eleLotto6 as an earlier record
								// left it, or null.
								eleLottoTrasv=eleLotto6;
							}
							bStriscia=true;
						}
						else
						{
							// A non-transversal record ends the scan only once the run has
							// started; before that, such records are passed over.
							if(bStriscia==true)break;
						}
					}
				} //each
			} 
			catch (System.Exception e) 
			{ 
                // Logs the message and stack trace. Nodes appended before the failure stay in the
                // document.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "Trasversale-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
		}
		//i parametri sono :nPannello indica il progressivo di pannello,sID il valore di ID passato
		public void AssegnaIDPannello(int nPannello,string sID)
		{
			// Counts PieceOk pieces over all records with a two-character sID, starting at 1, and
			// gives sID to the nPannello-th one. For example, with two such records holding 2 and
			// 3 pieces, nPannello=4 selects the second piece of the second record. Nothing changes
			// when nPannello is below 1 or above the total.
			try
			{
				bool bTovato=false;
			
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					// Records of other levels are skipped, but they do not reset the running count
					// i.
					if(rec.sID.Length == 2)
					{
						int j=0;
						foreach(Piece p in rec.PieceOk)
						{
							if(i==nPannello)
							{
								p._sID=sID;
								bTovato=true;
								break;
							}
							j++;i++;
						}
						// Only the record that held the chosen piece reaches these loops with
						// bTovato set. In that record, the first piece with an empty _sID in each
						// of the four lists takes the same ID, one piece per list.
						foreach(Piece p in rec.Residue)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceRifili)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceSolchi)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceFinestre)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
					}
					// Stops after the record that held the match, so later records are not
					// touched.
					if(bTovato)break;
				} //each


			} 
			catch (System.Exception e) 
			{ 
                // Whatever was tagged before an exception keeps its ID.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaIDPannello-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
		}
		/// <summary>
		/// Returns true when a record with a two-character sID has a PieceOk piece whose _sID
		/// equals sID. nRec is incremented once for every record visited, of any level, including
		/// the matching one. Starting from 0, a match in the third record of prev._mxExec leaves
		/// nRec at 3. Without a match, nRec grows by the list's length.
		/// </summary>
		public bool CercaIDPannello(int nPannello,string sID,ref int nRec)
		{
			try
			{
				bool bTovato=false;
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 2)
					{
						foreach(Piece p in rec.PieceOk)
						{
							if(p._sID==sID)
							{
								bTovato=true;
								break;
							}
							i++;
						}
					}
					nRec=nRec+1;
					if(bTovato)
					{
						return true;
					}
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaIDPannello-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
			// Also reached after a logged exception, with nRec holding the records counted so far.
			return false;
		}
		/// <summary>
		/// Uses the same selection as AssegnaIDPannello, over records with a four-character sID and
		/// with nStriscia as the running index. nPannello is used only to end the Residue and
		/// PieceRifili scans.
		/// </summary>
		public void AssegnaIDStriscia(int nPannello,int nStriscia,string sID)
		{
			try
			{
				bool bTovato=false;
			
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 4)
					{
						int j=0;
						foreach(Piece p in rec.PieceOk)
						{
							if(i==nStriscia)
							{
								p._sID=sID;
								bTovato=true;
								break;
							}
							j++;i++;
						}
						// After the match, walks Residue until it finds a piece with an empty
						// _sID, which takes sID, or a piece already tied to the given Pannello.
						// Other non-empty pieces are passed over.
						foreach(Piece p in rec.Residue)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									// The parent part of the ID, everything but its last two
									// characters, is compared with the zero-based Pannello number:
									// nPannello=3 compares against "02", so a piece with "0205"
									// ends the scan. A non-empty _sID shorter than two characters
									// makes Substring throw, and the method then ends through the
									// catch.
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0'))
											break;
								}
							}		
						}
						foreach(Piece p in rec.PieceRifili)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						// PieceSolchi and PieceFinestre get no prefix check: their first piece
						// with an empty _sID takes the ID, and non-empty pieces are passed over.
						foreach(Piece p in rec.PieceSolchi)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceFinestre)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
					}
					if(bTovato)break;
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaIDStriscia-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 

		}
		/// <summary>
		/// Performs the same search and nRec counting as CercaIDPannello, over records with a
		/// four-character sID.
		/// </summary>
		public bool CercaIDStriscia(int nPannello,int nStriscia,string sID,ref int nRec)
		{
			try
			{
				bool bTovato=false;
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 4)
					{
						foreach(Piece p in rec.PieceOk)
						{
							if(p._sID==sID)
							{
								bTovato=true;
								break;
							}
							i++;
						}
					}
					nRec=nRec+1;
					if(bTovato)
					{
						return true;
					}
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaIDStriscia-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
			return false;
		}
		/// <summary>
		/// Uses the same selection over records with a six-character sID, with nTrasversale as the
		/// running index.
		/// </summary>
		public void AssegnaIDTrasversale(int nPannello,int nStriscia,int nTrasversale,string sID)
		{
			try
			{
				bool bTovato=false;
			
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 6)
					{
						int j=0;
						foreach(Piece p in rec.PieceOk)
						{
							if(i==nTrasversale)
							{
								p._sID=sID;
								bTovato=true;
								break;
							}
							j++;i++;
						}
						foreach(Piece p in rec.Residue)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									// The parent prefix is two zero-based two-digit numbers:
									// nPannello=1 and nStriscia=2 give "0001", so a piece with
									// "000104" ends the scan.
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceRifili)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceSolchi)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceFinestre)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
					}
					if(bTovato)break;
				} //each

			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaIDTrasversale-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
		}
		/// <summary>
		/// Performs the same search and nRec counting over records with a six-character sID.
		/// </summary>
		public bool CercaIDTrasversale(int nPannello,int nStriscia,int nTrasversale,string sID,ref int nRec)
		{
			try
			{
				bool bTovato=false;
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 6)
					{
						foreach(Piece p in rec.PieceOk)
						{
							if(p._sID==sID)
							{
								bTovato=true;
								break;
							}
							i++;
						}
					}
					nRec=nRec+1;
					if(bTovato)
					{
						return true;
					}
				} //each

			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaIDTrasversale-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
			return false;
		}
		/// <summary>
		/// Uses the same selection over records with an eight-character sID, with nZeta as the
		/// running index.
		/// </summary>
		public void AssegnaIDZeta(int nPannello,int nStriscia,int nTrasversale,int nZeta,string sID)
		{
			try
			{
				bool bTovato=false;
			
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 8)
					{
						int j=0;
						foreach(Piece p in rec.PieceOk)
						{
							if(i==nZeta)
							{
								p._sID=sID;
								bTovato=true;
								break;
							}
							j++;i++;
						}
						foreach(Piece p in rec.Residue)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									// The prefix has three zero-based segments: nPannello=2,
									// nStriscia=1 and nTrasversale=3 give "010002".
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0')+
																			(nTrasversale-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceRifili)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0')+
																			(nTrasversale-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceSolchi)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceFinestre)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
					}
					if(bTovato)break;
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaIDZeta-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
		}
		/// <summary>
		/// Performs the same search and nRec counting over records with an eight-character sID.
		/// </summary>
		public bool CercaIDZeta(int nPannello,int nStriscia,int nTrasversale,int nZeta,string sID,ref int nRec)
		{
			try
			{
				bool bTovato=false;
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 8)
					{
						foreach(Piece p in rec.PieceOk)
						{
							if(p._sID==sID)
							{
								bTovato=true;
								break;
							}
							i++;
						}
					}
					nRec=nRec+1;
					if(bTovato)
					{
						return true;
					}
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaIDZeta-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
			return false;
		}
		/// <summary>
		/// Uses the same selection over records with a ten-character sID, with nW as the running
		/// index.
		/// </summary>
		public void AssegnaIDW(int nPannello,int nStriscia,int nTrasversale,int nZeta,int nW,string sID)
		{
			try
			{
				bool bTovato=false;
			
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 10)
					{
						int j=0;
						foreach(Piece p in rec.PieceOk)
						{
							if(i==nW)
							{
								p._sID=sID;
								bTovato=true;
								break;
							}
							j++;i++;
						}
						foreach(Piece p in rec.Residue)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									// The prefix has four zero-based segments: 1, 1, 1 and 2 give
									// "00000001".
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0')+
																			(nTrasversale-1).ToString().PadLeft(2,'0')+
																		    (nZeta-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceRifili)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
								else
								{
									if(p._sID.Substring(0,p._sID.Length-2)==(nPannello-1).ToString().PadLeft(2,'0')+
																			(nStriscia-1).ToString().PadLeft(2,'0')+
																			(nTrasversale-1).ToString().PadLeft(2,'0')+
																		    (nZeta-1).ToString().PadLeft(2,'0'))
										break;
								}
							}		
						}
						foreach(Piece p in rec.PieceSolchi)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
						foreach(Piece p in rec.PieceFinestre)
						{							
							if (bTovato)
							{
								if(p._sID=="")
								{
									p._sID=sID;
									break;
								}
							}		
						}
					}
					if(bTovato)break;
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AssegnaIDW-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
		}
		/// <summary>
		/// Performs the same search and nRec counting over records with a ten-character sID.
		/// </summary>
		public bool CercaIDW(int nPannello,int nStriscia,int nTrasversale,int nZeta,int nW,string sID,ref int nRec)
		{
			try
			{
				bool bTovato=false;
				int i=1;
				foreach(MxRecord rec in prev._mxExec)
				{
					if(rec.sID.Length == 10)
					{
						foreach(Piece p in rec.PieceOk)
						{
							if(p._sID==sID)
							{
								bTovato=true;
								break;
							}
							i++;
						}
					}
					nRec=nRec+1;
					if(bTovato)
					{
						return true;
					}
				} //each


			} 
			catch (System.Exception e) 
			{ 
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaIDW-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);  //121009
			} 
			return false;
		}
	
		#endregion
	}
}
