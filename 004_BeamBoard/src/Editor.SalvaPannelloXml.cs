/*
 * Builds an XML description of the panel in the editor and saves it to the given path. Values from
 * text boxes and editor fields fill DIM, DIMTRIMS and DATA under the MAIN root. An optional
 * piece-code pass then makes AG_aPezzi agree with the labels on the final cuts of prev._mxExec,
 * and the piece list is written as PIECESLIST. After ScriveID runs, the cut records are walked in
 * list order to build a DRAW tree of PANEL, STRIPE, ELEMENT or ELEMENTNOSB, ELEMENTZ and ELEMENTW
 * nodes, each able to carry GROOVE, WINDOW and LABEL children. With automatic piece names on, a
 * first save passes the path to LeggePannelloXmlID and calls itself once more with bRicorsivo set,
 * so the code pass runs only on that second call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlClient;
using System.Xml;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;

namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// sDirPannelloXml is the path handed to Save. When sFileCsv is not empty it replaces every
		/// piece's Csv attribute. bOttimizzazione takes the two repetition counts from nNumPann and
		/// nNumRipet instead of the text boxes, and bRicorsivo allows the piece-code
		/// reconciliation. nNumPann and nNumRipet are only read in this body and are passed
		/// unchanged to the recursive call.
		/// </summary>
		public void SalvaPannelloXml(string sDirPannelloXml,string sFileCsv,bool bOttimizzazione,bool bImportazione,ref int nNumPann,ref int nNumRipet,bool bRicorsivo)
		{
			// Every exception from parsing, casting, grid access or saving lands in the single
			// catch at the end. The catch logs it and returns, so a failure before Save writes no
			// file and the caller receives no error.
			try
			{
				
				// sID holds the last ID written to a PANEL, STRIPE or element node. Each LABEL
				// search compares label ids against it, so it has to be set right before the
				// labels of that node are looked up. Moving the assignment after the label loop
				// would attach labels to the wrong node.
				string sID=""; //Id da assegnare per i id generici dell'XML
				//Leggo parametri e tagli dai textbox
				string sLungh=txtLarg.Text;
				string sAlt=txtLung.Text;
				string sSpes=txtSpes.Text;
				string sNRip=txtNumPann.Text;
				string sVelTaglio=txtVelTaglio.Text;
				
				string sStriInitXml="";
				string sContOverlapXml="";
				string sScartCoda="";
				// StripesSeq, NoOverlap and RearTrim copy the editor fields AG_sInvCaricoInit,
				// AG_sSovrapEsclInit and AG_sRifiloCodaInit exactly as they are, with no parsing,
				// so any text stored there reaches the file unchanged.
				sStriInitXml=AG_sInvCaricoInit;
				sContOverlapXml=AG_sSovrapEsclInit;
				sScartCoda=AG_sRifiloCodaInit;

				// The four trim text boxes map in order to the PreCut, LongCut, TransvCut and ZCut
				// attributes of DIMTRIMS. They are written twice with the same values: once under
				// MAIN and once inside DRAW.
				string sRif1=txtRifiloPretaglio.Text;
				string sRif2=txtRifiloLong.Text;
				string sRif3=txtRifiloTrasversale.Text;
				string sRif4=txtRifiloZeta.Text;
				// RepCuts defaults to "0". It becomes "1" only in the two cases tested below. Any
				// other AG_sSplitInPresa value leaves it at "0".
				string sCancellaTaglioRip="0";
				if(BeamMainForm1.AG_sSplitInPresa=="EDITOR")
				{
					// In EDITOR mode the flag is set only when btnTagli and btnSemiAut are both
					// unchecked. For example, with btnSemiAut checked the attribute stays "0".
					if(!BeamMainForm1.btnTagli.Checked && !BeamMainForm1.btnSemiAut.Checked)
					{
						sCancellaTaglioRip="1";
					}
				}
				else if(BeamMainForm1.AG_sSplitInPresa=="LISTER")
				{
					// In LISTER mode the flag follows AG_bTagliRipLister alone, and the editor
					// buttons are ignored.
					if(BeamMainForm1.AG_bTagliRipLister==true)
					{
						sCancellaTaglioRip="1";
					}
				}

				
				// The document starts from a fixed declaration and an empty MAIN root, and each
				// section is appended to that root through xmlNode. The order is DIM, DIMTRIMS,
				// DATA and PIECESLIST. ScriveID then receives the document and the root by
				// reference, and DRAW is appended last.
				XmlDocument xmlBeamBoardXML = new XmlDocument();
				xmlBeamBoardXML.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><MAIN></MAIN>");
				// These holders are reused across sections. In the DRAW loop, xmlElemChild through
				// xmlElemChild4 hold the current stripe, element, Z element and W element. Each
				// holder keeps pointing at its node after the node is appended, so later children
				// still land inside it.
				XmlElement xmlRecord = null;
				XmlAttribute xmlAttr = null;
				XmlElement xmlElemChild = null;
				XmlAttribute xmlAttrChild = null;
				XmlElement xmlChild = null;
				XmlElement xmlElemChild2 = null;
				XmlElement xmlElemChild3 = null;
				XmlElement xmlElemChild4 = null;
				XmlNode xmlNode;
				xmlNode= xmlBeamBoardXML.DocumentElement;
	
				//Creo gli elementi
	
				//Dimensioni
				xmlRecord = xmlBeamBoardXML.CreateElement("DIM");
				xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
				xmlAttr.Value = sLungh;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
				xmlAttr.Value = sAlt;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("T");
				xmlAttr.Value = sSpes;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlNode.AppendChild(xmlRecord);

				//Rifili
				xmlRecord = xmlBeamBoardXML.CreateElement("DIMTRIMS");
				xmlAttr = xmlBeamBoardXML.CreateAttribute("PreCut");
				xmlAttr.Value = sRif1;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("LongCut");
				xmlAttr.Value = sRif2;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("TransvCut");
				xmlAttr.Value = sRif3;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("ZCut");
				xmlAttr.Value = sRif4;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlNode.AppendChild(xmlRecord);

				//Dati pannello
				xmlRecord = xmlBeamBoardXML.CreateElement("DATA");

				// When bOttimizzazione is true, NumRepPan and Rep come from the counters passed
				// in. Otherwise they come from txtNumPann and AG_sRipetizioniPann. For example,
				// with bOttimizzazione true and nNumPann 5 the attribute is "5" whatever the text
				// box holds.
				xmlAttr = xmlBeamBoardXML.CreateAttribute("NumRepPan");
				if(bOttimizzazione==true)
				{
					xmlAttr.Value = nNumPann.ToString();
				}
				else
				{
					xmlAttr.Value = sNRip;
				}
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("Rep");
				if(bOttimizzazione==true)
				{
					xmlAttr.Value = nNumRipet.ToString();
				}
				else
				{
					xmlAttr.Value = AG_sRipetizioniPann;
				}
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("CutSpeed");
				xmlAttr.Value = sVelTaglio;
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("StripesSeq");
				xmlAttr.Value = sStriInitXml;
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("NoOverlap");
				xmlAttr.Value = sContOverlapXml;
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("RearTrim");
				xmlAttr.Value = sScartCoda;
				xmlRecord.Attributes.Append(xmlAttr);

				// RepCuts and Optim close the DATA record. Optim copies BeamMainForm1.AG_sOptim as
				// it stands.
				xmlAttr = xmlBeamBoardXML.CreateAttribute("RepCuts");
				xmlAttr.Value = sCancellaTaglioRip;
				xmlRecord.Attributes.Append(xmlAttr);

				xmlAttr = xmlBeamBoardXML.CreateAttribute("Optim");
				xmlAttr.Value = BeamMainForm1.AG_sOptim;
				xmlRecord.Attributes.Append(xmlAttr);
				
				// DATA is complete here. The same DIM, DIMTRIMS and DATA set is rebuilt for DRAW,
				// so an attribute added here must also be added there to keep both copies alike.
				// The next block runs only when AG_bAutoPieceName, bRicorsivo and AG_bRicorsivo
				// are all true. It runs five steps in order: fill missing piece sizes, clear
				// labels from cuts that have children, drop pieces with no matching cut, label the
				// final cuts, and add pieces for label codes missing from the list.
				xmlNode.AppendChild(xmlRecord);

				//Assegnazione automatica dei codici pezzo
				if(BeamMainForm1.AG_bAutoPieceName && bRicorsivo && BeamMainForm1.AG_bRicorsivo)
				{
					//Completa le dimensioni dei pezzi che non le hanno
					foreach(MxRecord mxRecLab in BeamMainForm1._edt.prev._mxExec)
					{
						// Step one walks BeamMainForm1._edt.prev._mxExec. For each labeled record,
						// each piece is paired with the label whose id equals the piece's _sID.
						// That label's code is then looked up in AG_aPezzi, searching from the
						// end, and blank or zero sizes on that entry are filled from the piece's
						// bounding box.
						foreach(Piece pieceLab in mxRecLab.PieceOk)
						{
							// Sizes are bounding-box extents. For example, XMin 10 and XMax 610
							// give a length of 600.
							double dDimX=pieceLab.XMax-pieceLab.XMin;
							double dDimY=pieceLab.YMax-pieceLab.YMin;
							if(mxRecLab.nEtichetta>=1 && mxRecLab.AG_aLabel!=null)
							{
								for(int nLab=0;nLab<mxRecLab.AG_aLabel.Count;nLab++)
								{
									Editor.stEtichetta strEtich=(Editor.stEtichetta)mxRecLab.AG_aLabel[nLab];
									if(strEtich.AG_sId==pieceLab._sID)
									{
										string sCodiceLab=strEtich.AG_sCodice;
										if(AG_aPezzi!=null && AG_aPezzi.Count>=1)
										{
											for(int nPez=AG_aPezzi.Count-1;nPez>=0;nPez--)
											{
												Editor.stPezzo strPezLab=(Editor.stPezzo)AG_aPezzi[nPez];
												if(strPezLab.AG_sCodice==sCodiceLab)
												{
													if((strPezLab.AG_sLunghezza=="" || Funzioni.Uguale(System.Convert.ToDouble(strPezLab.AG_sLunghezza),0d,0.001)) && (strPezLab.AG_sAltezza=="" || Funzioni.Uguale(System.Convert.ToDouble(strPezLab.AG_sAltezza),0d,0.001)))
													{
														strPezLab.AG_sLunghezza=Math.Round(dDimX,BeamMainForm1.AG_nDecimaliDouble).ToString();
														strPezLab.AG_sAltezza=Math.Round(dDimY,BeamMainForm1.AG_nDecimaliDouble).ToString();
														// Sizes are rounded to AG_nDecimaliDouble places
														// before being stored. For example, 599.99961 with 3
														// places becomes "600", because ToString drops the
														// trailing zeros. The edited copy is written back at
														// the same index so the list holds the new sizes.
														AG_aPezzi[nPez]=strPezLab;
													}
													// This break stops at the last entry with the
													// matching code, because the search runs backwards.
													// The outer break below stops at the first label
													// whose id matches the piece.
													break;
												}
											}
										}
										break;
									}
								}
							}
						}
					}

					//Toglie le etichette ai tagli seguiti da altri tagli
					for(int nRec=0;nRec<prev._mxExec.Count;nRec++)
					{
						// Step two clears the labels of every cut that is followed by a further
						// cut, so afterwards only final cuts carry labels. Setting nEtichetta to 0
						// marks the record as unlabeled for the later steps and for the DRAW loop.
						MxRecord mxRecTipo=prev._mxExec[nRec];
						//Tipo di taglio e presenza di tagli successivi
						bool bSenzaFigli=true;
						// bSenzaFigli starts true and turns false once a child is found.
						// bTaglioValido is false for cut types missing from the table below.
						// bCercaFigli is false for W, WP and invalid types, so those never search
						// for children and count as childless.
						bool bTaglioValido=true;
						bool bCercaFigli=true;
						// Each parent type has fixed child types. Pretaglio→LongitudinaleP,
						// LongitudinaleP→TrasversaleP, TrasversaleP→ZetaP and ZetaP→WP.
						// Longitudinale→Trasversale or TrasversaleSB, Trasversale and
						// TrasversaleSB→Zeta, and Zeta→W. W and WP end the chain. The same table
						// appears three times in this method, and all three copies have to change
						// together.
						CuttingType tipoFiglio=CuttingType.LongitudinaleP;
						CuttingType tipoFiglio2=CuttingType.LongitudinaleP;
						if(mxRecTipo.CutType==CuttingType.Pretaglio)
						{
							tipoFiglio=CuttingType.LongitudinaleP;
							tipoFiglio2=CuttingType.LongitudinaleP;
						}
						else if(mxRecTipo.CutType==CuttingType.LongitudinaleP)
						{
							tipoFiglio=CuttingType.TrasversaleP;
							tipoFiglio2=CuttingType.TrasversaleP;
						}
						else if(mxRecTipo.CutType==CuttingType.TrasversaleP)
						{
							tipoFiglio=CuttingType.ZetaP;
							tipoFiglio2=CuttingType.ZetaP;
						}
						else if(mxRecTipo.CutType==CuttingType.ZetaP)
						{
							tipoFiglio=CuttingType.WP;
							tipoFiglio2=CuttingType.WP;
						}
						else if(mxRecTipo.CutType==CuttingType.Longitudinale)
						{
							tipoFiglio=CuttingType.Trasversale;
							tipoFiglio2=CuttingType.TrasversaleSB;
						}
						else if(mxRecTipo.CutType==CuttingType.Trasversale || mxRecTipo.CutType==CuttingType.TrasversaleSB)
						{
							tipoFiglio=CuttingType.Zeta;
							tipoFiglio2=CuttingType.Zeta;
						}
						else if(mxRecTipo.CutType==CuttingType.Zeta)
						{
							tipoFiglio=CuttingType.W;
							tipoFiglio2=CuttingType.W;
						}
						else if(mxRecTipo.CutType==CuttingType.WP || mxRecTipo.CutType==CuttingType.W)
						{
							bCercaFigli=false;
						}
						else
						{
							bTaglioValido=false;
							bCercaFigli=false;
						}
						if(bCercaFigli)
						{
							// A record has a child when any record sharing its AG_nIndiceTagli is
							// immediately followed in prev._mxExec by a child type; the record
							// itself counts as one of those. For example, a Longitudinale at list
							// position 4 followed by a TrasversaleSB at position 5 has a child. A
							// match in the last position has no successor, so the search stops
							// there.
							for(int nSucc=0;nSucc<prev._mxExec.Count;nSucc++)
							{
								if(mxRecTipo.AG_nIndiceTagli==prev._mxExec[nSucc].AG_nIndiceTagli)
								{
									if(nSucc+1>=prev._mxExec.Count)
									{
										break;
									}
									if(prev._mxExec[nSucc+1].CutType==tipoFiglio || prev._mxExec[nSucc+1].CutType==tipoFiglio2)
									{
										bSenzaFigli=false;
										break;
									}
								}
							}
						}

						// Only valid cuts with a child are cleared. W, WP and types missing from
						// the table keep whatever labels they had.
						if(bTaglioValido && !bSenzaFigli)
						{
							if(mxRecTipo.AG_aLabel!=null)
							{
								mxRecTipo.AG_aLabel.Clear();
							}
							mxRecTipo.nEtichetta=0;
						}
					}

					//Elimina i pezzi che non corrispondono a nessun taglio finale
					if(AG_aPezzi!=null && AG_aPezzi.Count>=1)
					{
						// Step three walks AG_aPezzi backwards so that RemoveAt does not shift
						// entries still to be visited. A piece survives when its sizes, in either
						// orientation, equal the rounded size text of a piece on some final cut or
						// of a labeled piece on another record. Otherwise it is removed, together
						// with its grid labels.
						for(int nPez=AG_aPezzi.Count-1;nPez>=0;nPez--)
						{
							Editor.stPezzo strPezCfr=(Editor.stPezzo)AG_aPezzi[nPez];
							bool bDaEliminare=true;
							foreach(MxRecord mxRecTipo in prev._mxExec)
							{
								//Tipo di taglio e presenza di tagli successivi
								bool bSenzaFigli=true;
								bool bTaglioValido=true;
								bool bCercaFigli=true;
								CuttingType tipoFiglio=CuttingType.LongitudinaleP;
								CuttingType tipoFiglio2=CuttingType.LongitudinaleP;
								if(mxRecTipo.CutType==CuttingType.Pretaglio)
								{
									tipoFiglio=CuttingType.LongitudinaleP;
									tipoFiglio2=CuttingType.LongitudinaleP;
								}
								else if(mxRecTipo.CutType==CuttingType.LongitudinaleP)
								{
									tipoFiglio=CuttingType.TrasversaleP;
									tipoFiglio2=CuttingType.TrasversaleP;
								}
								else if(mxRecTipo.CutType==CuttingType.TrasversaleP)
								{
									tipoFiglio=CuttingType.ZetaP;
									tipoFiglio2=CuttingType.ZetaP;
								}
								else if(mxRecTipo.CutType==CuttingType.ZetaP)
								{
									tipoFiglio=CuttingType.WP;
									tipoFiglio2=CuttingType.WP;
								}
								else if(mxRecTipo.CutType==CuttingType.Longitudinale)
								{
									tipoFiglio=CuttingType.Trasversale;
									tipoFiglio2=CuttingType.TrasversaleSB;
								}
								else if(mxRecTipo.CutType==CuttingType.Trasversale || mxRecTipo.CutType==CuttingType.TrasversaleSB)
								{
									tipoFiglio=CuttingType.Zeta;
									tipoFiglio2=CuttingType.Zeta;
								}
								else if(mxRecTipo.CutType==CuttingType.Zeta)
								{
									tipoFiglio=CuttingType.W;
									tipoFiglio2=CuttingType.W;
								}
								else if(mxRecTipo.CutType==CuttingType.WP || mxRecTipo.CutType==CuttingType.W)
								{
									bCercaFigli=false;
								}
								else
								{
									bTaglioValido=false;
									bCercaFigli=false;
								}
								if(bCercaFigli)
								{
									for(int nSucc=0;nSucc<prev._mxExec.Count;nSucc++)
									{
										if(mxRecTipo.AG_nIndiceTagli==prev._mxExec[nSucc].AG_nIndiceTagli)
										{
											if(nSucc+1>=prev._mxExec.Count)
											{
												break;
											}
											if(prev._mxExec[nSucc+1].CutType==tipoFiglio || prev._mxExec[nSucc+1].CutType==tipoFiglio2)
											{
												bSenzaFigli=false;
												break;
											}
										}
									}
								}

								if(bSenzaFigli && bTaglioValido)
								{
									// For final cuts, every piece is compared. A blank or "0" size
									// on the list entry first takes the cut piece's size, so an
									// entry with no sizes matches the first final-cut piece it
									// meets. The comparison is on text, so "600" and "600.0" do
									// not match.
									foreach(Piece pieceCfr in mxRecTipo.PieceOk)
									{
										string sDimX=Math.Round(pieceCfr.XMax-pieceCfr.XMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
										string sDimY=Math.Round(pieceCfr.YMax-pieceCfr.YMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
										if(strPezCfr.AG_sLunghezza=="" || strPezCfr.AG_sLunghezza=="0")
										{
											strPezCfr.AG_sLunghezza=sDimX;
										}
										if(strPezCfr.AG_sAltezza=="" || strPezCfr.AG_sAltezza=="0")
										{
											strPezCfr.AG_sAltezza=sDimY;
										}
										if((strPezCfr.AG_sLunghezza==sDimX && strPezCfr.AG_sAltezza==sDimY) || (strPezCfr.AG_sLunghezza==sDimY && strPezCfr.AG_sAltezza==sDimX))
										{
											bDaEliminare=false;
											break;
										}
									}
								}
								else if(mxRecTipo.nEtichetta>=1 && mxRecTipo.AG_aLabel!=null)
								{
									// This branch covers records that are not final but still
									// carry labels; step two clears only valid cuts with a child.
									// Each label's piece is found by id. A label whose id matches
									// no piece leaves both sizes empty, and then it can only match
									// an entry whose sizes are both empty.
									for(int nLab=0;nLab<mxRecTipo.AG_aLabel.Count;nLab++)
									{
										Editor.stEtichetta strEtich=(Editor.stEtichetta)mxRecTipo.AG_aLabel[nLab];
										string sDimX="";
										string sDimY="";
										foreach(Piece pieceCfr in mxRecTipo.PieceOk)
										{
											if(pieceCfr._sID==strEtich.AG_sId)
											{
												sDimX=Math.Round(pieceCfr.XMax-pieceCfr.XMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
												sDimY=Math.Round(pieceCfr.YMax-pieceCfr.YMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
												break;
											}
										}
										if((strPezCfr.AG_sLunghezza==sDimX && strPezCfr.AG_sAltezza==sDimY) || (strPezCfr.AG_sLunghezza==sDimY && strPezCfr.AG_sAltezza==sDimX))
										{
											bDaEliminare=false;
											break;
										}
									}
								}
								if(!bDaEliminare)
								{
									break;
								}
							}
							// A piece is dropped only when no record in the whole list kept it.
							// The first match ends the search over records.
							if(bDaEliminare)
							{
								// Removing a piece also clears column 3's Tag on every grid row
								// except the last, wherever that Tag names the piece's code. The
								// whole Tag string is emptied, including labels for other codes on
								// the same row.
								AG_aPezzi.RemoveAt(nPez);
								for(int nRiga=0;nRiga<grdTagli.Rows.Count-1;nRiga++)
								{
									if(grdTagli.Rows[nRiga].Cells[3].Tag!=null)
									{
										// The Tag is read as code;id;repetition triplets. For
										// example, "P1;0101;1;P2;0102;2" splits into 6 parts,
										// which gives 2 labels, and leftover parts beyond a full
										// triplet are ignored. A repetition that is not numeric
										// makes Convert.ToInt32 throw into the outer catch.
										string[] aEtichette=grdTagli.Rows[nRiga].Cells[3].Tag.ToString().Split(';');
										int nNumEtichette=aEtichette.Length/3;
										for(int nEt=0;nEt<nNumEtichette;nEt++)
										{
											Editor.stEtichetta strEtichGrid=new Editor.stEtichetta();
											strEtichGrid.Resetta();
											strEtichGrid.AG_sCodice=aEtichette[nEt*3];
											strEtichGrid.AG_sId=aEtichette[1+nEt*3];
											strEtichGrid.AG_nRip=System.Convert.ToInt32(aEtichette[2+nEt*3]);
											if(strPezCfr.AG_sCodice==strEtichGrid.AG_sCodice)
											{
												grdTagli.Rows[nRiga].Cells[3].Tag="";
												break;
											}
										}
									}
								}
							}
						}
					}

					//Assegna le etichette ai tagli finali
					for(int nRec=0;nRec<prev._mxExec.Count;nRec++)
					{
						// Step four gives every piece on a final cut a label with repetition 1,
						// its piece id and its exact sizes. The code comes from a matching
						// AG_aPezzi entry. When no entry has the same sizes, a new piece is
						// created under the first free "P" code.
						MxRecord mxRecTipo=prev._mxExec[nRec];
						//Tipo di taglio e presenza di tagli successivi
						bool bSenzaFigli=true;
						bool bTaglioValido=true;
						bool bCercaFigli=true;
						CuttingType tipoFiglio=CuttingType.LongitudinaleP;
						CuttingType tipoFiglio2=CuttingType.LongitudinaleP;
						if(mxRecTipo.CutType==CuttingType.Pretaglio)
						{
							tipoFiglio=CuttingType.LongitudinaleP;
							tipoFiglio2=CuttingType.LongitudinaleP;
						}
						else if(mxRecTipo.CutType==CuttingType.LongitudinaleP)
						{
							tipoFiglio=CuttingType.TrasversaleP;
							tipoFiglio2=CuttingType.TrasversaleP;
						}
						else if(mxRecTipo.CutType==CuttingType.TrasversaleP)
						{
							tipoFiglio=CuttingType.ZetaP;
							tipoFiglio2=CuttingType.ZetaP;
						}
						else if(mxRecTipo.CutType==CuttingType.ZetaP)
						{
							tipoFiglio=CuttingType.WP;
							tipoFiglio2=CuttingType.WP;
						}
						else if(mxRecTipo.CutType==CuttingType.Longitudinale)
						{
							tipoFiglio=CuttingType.Trasversale;
							tipoFiglio2=CuttingType.TrasversaleSB;
						}
						else if(mxRecTipo.CutType==CuttingType.Trasversale || mxRecTipo.CutType==CuttingType.TrasversaleSB)
						{
							tipoFiglio=CuttingType.Zeta;
							tipoFiglio2=CuttingType.Zeta;
						}
						else if(mxRecTipo.CutType==CuttingType.Zeta)
						{
							tipoFiglio=CuttingType.W;
							tipoFiglio2=CuttingType.W;
						}
						else if(mxRecTipo.CutType==CuttingType.WP || mxRecTipo.CutType==CuttingType.W)
						{
							bCercaFigli=false;
						}
						else
						{
							bTaglioValido=false;
							bCercaFigli=false;
						}
						if(bCercaFigli)
						{
							for(int nSucc=0;nSucc<prev._mxExec.Count;nSucc++)
							{
								if(mxRecTipo.AG_nIndiceTagli==prev._mxExec[nSucc].AG_nIndiceTagli)
								{
									if(nSucc+1>=prev._mxExec.Count)
									{
										break;
									}
									if(prev._mxExec[nSucc+1].CutType==tipoFiglio || prev._mxExec[nSucc+1].CutType==tipoFiglio2)
									{
										bSenzaFigli=false;
										break;
									}
								}
							}
						}

						if(bSenzaFigli && bTaglioValido)
						{
							foreach(Piece pieceLab in mxRecTipo.PieceOk)
							{
								// Rounded text sizes are used for matching against the list. The
								// exact double extents are kept on the label in AG_dDimX and
								// AG_dDimY.
								string sDimX=Math.Round(pieceLab.XMax-pieceLab.XMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
								string sDimY=Math.Round(pieceLab.YMax-pieceLab.YMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
								Editor.stEtichetta strEtichNuova=new Editor.stEtichetta();
								strEtichNuova.Resetta();
								strEtichNuova.AG_sId=pieceLab._sID;
								strEtichNuova.AG_nRip=1;
								strEtichNuova.AG_dDimX=pieceLab.XMax-pieceLab.XMin;
								strEtichNuova.AG_dDimY=pieceLab.YMax-pieceLab.YMin;
								if(AG_aPezzi==null)
								{
									AG_aPezzi=new ArrayList();
								}
								for(int nPez=0;nPez<AG_aPezzi.Count;nPez++)
								{
									Editor.stPezzo strPezCfr=(Editor.stPezzo)AG_aPezzi[nPez];
									// The loop does not stop at the first match. When several list
									// entries share the sizes, in either orientation, the last
									// one's code is used.
									if((strPezCfr.AG_sLunghezza==sDimX && strPezCfr.AG_sAltezza==sDimY) || (strPezCfr.AG_sLunghezza==sDimY && strPezCfr.AG_sAltezza==sDimX))
									{
										strEtichNuova.AG_sCodice=strPezCfr.AG_sCodice;
									}
								}
								Editor.stPezzo strPezNuovo=new Editor.stPezzo();
								strPezNuovo.Resetta();
								bool bPezzoNuovo=false;
								// When no code was found, the new code is the lowest n from 1 that
								// no entry uses as "P"+n. For example, with P1, P2 and P4 in the
								// list, the new piece gets P3. Each candidate scans the whole
								// list.
								if(strEtichNuova.AG_sCodice=="")
								{
									//Primo codice libero
									for(int nProg=1;nProg<10000000;nProg++)
									{
										bool bEsiste=false;
										for(int nPezEs=0;nPezEs<AG_aPezzi.Count;nPezEs++)
										{
											if(((Editor.stPezzo)AG_aPezzi[nPezEs]).AG_sCodice=="P"+nProg.ToString())
											{
												bEsiste=true;
												break;
											}
										}
										if(!bEsiste)
										{
											strPezNuovo.AG_sCodice="P"+nProg.ToString();
											break;
										}
									}
									strPezNuovo.AG_sLunghezza=sDimX;
									strPezNuovo.AG_sAltezza=sDimY;
									if(AG_aPezzi==null)
									{
										AG_aPezzi=new ArrayList();
									}
									strEtichNuova.AG_sCodice=strPezNuovo.AG_sCodice;
									bPezzoNuovo=true;
								}
								// A label is added only when the record has no label with the same
								// piece id yet, so repeated saves do not duplicate labels. A newly
								// coded piece joins AG_aPezzi only together with its label, and
								// RicreaEtichette is called just before each such add.
								if(mxRecTipo.AG_aLabel==null)
								{
									mxRecTipo.AG_aLabel=new ArrayList();
								}
								bool bEtichPresente=false;
								for(int nLab=0;nLab<mxRecTipo.AG_aLabel.Count;nLab++)
								{
									Editor.stEtichetta strEtich=(Editor.stEtichetta)mxRecTipo.AG_aLabel[nLab];
									if(strEtichNuova.AG_sId==strEtich.AG_sId)
									{
										bEtichPresente=true;
										break;
									}
								}
								if(!bEtichPresente)
								{
									RicreaEtichette();
									mxRecTipo.AG_aLabel.Add(strEtichNuova);
									if(bPezzoNuovo)
									{
										AG_aPezzi.Add(strPezNuovo);
									}
								}
								// nEtichetta is set to 1 for every final cut that has at least one
								// piece, whether or not a label was added on this call.
								mxRecTipo.nEtichetta=1;
							}
						}
					}

					//Aggiunge all'elenco i pezzi delle etichette mancanti
					foreach(MxRecord mxRecTipo in prev._mxExec)
					{
						// Step five makes sure every label code on a labeled record exists in
						// AG_aPezzi. A missing code is added with the sizes of the piece whose id
						// matches the label.
						if(mxRecTipo.nEtichetta>=1)
						{
							bool bPezzoPresente=false;
							if(mxRecTipo.AG_aLabel!=null)
							{
								for(int nLab=0;nLab<mxRecTipo.AG_aLabel.Count;nLab++)
								{
									Editor.stEtichetta strEtich=(Editor.stEtichetta)mxRecTipo.AG_aLabel[nLab];
									// The sizes start at "0". The piece loop overwrites them for
									// each piece and stops on the id match. If no id matches, the
									// last piece's sizes remain; if the record has no pieces, both
									// stay "0".
									string sDimX="0";
									string sDimY="0";
									bPezzoPresente=false;
									foreach(Piece pieceLab in mxRecTipo.PieceOk)
									{
										sDimX=Math.Round(pieceLab.XMax-pieceLab.XMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
										sDimY=Math.Round(pieceLab.YMax-pieceLab.YMin,BeamMainForm1.AG_nDecimaliDouble).ToString();
										if(pieceLab._sID==strEtich.AG_sId)
										{
											break;
										}
									}
									for(int nPez=0;nPez<AG_aPezzi.Count;nPez++)
									{
										Editor.stPezzo strPezCfr=(Editor.stPezzo)AG_aPezzi[nPez];
										if(strEtich.AG_sCodice==strPezCfr.AG_sCodice)
										{
											bPezzoPresente=true;
											break;
										}
									}
									if(!bPezzoPresente)
									{
										Editor.stPezzo strPezNuovo=new Editor.stPezzo();
										strPezNuovo.Resetta();
										strPezNuovo.AG_sCodice=strEtich.AG_sCodice;
										strPezNuovo.AG_sLunghezza=sDimX;
										strPezNuovo.AG_sAltezza=sDimY;
										if(AG_aPezzi==null)
										{
											AG_aPezzi=new ArrayList();
										}
										AG_aPezzi.Add(strPezNuovo);
									}
								}
							}
						}
					}
					// VerificaEtichetteDoppie runs once after all five steps, on the lists as they
					// now stand and before anything is written.
					VerificaEtichetteDoppie();
				}

				//Aggiorna le quantità dei pezzi ottimizzati
				if(BeamMainForm1.AG_bRicorsivo && AG_aPezziOttimizzati!=null)
				{
					// This block needs only AG_bRicorsivo and a non-null AG_aPezziOttimizzati, so
					// it runs on both passes. Each optimized entry with the same code as a listed
					// piece is compared on net size. Every size and border field involved must
					// parse as a number, or the outer catch ends the save.
					for(int nPez=0;nPez<AG_aPezzi.Count;nPez++)
					{
						Editor.stPezzo strPezCfr=(Editor.stPezzo)AG_aPezzi[nPez];
						for(int nOtt=0;nOtt<AG_aPezziOttimizzati.Count;nOtt++)
						{
							Editor.stPezzoOttimizzato strOttim=(Editor.stPezzoOttimizzato)AG_aPezziOttimizzati[nOtt];
							if(strPezCfr.AG_sCodice==strOttim.AG_sCodice)
							{
								double dLungPez=Math.Round(System.Convert.ToDouble(strPezCfr.AG_sLunghezza),BeamMainForm1.AG_nDecimaliDouble);
								// Net size subtracts the borders. For example, length 600 with
								// right and left borders 2 and 2 gives 596, and height 400 with
								// top and bottom 1 and 1 gives 398. A piece of 596 x 398, or 398 x
								// 596, then matches through Funzioni.Uguale with 0.001.
								double dLungOtt=Math.Round(System.Convert.ToDouble(strOttim.AG_sLunghezza)-System.Convert.ToDouble(strOttim.AG_sBordoDestro)-System.Convert.ToDouble(strOttim.AG_sBordoSinistro),BeamMainForm1.AG_nDecimaliDouble);
								double dAltOtt=Math.Round(System.Convert.ToDouble(strOttim.AG_sAltezza)-System.Convert.ToDouble(strOttim.AG_sBordoSuperiore)-System.Convert.ToDouble(strOttim.AG_sBordoInferiore),BeamMainForm1.AG_nDecimaliDouble);
								if((Funzioni.Uguale(dLungPez,dLungOtt,0.001) && Funzioni.Uguale(Math.Round(System.Convert.ToDouble(strPezCfr.AG_sAltezza),BeamMainForm1.AG_nDecimaliDouble),dAltOtt,0.001)) ||
									(Funzioni.Uguale(dLungPez,dAltOtt,0.001) && Funzioni.Uguale(Math.Round(System.Convert.ToDouble(strPezCfr.AG_sAltezza),BeamMainForm1.AG_nDecimaliDouble),dLungOtt,0.001)))
								{
									// Only matching entries are set to 1 and written back. Entries
									// that do not match keep the quantity they already had.
									strOttim.AG_nQuantitaOttim=1;
									AG_aPezziOttimizzati[nOtt]=strOttim;
								}
							}
						}
					}
				}
	
				//Elenco pezzi
				string sBordo1="";
				string sBordo2="";
				string sBordo3="";
				string sBordo4="";
				string sMatBordo1="";
				string sMatBordo2="";
				string sMatBordo3="";
				string sMatBordo4="";
				int nPosSep=0; 
				// PIECESLIST is always appended, and it is empty when AG_aPezzi is null or has no
				// entries. Each PIECE carries, in list order, Code, L, H, Prog, Descr, Mat, four
				// edge pairs, Client, Csv and Param1 to Param15.
				xmlElemChild = xmlBeamBoardXML.CreateElement("PIECESLIST");
				if(AG_aPezzi!=null && AG_aPezzi.Count >= 1)
				{
					for(int i=0;i<AG_aPezzi.Count;i++)
					{
						Editor.stPezzo strPez;
						strPez=(Editor.stPezzo)AG_aPezzi[i];
						xmlChild = xmlBeamBoardXML.CreateElement("PIECE");
						
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
						xmlAttrChild.Value = strPez.AG_sCodice;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("L");
						xmlAttrChild.Value = strPez.AG_sLunghezza;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("H");
						xmlAttrChild.Value = strPez.AG_sAltezza;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Prog");
						xmlAttrChild.Value = strPez.AG_sProg;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Descr");
						xmlAttrChild.Value = strPez.AG_sDescr;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Mat");
						xmlAttrChild.Value = strPez.AG_sMateriale;
						xmlChild.Attributes.Append(xmlAttrChild);
						//Bordo1
						sBordo1="";
						sMatBordo1="";
						// Edge text that contains " -" is split at its first occurrence. The part
						// after the separator becomes MatEdge1 and the part before becomes
						// ThickEdge1, with no trimming. For example, "0.4 -ABS" gives MatEdge1
						// "ABS" and ThickEdge1 "0.4", while "0.4 - ABS" gives " ABS". Without the
						// separator, the material text and AG_sSpesBordo1 are written as they are.
						// Edges 2 to 4 follow the same rule.
						nPosSep=strPez.AG_sMatBordo1.IndexOf(" -");
						if(nPosSep>=0)
						{
							sBordo1=strPez.AG_sMatBordo1.Substring(nPosSep+" -".Length);
							sMatBordo1=strPez.AG_sMatBordo1.Substring(0,nPosSep);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge1");
							xmlAttrChild.Value = sBordo1;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge1");
							xmlAttrChild.Value = sMatBordo1;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						else
						{
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge1");
							xmlAttrChild.Value = strPez.AG_sMatBordo1;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge1");
							xmlAttrChild.Value = strPez.AG_sSpesBordo1;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						
						//Bordo2
						sBordo2="";
						sMatBordo2="";
						nPosSep=strPez.AG_sMatBordo2.IndexOf(" -");
						if(nPosSep>=0)
						{
							sBordo2=strPez.AG_sMatBordo2.Substring(nPosSep+" -".Length);
							sMatBordo2=strPez.AG_sMatBordo2.Substring(0,nPosSep);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge2");
							xmlAttrChild.Value = sBordo2;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge2");
							xmlAttrChild.Value = sMatBordo2;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						else
						{
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge2");
							xmlAttrChild.Value = strPez.AG_sMatBordo2;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge2");
							xmlAttrChild.Value = strPez.AG_sSpesBordo2;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						
						//Bordo3
						sBordo3="";
						sMatBordo3="";
						nPosSep=strPez.AG_sMatBordo3.IndexOf(" -");
						if(nPosSep>=0)
						{
							sBordo3=strPez.AG_sMatBordo3.Substring(nPosSep+" -".Length);
							sMatBordo3=strPez.AG_sMatBordo3.Substring(0,nPosSep);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge3");
							xmlAttrChild.Value = sBordo3;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge3");
							xmlAttrChild.Value = sMatBordo3;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						else
						{
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge3");
							xmlAttrChild.Value = strPez.AG_sMatBordo3;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge3");
							xmlAttrChild.Value = strPez.AG_sSpesBordo3;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						
						//Bordo4
						sBordo4="";
						sMatBordo4="";
						nPosSep=strPez.AG_sMatBordo4.IndexOf(" -");
						if(nPosSep>=0)
						{
							sBordo4=strPez.AG_sMatBordo4.Substring(nPosSep+" -".Length);
							sMatBordo4=strPez.AG_sMatBordo4.Substring(0,nPosSep);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge4");
							xmlAttrChild.Value = sBordo4;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge4");
							xmlAttrChild.Value = sMatBordo4;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						else
						{
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("MatEdge4");
							xmlAttrChild.Value = strPez.AG_sMatBordo4;
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ThickEdge4");
							xmlAttrChild.Value = strPez.AG_sSpesBordo4;
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Client");
						xmlAttrChild.Value = strPez.AG_sCliente;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Csv");
						// A non-empty sFileCsv replaces every piece's own Csv value. The recursive
						// call passes "", so on that pass each piece keeps its AG_sCsv.
						if(sFileCsv!="")
						{
							xmlAttrChild.Value = sFileCsv;
						}
						else
						{
							xmlAttrChild.Value = strPez.AG_sCsv;
						}
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param1");
						xmlAttrChild.Value = strPez.AG_sParam1;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param2");
						xmlAttrChild.Value = strPez.AG_sParam2;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param3");
						xmlAttrChild.Value = strPez.AG_sParam3;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param4");
						xmlAttrChild.Value = strPez.AG_sParam4;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param5");
						xmlAttrChild.Value = strPez.AG_sParam5;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param6");
						xmlAttrChild.Value = strPez.AG_sParam6;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param7");
						xmlAttrChild.Value = strPez.AG_sParam7;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param8");
						xmlAttrChild.Value = strPez.AG_sParam8;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param9");
						xmlAttrChild.Value = strPez.AG_sParam9;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param10");
						xmlAttrChild.Value = strPez.AG_sParam10;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param11");
						xmlAttrChild.Value = strPez.AG_sParam11;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param12");
						xmlAttrChild.Value = strPez.AG_sParam12;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param13");
						xmlAttrChild.Value = strPez.AG_sParam13;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param14");
						xmlAttrChild.Value = strPez.AG_sParam14;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Param15");
						xmlAttrChild.Value = strPez.AG_sParam15;
						xmlChild.Attributes.Append(xmlAttrChild);
						xmlElemChild.AppendChild(xmlChild);
					}
	
				}
				xmlNode.AppendChild(xmlElemChild);
	
				// The holders are cleared before the DRAW section. The loop below fills them anew
				// as stripes and elements open.
				xmlElemChild = null;
				xmlAttrChild = null;
				xmlElemChild2 = null;
				xmlElemChild3 = null;
				xmlElemChild4 = null;
				
				int nNumPanel=1;
				int nS=1;
				int nT=1;
				int nQ=1;
				int nR=1;
				// nTagliBiche receives a count from ScriveID, which gets the document, the root
				// and both size strings by reference. In Program.AG_bBeamBoardStandUp mode, any
				// count above zero stops the save at the end.
				int nTagliBiche=0;

				//Ciclo gestisci Id
				ScriveID(ref xmlBeamBoardXML,ref xmlNode,ref sLungh,ref sAlt,out nTagliBiche);

				//Creo la sezione di disegno
				XmlElement xmlDrawing = xmlBeamBoardXML.CreateElement("DRAW");
				
				//Dimensioni
				xmlRecord = xmlBeamBoardXML.CreateElement("DIM");
				// DRAW starts with its own DIM, DIMTRIMS and DATA, built from the same values as
				// the header. L and H here use sLungh and sAlt as ScriveID left them.
				xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
				xmlAttr.Value = sLungh;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
				xmlAttr.Value = sAlt;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("T");
				xmlAttr.Value = sSpes;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlDrawing.AppendChild(xmlRecord);

				//Rifili
				xmlRecord = xmlBeamBoardXML.CreateElement("DIMTRIMS");
				xmlAttr = xmlBeamBoardXML.CreateAttribute("PreCut");
				xmlAttr.Value = sRif1;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("LongCut");
				xmlAttr.Value = sRif2;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("TransvCut");
				xmlAttr.Value = sRif3;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("ZCut");
				xmlAttr.Value = sRif4;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlDrawing.AppendChild(xmlRecord);

				//Dati pannello
				xmlRecord = xmlBeamBoardXML.CreateElement("DATA");
				xmlAttr = xmlBeamBoardXML.CreateAttribute("NumRepPan");
				if(bOttimizzazione==true)
				{
					xmlAttr.Value = nNumPann.ToString();
				}
				else
				{
					xmlAttr.Value = sNRip;
				}
				xmlRecord.Attributes.Append(xmlAttr);
				
				xmlAttr = xmlBeamBoardXML.CreateAttribute("Rep");
				if(bOttimizzazione==true)
				{
					xmlAttr.Value = nNumRipet.ToString();
				}
				else
				{
					xmlAttr.Value = AG_sRipetizioniPann;
				}
				xmlRecord.Attributes.Append(xmlAttr);
				
				xmlAttr = xmlBeamBoardXML.CreateAttribute("CutSpeed");
				xmlAttr.Value = sVelTaglio;
				xmlRecord.Attributes.Append(xmlAttr);
				
				xmlAttr = xmlBeamBoardXML.CreateAttribute("StripesSeq");
				xmlAttr.Value = sStriInitXml;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("NoOverlap");
				xmlAttr.Value = sContOverlapXml;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("RearTrim");
				xmlAttr.Value = sScartCoda;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("RepCuts");
				xmlAttr.Value = sCancellaTaglioRip;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlAttr = xmlBeamBoardXML.CreateAttribute("Optim");
				xmlAttr.Value = BeamMainForm1.AG_sOptim;
				xmlRecord.Attributes.Append(xmlAttr);
				xmlDrawing.AppendChild(xmlRecord);

	
				xmlElemChild = null;
				xmlAttrChild = null;
				xmlElemChild2 = null;
				xmlElemChild3 = null;
				xmlElemChild4 = null;
				
				//Dichiarazione variabili funzionamento ciclo sotto
				string sErrore="";
				// sErrore is filled through Funzioni.RisorsaStringa with 65 and the current
				// AG_sLingua. The text is shown only if the save is stopped at the end, where 324
				// replaces it when the count is exactly one.
				Funzioni.RisorsaStringa(65,BeamMainForm1.AG_sLingua,out sErrore);
				// bCambioSezione becomes true after a piece of type Pretaglio, LongitudinaleP,
				// TrasversaleP, ZetaP or WP. The next Longitudinale, Trasversale, TrasversaleSB,
				// Zeta or W then opens a new remainder PANEL instead of nesting inside the current
				// one.
				bool bCambioSezione=false;
				// nNumPanel is the next panel number, nT the next stripe in the panel, nS the next
				// element in the stripe, nQ the next Z element and nR the next W element. Each
				// counter steps by the record's Rep, and opening a parent resets the counters
				// below it to 1. A node's ID joins each parent's counter minus one with the node's
				// own counter, each padded to two digits.
				nNumPanel=1;
				nS=1;
				nT=1;
				nQ=1;
				nR=1;
				// nLarghezzaTot sums the lengths of pre-cut panels and pieceless panels written so
				// far. A remainder panel's L is the sheet length minus this sum. For example,
				// sLungh 2800 with pre-cuts of 1000 and 600 gives a remainder of 1200.
				double nLarghezzaTot=0;
				// nCont counts the pieces written across all records. While it is 0, the first
				// longitudinal, transverse, Z or W record opens panel "01" itself, because no
				// Pretaglio came first.
				int nCont=0;

				// Records are handled in list order, and the nesting relies on that order. An
				// element needs a stripe before it, a Z element needs an element, and a W element
				// needs a Z. A record whose parent holder is still null throws, which ends in the
				// catch with no file saved.
				for(int i=0;i < prev._mxExec.Count;i++)
				{
					MxRecord mxRecord=new MxRecord();
					mxRecord=prev._mxExec[i];
					//Per ogni record del Tube controllo se crearlo o meno
					int nCountPiece=0;
					// Only the first piece that is not a groove piece (AG_bSolchi) produces nodes
					// for a record; nCountPiece ends the loop after it. A record whose pieces are
					// all groove pieces writes nothing here and does not count as pieceless.
					foreach(Piece currPiece in mxRecord.PieceOk)
					{
						if(currPiece.AG_bSolchi)
							continue;

						if(nCountPiece>0)
							break;
						
						// A Pretaglio closes the open panel by appending it to DRAW, unless
						// nNumPanel is still 1. It then opens a new PANEL sized from the piece,
						// and its grooves, window and label attach directly to that panel.
						if(mxRecord.CutType==CuttingType.Pretaglio)
						{
							if(nNumPanel>1)
							{
								//La chiudo se non è prima
								xmlDrawing.AppendChild(xmlRecord);
							}
		
							//NUOVO PANNELLO
							//PannelloXML
							xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
							
							xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
							xmlAttr.Value = mxRecord.sID;
							// The ID written is nNumPanel padded to two digits, so 3 becomes "03".
							// sID takes that value for the label search below.
							xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
							sID = xmlAttr.Value;
							xmlRecord.Attributes.Append(xmlAttr);
							xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
							// REP comes from the record's Rep, and nNumPanel then jumps by Rep.
							// For example, a first pre-cut with Rep 3 is "01", and the next panel
							// gets "04".
							xmlAttr.Value = System.Convert.ToString(mxRecord.Rep);
							xmlRecord.Attributes.Append(xmlAttr);
							
							xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
							xmlAttr.Value = Math.Round((currPiece.XMax-currPiece.XMin),BeamMainForm1.AG_nDecimaliDouble).ToString();
							// The piece length, made positive with Math.Abs, adds to
							// nLarghezzaTot, which later sizes remainder panels.
							nLarghezzaTot=nLarghezzaTot+System.Math.Abs(currPiece.XMax-currPiece.XMin);
							xmlRecord.Attributes.Append(xmlAttr);
							xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
							xmlAttr.Value = Math.Round((currPiece.YMax-currPiece.YMin),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlRecord.Attributes.Append(xmlAttr);
							
							nR=1;
							nS=1;
							nT=1;
							nQ=1;
							
							nNumPanel=nNumPanel+mxRecord.Rep;

							// Each stRecord whose AG_nSolco is 1 or more becomes a GROOVE child of
							// the node being written, and entries at 0 or below are skipped.
							// AutoCorr is added after the GROOVE has been appended; it still
							// appears in the output because the appended node is the same object.
							if (mxRecord.AG_aRecord!=null)
							{
								for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
								{
									frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
									currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
									if (currRecordX.AG_nSolco>=1)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
										xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
										xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
										xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
										xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
										xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
										xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
										xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
										xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
										xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
										xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
										xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
										xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
										xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
										xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlRecord.AppendChild(xmlChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
										xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
									}
								}
							}
							// A WINDOW child is written when nFinestra is 1 or more. Each field is
							// written with ToString, so doubles follow the current culture and
							// flags appear as "True" or "False".
							if (mxRecord.nFinestra>=1)
							{
								xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
								xmlAttrChild.Value =mxRecord.nFinestra.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
								xmlAttrChild.Value =mxRecord.dQIn.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
								xmlAttrChild.Value =mxRecord.dQFin.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
								xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
								xmlAttrChild.Value =mxRecord.dAlt.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
								xmlAttrChild.Value =mxRecord.dCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
								xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
								xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
								xmlAttrChild.Value =mxRecord.dLungBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
								xmlAttrChild.Value =mxRecord.dAltBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlRecord.AppendChild(xmlChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
								xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
							}
							// Only the first label whose id equals the ID just written becomes a
							// LABEL with Code and Rep. Other labels on the record are not written
							// for this node.
							if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
							{
								for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
								{
									Editor.stEtichetta strEtichette=new Editor.stEtichetta();
									strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
									if(strEtichette.AG_sId==sID)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
										xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
										xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlRecord.AppendChild(xmlChild);
										break;
									}
								}
							}
							//FINE PannelloXML
						}
						else if(mxRecord.CutType==CuttingType.Longitudinale || mxRecord.CutType==CuttingType.LongitudinaleP)
						{
							// A longitudinal cut opens a new panel only for the very first written
							// piece, or for a plain Longitudinale right after a P cut. The panel
							// ID is "01" while nNumPanel is 1 and its padded value otherwise, and
							// REP is always 1.
							if((nCont==0) || (mxRecord.CutType==CuttingType.Longitudinale && bCambioSezione==true))
							{
								if(nNumPanel>1)
								{
									//La chiudo se non è prima
									xmlDrawing.AppendChild(xmlRecord);
								}
			
								//NUOVO PANNELLO
								//PannelloXML
								xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
								xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
								xmlAttr.Value = "01";
								if(nNumPanel>1)
								{
									xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');

								}
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
								xmlAttr.Value = System.Convert.ToString(1);
								xmlRecord.Attributes.Append(xmlAttr);
								//Calcolo la dimensione del pannello in base al pezzo precedente
								xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
								// The remainder length is sLungh minus nLarghezzaTot, so sLungh
								// must parse as a number. For example, after pre-cuts of 1000 and
								// 600 on a 2800 sheet the panel has L 1200, and H is sAlt as text.
								xmlAttr.Value = Math.Round(System.Convert.ToDouble(sLungh)-nLarghezzaTot,BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
								xmlAttr.Value = sAlt;
								xmlRecord.Attributes.Append(xmlAttr);

								nR=1;
								nS=1;
								nT=1;
								nQ=1;

								// Here nNumPanel steps by 1, not by Rep. Clearing bCambioSezione
								// lets the records that follow nest in this panel.
								nNumPanel++;
								bCambioSezione=false;
							}
							// When this panel already has a stripe (nT above 1), the previous
							// stripe is re-appended to the panel if it has elements, and the panel
							// is re-appended to DRAW. AppendChild on a node already in the tree
							// moves it instead of copying it, so these calls only reorder nodes
							// and each node still appears once.
							if(nT>1)
							{
								if(nS>1)
								{
									xmlRecord.AppendChild(xmlElemChild);
								}
								xmlDrawing.AppendChild(xmlRecord);
							}
							//StriscXML
							if(mxRecord.CutType==CuttingType.Longitudinale)
							{
								// Longitudinale and LongitudinaleP both produce a STRIPE.
								xmlElemChild = xmlBeamBoardXML.CreateElement("STRIPE");
							}
							else if(mxRecord.CutType==CuttingType.LongitudinaleP)
							{
								xmlElemChild = xmlBeamBoardXML.CreateElement("STRIPE");
							}
							
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ID");
							xmlAttrChild.Value = mxRecord.sID;
							// A stripe ID joins the current panel number (nNumPanel − 1) and nT.
							// In panel 1 the first stripe is "0101", and after a stripe with Rep 2
							// the next one is "0103".
							xmlAttrChild.Value = (nNumPanel-1).ToString().PadLeft(2,'0') + nT.ToString().PadLeft(2,'0');
							sID = xmlAttrChild.Value;
							xmlElemChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("REP");
							xmlAttrChild.Value = System.Convert.ToString(mxRecord.Rep);
							xmlElemChild.Attributes.Append(xmlAttrChild);
							
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("L");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.XMax-currPiece.XMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("H");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.YMax-currPiece.YMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild.Attributes.Append(xmlAttrChild);
							// The stripe joins the panel at once and remains the current stripe
							// for the elements that follow. nS, nQ and nR reset so that the next
							// element is numbered 01.
							xmlRecord.AppendChild(xmlElemChild);
							
							nS=1;
							nQ=1;
							nR=1;
							
							nT=nT+mxRecord.Rep;

							// At this level the GROOVE, WINDOW and LABEL children go on the stripe
							// rather than the panel. The element, Z and W branches below attach
							// them in the same way to their own node.
							if (mxRecord.AG_aRecord!=null)
							{
								for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
								{
									frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
									currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
									if (currRecordX.AG_nSolco>=1)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
										xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
										xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
										xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
										xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
										xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
										xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
										xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
										xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
										xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
										xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
										xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
										xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
										xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
										xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild.AppendChild(xmlChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
										xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
									}
								}
							}
							if (mxRecord.nFinestra>=1)
							{
								xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
								xmlAttrChild.Value =mxRecord.nFinestra.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
								xmlAttrChild.Value =mxRecord.dQIn.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
								xmlAttrChild.Value =mxRecord.dQFin.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
								xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
								xmlAttrChild.Value =mxRecord.dAlt.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
								xmlAttrChild.Value =mxRecord.dCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
								xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
								xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
								xmlAttrChild.Value =mxRecord.dLungBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
								xmlAttrChild.Value =mxRecord.dAltBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlElemChild.AppendChild(xmlChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
								xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
							}
							if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
							{
								for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
								{
									Editor.stEtichetta strEtichette=new Editor.stEtichetta();
									strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
									if(strEtichette.AG_sId==sID)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
										xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
										xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild.AppendChild(xmlChild);
										break;
									}
								}
							}
							//FINE StriscXML
						}
						else if(mxRecord.CutType==CuttingType.Trasversale || mxRecord.CutType==CuttingType.TrasversaleSB || mxRecord.CutType==CuttingType.TrasversaleP)
						{
							// Transverse cuts follow the same panel-opening rule. A Trasversale or
							// TrasversaleSB right after a P cut opens a remainder panel, while a
							// TrasversaleP opens one only when it is the first written piece.
							if(nCont==0 || (mxRecord.CutType==CuttingType.Trasversale && bCambioSezione==true) || (mxRecord.CutType==CuttingType.TrasversaleSB && bCambioSezione==true))
							{
								if(nNumPanel>1)
								{
									//La chiudo se non è prima
									xmlDrawing.AppendChild(xmlRecord);
								}
			
								//NUOVO PANNELLO
								//PannelloXML
								xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
								xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
								xmlAttr.Value = "01";
								if(nNumPanel>1)
								{
									xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
								}
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
								xmlAttr.Value = System.Convert.ToString(1);
								xmlRecord.Attributes.Append(xmlAttr);
								//Calcolo la dimensione del pannello in base al pezzo precedente
								xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
								xmlAttr.Value = Math.Round(System.Convert.ToDouble(sLungh)-nLarghezzaTot,BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
								xmlAttr.Value = sAlt;
								xmlRecord.Attributes.Append(xmlAttr);

								nR=1;
								nS=1;
								nT=1;
								nQ=1;
							
								nNumPanel++;

								bCambioSezione=false;

							}
							// A Trasversale with _nTrasversale of 1 or more writes nothing. Every
							// piece of such a record takes this continue, so the record adds no
							// node and leaves nCont, nCountPiece and bCambioSezione as they were.
							if(mxRecord.CutType==CuttingType.Trasversale && mxRecord._nTrasversale>=1)
							{
								continue;
							}
							else
							{
								// Before a new element, the current stripe is moved to the end of
								// the panel if it already has elements. When a Z element was
								// written, the previous element is first moved to the end of the
								// stripe. These calls only reorder nodes that are already placed.
								if(nS>1)
								{
									if(nQ>1)
									{
										xmlElemChild.AppendChild(xmlElemChild2);
									}
									xmlRecord.AppendChild(xmlElemChild);
								}

								//ElementXML
								if(mxRecord.CutType==CuttingType.Trasversale)
								{
									// Trasversale writes ELEMENTNOSB, while TrasversaleSB and
									// TrasversaleP both write ELEMENT.
									xmlElemChild2 = xmlBeamBoardXML.CreateElement("ELEMENTNOSB");
								}
								else if(mxRecord.CutType==CuttingType.TrasversaleSB)
								{
									xmlElemChild2 = xmlBeamBoardXML.CreateElement("ELEMENT");
								}
								else if(mxRecord.CutType==CuttingType.TrasversaleP)
								{
									xmlElemChild2 = xmlBeamBoardXML.CreateElement("ELEMENT");
								}
								
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ID");
								xmlAttrChild.Value = mxRecord.sID;
								// An element ID joins the panel, the current stripe (nT − 1) and
								// nS. The first element of stripe "0101" is therefore "010101".
								xmlAttrChild.Value = (nNumPanel-1).ToString().PadLeft(2,'0') + (nT-1).ToString().PadLeft(2,'0') + nS.ToString().PadLeft(2,'0');
								sID = xmlAttrChild.Value;
								xmlElemChild2.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("REP");
								xmlAttrChild.Value = System.Convert.ToString(mxRecord.Rep);
								xmlElemChild2.Attributes.Append(xmlAttrChild);
								
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("L");
								xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.XMax-currPiece.XMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlElemChild2.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("H");
								xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.YMax-currPiece.YMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlElemChild2.Attributes.Append(xmlAttrChild);
								xmlElemChild.AppendChild(xmlElemChild2);
								
								nQ=1;
								nR=1;
								
								nS=nS+mxRecord.Rep;

								if (mxRecord.AG_aRecord!=null)
								{
									for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
									{
										frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
										currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
										if (currRecordX.AG_nSolco>=1)
										{
											xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
											xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
											xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
											xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
											xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
											xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
											xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
											xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
											xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
											xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
											xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
											xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
											xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
											xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
											xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
											xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
											xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlElemChild2.AppendChild(xmlChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
											xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
										}
									}
								}
								if (mxRecord.nFinestra>=1)
								{
									xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
									xmlAttrChild.Value =mxRecord.nFinestra.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
									xmlAttrChild.Value =mxRecord.dQIn.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
									xmlAttrChild.Value =mxRecord.dQFin.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
									xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
									xmlAttrChild.Value =mxRecord.dAlt.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
									xmlAttrChild.Value =mxRecord.dCorrez.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
									xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
									xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
									xmlAttrChild.Value =mxRecord.dLungBox.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
									xmlAttrChild.Value =mxRecord.dAltBox.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlElemChild2.AppendChild(xmlChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
									xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
								}
								if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
								{
									for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
									{
										Editor.stEtichetta strEtichette=new Editor.stEtichetta();
										strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
										if(strEtichette.AG_sId==sID)
										{
											xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
											xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
											xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
											xmlChild.Attributes.Append(xmlAttrChild);
											xmlElemChild2.AppendChild(xmlChild);
											break;
										}
									}
								}
							}
						}
						else if(mxRecord.CutType==CuttingType.Zeta || mxRecord.CutType==CuttingType.ZetaP)
						{
							// Z cuts open a new panel only as the first written piece, or for a
							// plain Zeta after a P cut.
							if(nCont==0 || (mxRecord.CutType==CuttingType.Zeta && bCambioSezione==true))
							{
								if(nNumPanel>1)
								{
									//La chiudo se non è prima
									xmlDrawing.AppendChild(xmlRecord);
								}
			
								//NUOVO PANNELLO
								//PannelloXML
								xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
								xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
								xmlAttr.Value = "01";
								if(nNumPanel>1)
								{
									xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
								}
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
								xmlAttr.Value = System.Convert.ToString(1);
								xmlRecord.Attributes.Append(xmlAttr);
								//Calcolo la dimensione del pannello in base al pezzo precedente
								xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
								xmlAttr.Value = Math.Round(System.Convert.ToDouble(sLungh)-nLarghezzaTot,BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
								xmlAttr.Value = sAlt;
								xmlRecord.Attributes.Append(xmlAttr);

								nR=1;
								nS=1;
								nT=1;
								nQ=1;
							
								nNumPanel++;

								bCambioSezione=false;
							}
							//ELEMENTZ
							if(nQ>1)
							{
								// When a Z element already exists under the current element (nQ
								// above 1), that element is moved to the end of its stripe before
								// the new ELEMENTZ is added.
								xmlElemChild.AppendChild(xmlElemChild2);
							}
							if(mxRecord.CutType==CuttingType.Zeta)
							{
								xmlElemChild3 = xmlBeamBoardXML.CreateElement("ELEMENTZ");
							}
							else if(mxRecord.CutType==CuttingType.ZetaP)
							{
								xmlElemChild3 = xmlBeamBoardXML.CreateElement("ELEMENTZ");
							}
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ID");
							xmlAttrChild.Value = mxRecord.sID;
							// A Z ID joins the panel, nT − 1, nS − 1 and nQ. For example, the
							// first Z of element "010101" is "01010101".
							xmlAttrChild.Value = (nNumPanel-1).ToString().PadLeft(2,'0') + (nT-1).ToString().PadLeft(2,'0') + (nS-1).ToString().PadLeft(2,'0') + nQ.ToString().PadLeft(2,'0');
							sID = xmlAttrChild.Value;
							xmlElemChild3.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("REP");
							xmlAttrChild.Value = System.Convert.ToString(mxRecord.Rep);
							xmlElemChild3.Attributes.Append(xmlAttrChild);
							
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("L");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.XMax-currPiece.XMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild3.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("H");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.YMax-currPiece.YMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild3.Attributes.Append(xmlAttrChild);
							// The Z joins the current element (xmlElemChild2). nR resets so that
							// its first W is numbered 01, and nQ then steps by Rep.
							xmlElemChild2.AppendChild(xmlElemChild3);
										
							nR=1;
							nQ=nQ+mxRecord.Rep;

							if (mxRecord.AG_aRecord!=null)
							{
								for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
								{
									frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
									currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
									if (currRecordX.AG_nSolco>=1)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
										xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
										xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
										xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
										xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
										xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
										xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
										xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
										xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
										xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
										xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
										xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
										xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
										xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
										xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild3.AppendChild(xmlChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
										xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
									}
								}
							}
							if (mxRecord.nFinestra>=1)
							{
								xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
								xmlAttrChild.Value =mxRecord.nFinestra.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
								xmlAttrChild.Value =mxRecord.dQIn.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
								xmlAttrChild.Value =mxRecord.dQFin.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
								xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
								xmlAttrChild.Value =mxRecord.dAlt.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
								xmlAttrChild.Value =mxRecord.dCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
								xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
								xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
								xmlAttrChild.Value =mxRecord.dLungBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
								xmlAttrChild.Value =mxRecord.dAltBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlElemChild3.AppendChild(xmlChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
								xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
							}
							if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
							{
								for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
								{
									Editor.stEtichetta strEtichette=new Editor.stEtichetta();
									strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
									if(strEtichette.AG_sId==sID)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
										xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
										xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild3.AppendChild(xmlChild);
										break;
									}
								}
							}
						}
						else if(mxRecord.CutType==CuttingType.W || mxRecord.CutType==CuttingType.WP)
						{
							// W cuts open a new panel only as the first written piece, or for a
							// plain W after a P cut.
							if(nCont==0 || (mxRecord.CutType==CuttingType.W && bCambioSezione==true))
							{
								if(nNumPanel>1)
								{
									//La chiudo se non è prima
									xmlDrawing.AppendChild(xmlRecord);
								}
			
								//NUOVO PANNELLO
								//PannelloXML
								xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
								xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
								xmlAttr.Value = "01";
								if(nNumPanel>1)
								{
									xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
								}
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
								xmlAttr.Value = System.Convert.ToString(1);
								xmlRecord.Attributes.Append(xmlAttr);
								//Calcolo la dimensione del pannello in base al pezzo precedente
								xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
								xmlAttr.Value = Math.Round(System.Convert.ToDouble(sLungh)-nLarghezzaTot,BeamMainForm1.AG_nDecimaliDouble).ToString();
								xmlRecord.Attributes.Append(xmlAttr);
								xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
								xmlAttr.Value = sAlt;
								xmlRecord.Attributes.Append(xmlAttr);

								nR=1;
								nS=1;
								nT=1;
								nQ=1;
							
								nNumPanel++;

								bCambioSezione=false;
							}
							//ELEMENTW
							if(mxRecord.CutType==CuttingType.W)
							{
								xmlElemChild4 = xmlBeamBoardXML.CreateElement("ELEMENTW");
							}
							else if(mxRecord.CutType==CuttingType.WP)
							{
								xmlElemChild4 = xmlBeamBoardXML.CreateElement("ELEMENTW");
							}
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("ID");
							xmlAttrChild.Value = mxRecord.sID;
							// A W ID adds nQ − 1 and nR to the Z's prefix. For example, the first
							// W under Z "01010101" is "0101010101".
							xmlAttrChild.Value = (nNumPanel-1).ToString().PadLeft(2,'0') + (nT-1).ToString().PadLeft(2,'0') + (nS-1).ToString().PadLeft(2,'0') + (nQ-1).ToString().PadLeft(2,'0') + nR.ToString().PadLeft(2,'0');
							sID = xmlAttrChild.Value;
							xmlElemChild4.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("REP");
							xmlAttrChild.Value = System.Convert.ToString(mxRecord.Rep);
							xmlElemChild4.Attributes.Append(xmlAttrChild);
							
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("L");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.XMax-currPiece.XMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild4.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("H");
							xmlAttrChild.Value = Math.Round((System.Math.Abs(currPiece.YMax-currPiece.YMin)),BeamMainForm1.AG_nDecimaliDouble).ToString();
							xmlElemChild4.Attributes.Append(xmlAttrChild);
							// The W joins the current Z (xmlElemChild3), and nR steps by Rep so
							// that repeated W cuts keep unique IDs.
							xmlElemChild3.AppendChild(xmlElemChild4);
							
							nR=nR+mxRecord.Rep;

							if (mxRecord.AG_aRecord!=null)
							{
								for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
								{
									frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
									currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
									if (currRecordX.AG_nSolco>=1)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
										xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
										xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
										xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
										xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
										xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
										xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
										xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
										xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
										xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
										xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
										xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
										xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
										xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
										xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
										xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild4.AppendChild(xmlChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
										xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
									}
								}
							}
							if (mxRecord.nFinestra>=1)
							{
								xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
								xmlAttrChild.Value =mxRecord.nFinestra.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
								xmlAttrChild.Value =mxRecord.dQIn.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
								xmlAttrChild.Value =mxRecord.dQFin.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
								xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
								xmlAttrChild.Value =mxRecord.dAlt.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
								xmlAttrChild.Value =mxRecord.dCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
								xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
								xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
								xmlAttrChild.Value =mxRecord.dLungBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
								xmlAttrChild.Value =mxRecord.dAltBox.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
								xmlElemChild4.AppendChild(xmlChild);
								xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
								xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
								xmlChild.Attributes.Append(xmlAttrChild);
							}
							if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
							{
								for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
								{
									Editor.stEtichetta strEtichette=new Editor.stEtichetta();
									strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
									if(strEtichette.AG_sId==sID)
									{
										xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
										xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
										xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
										xmlChild.Attributes.Append(xmlAttrChild);
										xmlElemChild4.AppendChild(xmlChild);
										break;
									}
								}
							}

							// After the W's children are written, the Z is re-appended to its
							// element, which moves it to the end of that element.
							xmlElemChild2.AppendChild(xmlElemChild3);
							//FINE ElementW
						}
						// The section flag is set after Pretaglio and every P type and cleared
						// after every other type. Only the last written piece of the list decides
						// whether the trailing remainder panel is added.
						if(mxRecord.CutType==CuttingType.Pretaglio ||
							mxRecord.CutType==CuttingType.LongitudinaleP ||
							mxRecord.CutType==CuttingType.TrasversaleP ||
							mxRecord.CutType==CuttingType.ZetaP ||
							mxRecord.CutType==CuttingType.WP)
						{
							bCambioSezione=true;
						}
						else
						{
							bCambioSezione=false;
						}
						// nCountPiece and nCont advance only for a piece that reaches this point,
						// so the first written piece ends the loop over this record's pieces.
						nCountPiece++;
						nCont++;
					}
						
					//Se il Record non ha pezzi verifico se devo comunque farlo
					if(mxRecord.PieceOk.Count==0)
					{
						// A record with no pieces still becomes a PANEL, and the open panel is
						// closed first. Its size comes from AG_dLunghezza and AG_dAltezza, and its
						// length adds to nLarghezzaTot like a pre-cut. REP is written from Rep,
						// but nNumPanel steps by 1, and bCambioSezione is left as it was.
						if(nNumPanel>1)
						{
							//La chiudo se non è prima
							xmlDrawing.AppendChild(xmlRecord);
						}
						//NUOVO PANNELLO
						xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
						xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
						xmlAttr.Value = mxRecord.sID;
						xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
						sID = xmlAttr.Value;
						xmlRecord.Attributes.Append(xmlAttr);
						xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
						xmlAttr.Value = System.Convert.ToString(mxRecord.Rep);
						xmlRecord.Attributes.Append(xmlAttr);
						
						xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
						// Math.Abs makes the length and height positive whatever sign the record
						// stores. The children below attach directly to this PANEL.
						xmlAttr.Value = Math.Round((System.Math.Abs(mxRecord.AG_dLunghezza)),BeamMainForm1.AG_nDecimaliDouble).ToString();
						nLarghezzaTot=nLarghezzaTot+System.Math.Abs(mxRecord.AG_dLunghezza);
						xmlRecord.Attributes.Append(xmlAttr);
						xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
						xmlAttr.Value = Math.Round((System.Math.Abs(mxRecord.AG_dAltezza)),BeamMainForm1.AG_nDecimaliDouble).ToString();
						xmlRecord.Attributes.Append(xmlAttr);
							
						nR=1;
						nS=1;
						nT=1;
						nQ=1;
							
						nNumPanel++;

						if (mxRecord.AG_aRecord!=null)
						{
							for(int nRecordX=0;nRecordX<mxRecord.AG_aRecord.Count;nRecordX++)
							{
								frmInsSolchi.stRecord currRecordX=new frmInsSolchi.stRecord();
								currRecordX=(frmInsSolchi.stRecord)mxRecord.AG_aRecord[nRecordX];
								if (currRecordX.AG_nSolco>=1)
								{
									xmlChild = xmlBeamBoardXML.CreateElement("GROOVE");
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
									xmlAttrChild.Value =currRecordX.AG_nSolco.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Orient");
									xmlAttrChild.Value =currRecordX.AG_bOrient.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
									xmlAttrChild.Value =currRecordX.AG_dQIn.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
									xmlAttrChild.Value =currRecordX.AG_dQFin.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
									xmlAttrChild.Value =currRecordX.AG_dQBaseT.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Depth");
									xmlAttrChild.Value =currRecordX.AG_dProf.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
									xmlAttrChild.Value =currRecordX.AG_dLarg.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Interr");
									xmlAttrChild.Value =currRecordX.AG_bInterr.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
									xmlAttrChild.Value =currRecordX.AG_dCorrez.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Distanza");
									xmlAttrChild.Value =currRecordX.AG_dDistanza.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Ripetizioni");
									xmlAttrChild.Value =currRecordX.AG_nRipetizioni.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Record");
									xmlAttrChild.Value =currRecordX.AG_nRecord.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
									xmlAttrChild.Value =currRecordX.AG_dLungBox.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
									xmlAttrChild.Value =currRecordX.AG_dAltBox.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetSx");
									xmlAttrChild.Value =currRecordX.AG_dOffsetSx.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("OffsetDx");
									xmlAttrChild.Value =currRecordX.AG_dOffsetDx.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlRecord.AppendChild(xmlChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
									xmlAttrChild.Value =currRecordX.AG_bAutoCorrez.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
								}
							}
						}
						if (mxRecord.nFinestra>=1)
						{
							xmlChild = xmlBeamBoardXML.CreateElement("WINDOW");
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Num");
							xmlAttrChild.Value =mxRecord.nFinestra.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QL");
							xmlAttrChild.Value =mxRecord.dQIn.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QR");
							xmlAttrChild.Value =mxRecord.dQFin.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("QD");
							xmlAttrChild.Value =mxRecord.dQBaseT.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("DimY");
							xmlAttrChild.Value =mxRecord.dAlt.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Corr");
							xmlAttrChild.Value =mxRecord.dCorrez.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraOriz");
							xmlAttrChild.Value =mxRecord.bCentraOriz.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("CentraVert");
							xmlAttrChild.Value =mxRecord.bCentraVert.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("LungBox");
							xmlAttrChild.Value =mxRecord.dLungBox.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AltBox");
							xmlAttrChild.Value =mxRecord.dAltBox.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
							xmlRecord.AppendChild(xmlChild);
							xmlAttrChild = xmlBeamBoardXML.CreateAttribute("AutoCorr");
							xmlAttrChild.Value =mxRecord.bAutoCorrez.ToString();
							xmlChild.Attributes.Append(xmlAttrChild);
						}
						if(mxRecord.nEtichetta>=1 && mxRecord.AG_aLabel!=null)
						{
							for(int nLabel=0;nLabel<mxRecord.AG_aLabel.Count;nLabel++)
							{
								Editor.stEtichetta strEtichette=new Editor.stEtichetta();
								strEtichette=(Editor.stEtichetta)mxRecord.AG_aLabel[nLabel];
								if(strEtichette.AG_sId==sID)
								{
									xmlChild = xmlBeamBoardXML.CreateElement("LABEL");
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Code");
									xmlAttrChild.Value =strEtichette.AG_sCodice.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlAttrChild = xmlBeamBoardXML.CreateAttribute("Rep");
									xmlAttrChild.Value =strEtichette.AG_nRip.ToString();
									xmlChild.Attributes.Append(xmlAttrChild);
									xmlRecord.AppendChild(xmlChild);
									break;
								}
							}
						}
					}
				}
					
				// After the loop, the open panel is closed by appending it to DRAW. If no panel
				// was ever opened, for example because prev._mxExec is empty, nNumPanel is still
				// 1. A default PANEL "01" with REP 1 is then written, with L from txtLarg and H
				// from txtLung, both parsed and rounded to AG_nDecimaliDouble.
				if(nNumPanel>1)
				{
					//La chiudo se non è prima
					xmlDrawing.AppendChild(xmlRecord);
				}
				else
				{
					xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
							
					xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
					xmlAttr.Value = "01";
					xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
					xmlRecord.Attributes.Append(xmlAttr);
					xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
					xmlAttr.Value = "1";
					xmlRecord.Attributes.Append(xmlAttr);
					//Calcolo la dimensione del pannello in base al pezzo precedente
					xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
					xmlAttr.Value = Math.Round(System.Convert.ToDouble(txtLarg.Text),BeamMainForm1.AG_nDecimaliDouble).ToString();
					xmlRecord.Attributes.Append(xmlAttr);
					xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
					xmlAttr.Value = Math.Round(System.Convert.ToDouble(txtLung.Text),BeamMainForm1.AG_nDecimaliDouble).ToString();
					xmlRecord.Attributes.Append(xmlAttr);

					nR=1;
					nS=1;
					nT=1;
					nQ=1;
							
					nNumPanel++;

					xmlDrawing.AppendChild(xmlRecord);
				}

				// If the last written piece was a P cut, a trailing remainder PANEL is added with
				// L equal to sLungh minus nLarghezzaTot and H equal to sAlt. For example, a 2800
				// sheet whose only pre-cut is 1000 ends with an 1800 panel.
				if(bCambioSezione)
				{
					//NUOVO PANNELLO
					//PannelloXML
					xmlRecord = xmlBeamBoardXML.CreateElement("PANEL");
								
					xmlAttr = xmlBeamBoardXML.CreateAttribute("ID");
					xmlAttr.Value = "01";
					if(nNumPanel>1)
					{
						xmlAttr.Value = nNumPanel.ToString().PadLeft(2,'0');
					}
					xmlRecord.Attributes.Append(xmlAttr);
					xmlAttr = xmlBeamBoardXML.CreateAttribute("REP");
					xmlAttr.Value = System.Convert.ToString(1);
					xmlRecord.Attributes.Append(xmlAttr);
					//Calcolo la dimensione del pannello in base al pezzo precedente
					xmlAttr = xmlBeamBoardXML.CreateAttribute("L");
					xmlAttr.Value = Math.Round(System.Convert.ToDouble(sLungh)-nLarghezzaTot,BeamMainForm1.AG_nDecimaliDouble).ToString();
					xmlRecord.Attributes.Append(xmlAttr);
					xmlAttr = xmlBeamBoardXML.CreateAttribute("H");
					xmlAttr.Value = sAlt;
					xmlRecord.Attributes.Append(xmlAttr);
					xmlDrawing.AppendChild(xmlRecord);
	
					nR=1;
					nS=1;
					nT=1;
					nQ=1;
					nNumPanel++;

					bCambioSezione=false;
				}

				// DRAW is appended last, after PIECESLIST and whatever ScriveID added to the root.
				xmlNode.AppendChild(xmlDrawing);

				// In Program.AG_bBeamBoardStandUp mode, a positive nTagliBiche stops the save and
				// no file is written. The message in sErrore is shown unless the target path
				// contains "TEST_12345".
				if(Program.AG_bBeamBoardStandUp)
				{
					if(nTagliBiche>0)
					{
						if(nTagliBiche==1)
						{
							Funzioni.RisorsaStringa(324,BeamMainForm1.AG_sLingua,out sErrore);
						}
						if(sDirPannelloXml.IndexOf("TEST_12345")<0)
						{
							System.Windows.Forms.MessageBox.Show(sErrore,"BeamBoard",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						}
					}
					else
					{
						// In every other case the document is written to sDirPannelloXml through
						// XmlDocument.Save, which replaces any file already at that path.
						xmlBeamBoardXML.Save(sDirPannelloXml);
					}
				}
				else
				{
					xmlBeamBoardXML.Save(sDirPannelloXml); 
				}

				//Comando per ricalcolare in autonumerticà
				if(BeamMainForm1.AG_bAutoPieceName && bOttimizzazione==false && bRicorsivo==false)
				{
					// The second pass runs only after a first save that was neither optimizing nor
					// recursive, with automatic piece names and AG_bRicorsivo on. Show(-1,false)
					// is called, the same path goes to LeggePannelloXmlID, and SalvaPannelloXml
					// runs with bRicorsivo true and an empty CSV name. That call's bRicorsivo
					// keeps it from starting a third pass.
					if(BeamMainForm1.AG_bRicorsivo==true)
					{
						Show(-1,false);
						//Legge il pannello
						LeggePannelloXmlID(sDirPannelloXml);
						//Riscrive il pannello
						SalvaPannelloXml(sDirPannelloXml,"",false,false,ref nNumPann,ref nNumRipet,true);
					}
				}
				
			}
			catch(Exception err)
			{
				// The error goes to ScriveDebug with the method name, the message and the stack
				// trace. Nothing is rethrown or shown, so callers cannot tell a failed save from a
				// successful one.
				BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"SalvaPannelloXml-"+err.Message.ToString()+err.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}
	}
}
