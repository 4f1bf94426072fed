/*
 * Writes into an XML lot document the cuts that come after a given record in prev._mxExec. Each
 * piece is nested as PANEL, STRIPE, ELEMENT, ELEMENTZ or ELEMENTW according to its cutting type,
 * and carries GROOVE, WINDOW and LABEL children. All tree state travels through ref parameters:
 * the open element at each depth, the per-depth counters that build the IDs, the running piece
 * count nConta, the pretaglio flag and the summed pretaglio length. The caller and every recursive
 * call therefore share one cursor into the tree. Repeated pieces trigger a recursive call, gated
 * by VerificaTaglioSucc, that writes the following records once more before each later repetition.
 * The walk moves on to the next record only while the first following record with pieces starts
 * with the same cutting type as the current one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tao.OpenGl;
using BeamBoard;
using BeamBoard.Properties;
using System.IO.Ports;
using System.Timers;
using System.Xml;
using System.Drawing.Drawing2D;


namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Writes the pieces of the records after sID; the record carrying sID is only the starting
		/// mark and is not written. nodLotto1 receives the panels, and eleLotto1, eleLotto5,
		/// eleLotto55, eleLotto555 and eleLotto5555 hold the open element at each depth. The nRep
		/// counters are 1-based next-index values that the caller and all recursive calls advance
		/// together, so a caller must pass back the values earlier calls left rather than fresh
		/// ones.
		/// </summary>
		private void TaglioSuccessivo(ref XmlDocument xmlLotto1,ref XmlNode nodLotto1, ref XmlElement eleLotto1, ref XmlAttribute attLotto1, ref XmlElement eleLotto5, ref XmlAttribute attLotto5, ref XmlElement eleLotto55,
			ref XmlAttribute attLotto55, ref XmlElement eleLotto555, ref XmlAttribute attLotto555, ref XmlElement eleLotto5555, ref XmlAttribute attLotto5555, 
			ref int nConta, ref int nRepPannello, ref int nRepStriscia, ref int nRepTrasv, ref int nRepZeta, ref int nRepW, ref bool bTaglioPrecPretaglio, ref double dLunghezzaPretagli, string sID)
		{
			// Any exception inside is logged and not rethrown. Elements already appended stay in
			// the document, and the ref state keeps whatever values it had reached before the
			// failure.
			try
			{
					// Will hold the record's sID, read before the ID attribute is overwritten with
					// the positional code; LABEL children are matched against it.
					string ContaS = "";
					string sLarg = txtLarg.Text, sLung = txtLung.Text, sSpes = txtSpes.Text, sNumP = txtNumPann.Text, sVel = txtVelTaglio.Text;
					bool bInvCarico = chkInvCarico.Checked, bSovEscluse = chkSovrapEscl.Checked, bRifCoda = chkRifiloCoda.Checked;
					string sPret = txtRifiloPretaglio.Text, sLong = txtRifiloLong.Text, sTrasv = txtRifiloTrasversale.Text, sZeta = txtRifiloZeta.Text;
					bool bTagli = BeamMainForm1.btnTagli.Checked;
				
					// Scratch element and attribute reused for every GROOVE, WINDOW and LABEL;
					// each node is appended before the variable is reassigned, so reuse loses
					// nothing.
					XmlElement nodG = null;
					XmlAttribute attG = null;

					// Becomes true once the record with sID is reached. Records before it are
					// skipped, and the matching record itself only flips the flag; a later record
					// with the same sID would likewise be passed over unwritten.
					bool bTaglioSucc = false;
					// Records are visited in list order, which both the search for sID and the
					// same-type continuation check at the end rely on.
					foreach (MxRecord Record in this.prev._mxExec)
					{
						if(Record.sID == sID)
						{
							bTaglioSucc = true;	
						}
						else if(bTaglioSucc)
						{
							Piece p;

							// nTagli caps how many pieces of this record get written; it starts at
							// the piece count and is lowered to Record.Rep just below when there
							// are more pieces than repetitions.
							int counter = 0, nTagli = Record.PieceOk.Count;
							if(Record.CutType == CuttingType.TrasversaleP)
								counter = 0;
							// PieceOk holds plain objects cast to Piece. Pieces flagged AG_bSolchi
							// are skipped without advancing counter, so they neither count toward
							// nTagli nor trigger recursion.
							foreach( object Pezzo in Record.PieceOk)
							{
								p = (Piece)Pezzo;
								if(!p.AG_bSolchi)
								{   // 19/03/2011 CONTROLLO AGGIUNTO PER EVITARE DI STAMPARE I TAGLI ECCEDENTI LA RIPETIZIONE STRIP
									// inizio CONTROLLO AGGIUNTO PER EVITARE DI STAMPARE I TAGLI ECCEDENTI LA RIPETIZIONE STRIP
									if (Record.PieceOk.Count > 1 && Record.Rep < Record.PieceOk.Count)
										nTagli = Record.Rep;
									// fine CONTROLLO AGGIUNTO PER EVITARE DI STAMPARE I TAGLI ECCEDENTI LA RIPETIZIONE STRIP
									#region CONTO
									if(counter >= nTagli )
									{
										// Reached when this record has already written nTagli
										// pieces. With 3 pieces and Rep 2, pieces 1 and 2 are
										// written; the third arrives with counter 2, triggers one
										// last recursive pass for the following records, and the
										// break ends this record's piece loop.
										if(counter == nTagli && counter > 0 )
										{
											// Recursion happens only for records that repeat or
											// carry several pieces; a single unrepeated piece is
											// followed by the ordinary walk to the next record
											// instead.
											if(Record.Rep > 1 || (Record.PieceOk.Count > 1) )
											{												
												// The recursive call starts after Record.sID with
												// the same ref state. It writes the following
												// records inside the elements this record has opened
												// and returns with every counter advanced.
												if(this.VerificaTaglioSucc(ref this.prev, Record.sID) == true)
												{												
													TaglioSuccessivo(ref xmlLotto1, ref nodLotto1, ref eleLotto1, ref attLotto1, ref eleLotto5, ref attLotto5, ref eleLotto55,
														ref attLotto55, ref eleLotto555, ref attLotto555, ref eleLotto5555, ref attLotto5555, ref nConta, ref nRepPannello,
														ref nRepStriscia, ref nRepTrasv, ref nRepZeta, ref nRepW, ref bTaglioPrecPretaglio, ref dLunghezzaPretagli, Record.sID);
												}												
											}
										}
										counter++;
										break;
									}
									// From the second written piece on, a recursive pass writes
									// the following records before the piece itself. With two
									// pieces and Rep 2 the order is piece, following cuts, piece.
									if(counter > 0 )
									{
										if(Record.Rep > 1 || (Record.PieceOk.Count > 1) )
										{											
											if(this.VerificaTaglioSucc(ref this.prev, Record.sID) == true)
											{												
												TaglioSuccessivo(ref xmlLotto1, ref nodLotto1, ref eleLotto1, ref attLotto1, ref eleLotto5, ref attLotto5, ref eleLotto55,
													ref attLotto55, ref eleLotto555, ref attLotto555, ref eleLotto5555, ref attLotto5555, ref nConta, ref nRepPannello,
													ref nRepStriscia, ref nRepTrasv, ref nRepZeta, ref nRepW, ref bTaglioPrecPretaglio, ref dLunghezzaPretagli, Record.sID);
											}											
										}
									}
									#endregion
									#region PRETAGLI
									// Each pretaglio piece becomes a PANEL of its own directly
									// under nodLotto1, with no STRIPE level inside it.
									if(Record.CutType == CuttingType.Pretaglio)
									{
										// An nRepPannello above 1 means a panel element already
										// exists, so it is attached before eleLotto1 is replaced.
										// XmlNode.AppendChild moves a node that is already in the
										// tree to the end of the new parent instead of copying it,
										// so repeated attaches leave one copy.
										if(nRepPannello > 1)
											nodLotto1.AppendChild(eleLotto1);

										eleLotto1 = xmlLotto1.CreateElement("PANEL");  
										attLotto1 = xmlLotto1.CreateAttribute("ID");			
										attLotto1.Value = Record.sID;
										// The ID is the panel index minus one in two digits:
										// nRepPannello 1 gives "00" and 3 gives "02". PadLeft does
										// not truncate, so an index of 100 or more yields three
										// digits.
										attLotto1.Value = (nRepPannello-1).ToString().PadLeft(2,'0');
										eleLotto1.Attributes.Append(attLotto1);
										attLotto1 = xmlLotto1.CreateAttribute("L");			
										// L and H are absolute extents, so a piece stored with
										// XMax below XMin still gets a positive size.
										// Convert.ToString uses the current culture, so the
										// decimal separator in these attributes follows the
										// machine settings.
										attLotto1.Value = Convert.ToString(Math.Abs(p.XMax-p.XMin));
										// Running sum of pretaglio widths; every later panel
										// opened for a plain cut subtracts it from the board
										// width.
										dLunghezzaPretagli = dLunghezzaPretagli + Math.Abs(p.XMax - p.XMin);
										eleLotto1.Attributes.Append(attLotto1);
										attLotto1 = xmlLotto1.CreateAttribute("H");			
										attLotto1.Value = Convert.ToString(Math.Abs(p.YMax-p.YMin));
										eleLotto1.Attributes.Append(attLotto1);
									
										// Opening a panel restarts every lower index at 1 and
										// advances the panel index.
										nRepStriscia = 1;
										nRepTrasv = 1;
										nRepZeta = 1;
										nRepW = 1;
										nRepPannello = nRepPannello + 1;
									}
									#endregion
									#region LONGITUDINALI
									else if(Record.CutType == CuttingType.Longitudinale || Record.CutType == CuttingType.LongitudinaleP)
									{
										// A new panel opens for the first written piece of the
										// whole run, since nConta is shared across recursion and
										// is 0 only once. It also opens for a plain Longitudinale
										// that directly follows a pretaglio-family piece; a
										// LongitudinaleP goes into the panel already open.
										if(nConta == 0 || (Record.CutType == CuttingType.Longitudinale && bTaglioPrecPretaglio))
										{
											if(nRepPannello > 1)
												nodLotto1.AppendChild(eleLotto1);
										
											eleLotto1 = xmlLotto1.CreateElement("PANEL");  
											attLotto1 = xmlLotto1.CreateAttribute("ID");			
											// The first panel is "01". Later ones use nRepPannello
											// itself, not minus one: after a pretaglio panel "00"
											// the counter is 2, so this panel is "02", and its
											// children read 3 - 1 = 2 once the counter advances.
											attLotto1.Value = "01";
											if(nRepPannello > 1)
												attLotto1.Value = (nRepPannello).ToString().PadLeft(2,'0');
											eleLotto1.Attributes.Append(attLotto1);
	
											attLotto1 = xmlLotto1.CreateAttribute("L");			
											// Board width minus all pretaglio widths so far: sLarg
											// "2800" after pretagli of 300 and 200 gives 2300.
											attLotto1.Value = Convert.ToString(Convert.ToDouble(sLarg)-dLunghezzaPretagli); 
											eleLotto1.Attributes.Append(attLotto1);

											attLotto1 = xmlLotto1.CreateAttribute("H");			
											// H is the length field text copied as typed, without
											// parsing or reformatting.
											attLotto1.Value = sLung;
											eleLotto1.Attributes.Append(attLotto1);
										
											nRepStriscia = 1;
											nRepTrasv = 1;
											nRepZeta = 1;
											nRepW = 1;
											nRepPannello = nRepPannello + 1;
											if(bTaglioPrecPretaglio)
												bTaglioPrecPretaglio = false;
										}

										// When the panel already holds a stripe, the previous
										// stripe (only if it has elements) and then the panel are
										// reattached. Each is moved to the end of its parent,
										// which keeps the open panel last under nodLotto1 before
										// the new stripe is added.
										if(nRepStriscia > 1)
										{
											if(nRepTrasv > 1)
												eleLotto1.AppendChild(eleLotto5);
											nodLotto1.AppendChild(eleLotto1);
										}
										// Both longitudinal types produce the same STRIPE tag;
										// they differ only in the panel-opening rule above.
										if(Record.CutType == CuttingType.Longitudinale)
										{	
											eleLotto5 = xmlLotto1.CreateElement("STRIPE");
										}
										else if(Record.CutType == CuttingType.LongitudinaleP)
										{	
											eleLotto5 = xmlLotto1.CreateElement("STRIPE");
										}
										attLotto5 = xmlLotto1.CreateAttribute("ID");			
										attLotto5.Value = Record.sID;
										// ContaS keeps Record.sID for the label lookup, because
										// the next line replaces the attribute value with the
										// positional code.
										ContaS = attLotto5.Value;
										// Stripe ID is the panel code plus the stripe index, two
										// digits each: the second stripe of panel 1 gives "0102".
										attLotto5.Value = (nRepPannello-1).ToString().PadLeft(2,'0') + nRepStriscia.ToString().PadLeft(2,'0');
										eleLotto5.Attributes.Append(attLotto5);
										
										attLotto5 = xmlLotto1.CreateAttribute("L");			
										attLotto5.Value = Convert.ToString(Math.Abs(p.XMax-p.XMin));
										eleLotto5.Attributes.Append(attLotto5);

										attLotto5 = xmlLotto1.CreateAttribute("H");			
										attLotto5.Value = Convert.ToString(Math.Abs(p.YMax-p.YMin));
										eleLotto5.Attributes.Append(attLotto5);
																	
										// The stripe is attached at once, so the grooves, window
										// and label added below end up in the tree even if no
										// later stripe triggers the reattach above.
										eleLotto1.AppendChild(eleLotto5);

										// A new stripe restarts the ELEMENT, ELEMENTZ and ELEMENTW
										// indices but leaves the panel index alone.
										nRepTrasv = 1;
										nRepZeta = 1;
										nRepW = 1;
										nRepStriscia = nRepStriscia + 1;

										// 08/01/2007 Aggiunta gestione solchi
										if(Record.AG_aRecord != null)
										{																					
											// nConto numbers grooves continuously across all
											// groove entries of this record; dRev is the running
											// offset already taken by earlier entries.
											int nConto = 0;
											double dRev = 0;											
											// Entries with AG_nSolco below 1 are skipped, but i
											// still advances, so an entry that follows a skipped
											// first entry also gets the gap added for i above 0.
											for(int i = 0; i < Record.AG_aRecord.Count; i++)
											{
												frmInsSolchi.stRecord st = (frmInsSolchi.stRecord)Record.AG_aRecord[i];
												if(st.AG_nSolco >= 1)
												{
													// Each entry after the first starts one AG_dDistanza
													// past the point where the previous entry ended.
													if(i > 0)
														dRev = dRev + st.AG_dDistanza;
													// nRip is declared outside the loop because its
													// final value, the repetition count, feeds the dRev
													// update after the loop.
													int nRip = 0;
													for(; nRip < st.AG_nRipetizioni; nRip++)
													{
														// Only orientations 0 and 1 emit a GROOVE. Any other
														// value writes nothing, though nConto still advances
														// by that entry's repetitions.
														if(st.AG_bOrient == 0)
														{
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															// Num continues from earlier entries: an entry with
															// 3 repetitions gives 1, 2, 3 and the next entry
															// with 2 gives 4, 5.
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															// For orientation 0, QL and QR are measured back
															// from the box length and stay the same for every
															// repetition; only QD moves.
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQFin);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQIn);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															// Each repetition shifts QD by one groove width plus
															// one gap: QBaseT 50, width 10, gap 20 and dRev 0
															// give 50, 80, 110.
															attG.Value = Convert.ToString(dRev + st.AG_dQBaseT + (st.AG_dLarg*nRip) + (st.AG_dDistanza*nRip));
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															// The grooves go into the stripe just created, so
															// they describe that stripe only.
															eleLotto5.AppendChild(nodG);
														}
														else if(st.AG_bOrient == 1)
														{
													
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															// For orientation 1, QD stays at QBaseT, while QL
															// and QR step back per repetition by the span QFin
															// minus QIn plus the gap, after subtracting dRev.
															// Box 1000, QIn 100, QFin 120, gap 30 and dRev 0
															// give QL 880, 830, 780 and QR 900, 850, 800.
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQFin - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQIn - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(st.AG_dQBaseT);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto5.AppendChild(nodG);
														}													
													}
													// After the loop nRip equals AG_nRipetizioni, so
													// dRev grows by n widths (or spans) plus n-1 gaps: 3
													// grooves of width 10 with gap 20 add 70. With zero
													// repetitions the formula subtracts one gap instead,
													// cancelling the gap added before the entry.
													nConto = nConto + st.AG_nRipetizioni;
													// se solco esistente
													if(st.AG_bOrient == 0)
														dRev = dRev + st.AG_dLarg + st.AG_dLarg*(nRip-1) + st.AG_dDistanza*(nRip-1); 
													else if(st.AG_bOrient == 1)
														dRev = dRev + (st.AG_dQFin-st.AG_dQIn) + (st.AG_dQFin-st.AG_dQIn)*(nRip-1) + st.AG_dDistanza*(nRip-1);
												}											
											}
										}
										// Aggiunta gestione solchi

										if(Record.nFinestra >= 1)
										{							
											// A single WINDOW is written whenever nFinestra is 1
											// or more; Num carries the count itself rather than
											// producing one element per window.
											nodG = xmlLotto1.CreateElement("WINDOW");
											attG = xmlLotto1.CreateAttribute("Num");
											attG.Value = Record.nFinestra.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QL");
											// Like orientation-0 grooves, both limits are taken
											// back from dLungBox, so QL is the smaller value
											// whenever dQFin exceeds dQIn.
											attG.Value = (Record.dLungBox - Record.dQFin).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QR");
											attG.Value = (Record.dLungBox - Record.dQIn).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QD");
											attG.Value = Record.dQBaseT.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("DimY");
											attG.Value = Record.dAlt.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("Corr");
											attG.Value = Record.dCorrez.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraOriz");
											attG.Value = Record.bCentraOriz.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraVert");
											attG.Value = Record.bCentraVert.ToString();
											nodG.Attributes.Append(attG);
											// 11/06/2008 Aggiunta gestione autocorrezione
											attG = xmlLotto1.CreateAttribute("AutoCorr");
											attG.Value = Record.bAutoCorrez.ToString();
											nodG.Attributes.Append(attG);
											eleLotto5.AppendChild(nodG);
										}

										// Labels are written only when nEtichetta is at least 1
										// and a list exists. Only the first label whose AG_sId
										// equals this record's sID is used; later matches are
										// ignored because of the break.
										if(Record.nEtichetta >= 1 && Record.AG_aLabel != null)
										{
											for(int i = 0; i < Record.AG_aLabel.Count; i ++)
											{
												Editor.stEtichetta st = (Editor.stEtichetta)Record.AG_aLabel[i];
												if(st.AG_sId == ContaS)
												{
													nodG = xmlLotto1.CreateElement("LABEL");
													attG = xmlLotto1.CreateAttribute("Code");
													attG.Value = st.AG_sCodice.ToString();
													nodG.Attributes.Append(attG);
													attG = xmlLotto1.CreateAttribute("Rep");
													attG.Value = st.AG_nRip.ToString();
													nodG.Attributes.Append(attG);
													eleLotto5.AppendChild(nodG);
													break;
												}
											}
										}								

									}
									#endregion									
									#region TRASVERSALI
									else if(Record.CutType == CuttingType.Trasversale || Record.CutType == CuttingType.TrasversaleSB || Record.CutType == CuttingType.TrasversaleP)
									{
										// Same panel-opening rule as for stripes, extended to
										// TrasversaleSB. A TrasversaleP opens a panel only when it
										// is the first written piece of the run.
										if(nConta == 0 || (Record.CutType == CuttingType.Trasversale && bTaglioPrecPretaglio) || 
											(Record.CutType == CuttingType.TrasversaleSB && bTaglioPrecPretaglio))
										{
											if(nRepPannello > 1)
												nodLotto1.AppendChild(eleLotto1);
										
											eleLotto1 = xmlLotto1.CreateElement("PANEL");  
											attLotto1 = xmlLotto1.CreateAttribute("ID");			
											attLotto1.Value = "01";
											if(nRepPannello > 1)
												attLotto1.Value = (nRepPannello).ToString().PadLeft(2,'0');
											eleLotto1.Attributes.Append(attLotto1);
	
											attLotto1 = xmlLotto1.CreateAttribute("L");			
											attLotto1.Value = Convert.ToString(Convert.ToDouble(sLarg)-dLunghezzaPretagli); 
											eleLotto1.Attributes.Append(attLotto1);

											attLotto1 = xmlLotto1.CreateAttribute("H");			
											attLotto1.Value = sLung;
											eleLotto1.Attributes.Append(attLotto1);
										
											nRepStriscia = 1;
											nRepTrasv = 1;
											nRepZeta = 1;
											nRepW = 1;
											nRepPannello = nRepPannello + 1;
											if(bTaglioPrecPretaglio)
												bTaglioPrecPretaglio = false;
										}

										// When the stripe already holds an ELEMENT, the current
										// ELEMENT (if it has ELEMENTZ children) and then the
										// stripe are moved to the end of their parents, so the new
										// ELEMENT follows them in order.
										if(nRepTrasv > 1)
										{
											if(nRepZeta > 1)
												eleLotto5.AppendChild(eleLotto55);
											eleLotto1.AppendChild(eleLotto5);
										}

										// All three transverse types produce the same ELEMENT tag.
										if(Record.CutType == CuttingType.Trasversale)
										{
											eleLotto55 = xmlLotto1.CreateElement("ELEMENT");     // element       BANDA
										}
										else if(Record.CutType == CuttingType.TrasversaleSB)
										{
											eleLotto55 = xmlLotto1.CreateElement("ELEMENT");   // element
										}
										else if(Record.CutType == CuttingType.TrasversaleP)
										{
											eleLotto55 = xmlLotto1.CreateElement("ELEMENT");   // element
										}						
										attLotto55 = xmlLotto1.CreateAttribute("ID");			
										attLotto55.Value = Record.sID;
										ContaS = attLotto55.Value;
										// The stripe part uses nRepStriscia-1 because that counter
										// already points past the open stripe. Panel 1, stripe 3
										// and the second element give "010302".
										attLotto55.Value = (nRepPannello-1).ToString().PadLeft(2,'0') + (nRepStriscia-1).ToString().PadLeft(2,'0') + nRepTrasv.ToString().PadLeft(2,'0');
										eleLotto55.Attributes.Append(attLotto55);
										
										attLotto55 = xmlLotto1.CreateAttribute("L");			
										attLotto55.Value = Convert.ToString(Math.Abs(p.XMax-p.XMin));
										eleLotto55.Attributes.Append(attLotto55);

										attLotto55 = xmlLotto1.CreateAttribute("H");			
										attLotto55.Value = Convert.ToString(Math.Abs(p.YMax-p.YMin));
										eleLotto55.Attributes.Append(attLotto55);
																	
										// Relies on eleLotto5 already holding a stripe, here or
										// from an earlier call; this branch never creates one.
										eleLotto5.AppendChild(eleLotto55);
										// A new ELEMENT restarts the ELEMENTZ and ELEMENTW indices
										// but leaves the stripe and panel indices alone.
										nRepZeta = 1;
										nRepW = 1;
										nRepTrasv = nRepTrasv + 1;
										// 08/01/2007 Aggiunta gestione solchi
										if(Record.AG_aRecord != null)
										{																					
											// Same groove layout as for stripes, attached to this
											// ELEMENT instead.
											int nConto = 0;
											double dRev = 0;											
											for(int i = 0; i < Record.AG_aRecord.Count; i++)
											{
												frmInsSolchi.stRecord st = (frmInsSolchi.stRecord)Record.AG_aRecord[i];
												if(st.AG_nSolco >= 1)
												{
													if(i > 0)
														dRev = dRev + st.AG_dDistanza;
													int nRip = 0;
													for(; nRip < st.AG_nRipetizioni; nRip++)
													{
														if(st.AG_bOrient == 0)
														{
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQFin);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQIn);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(dRev + st.AG_dQBaseT + (st.AG_dLarg*nRip) + (st.AG_dDistanza*nRip));
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto55.AppendChild(nodG);
														}
														else if(st.AG_bOrient == 1)
														{														
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQFin - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQIn - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(st.AG_dQBaseT);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto55.AppendChild(nodG);
														}													
													}
													nConto = nConto + st.AG_nRipetizioni;

													// se solco esistente
													if(st.AG_bOrient == 0)
														dRev = dRev + st.AG_dLarg + st.AG_dLarg*(nRip-1) + st.AG_dDistanza*(nRip-1); 
													else if(st.AG_bOrient == 1)
														dRev = dRev + (st.AG_dQFin-st.AG_dQIn) + (st.AG_dQFin-st.AG_dQIn)*(nRip-1) + st.AG_dDistanza*(nRip-1);
												}											
											}
										}
										// The window and label of a transverse record attach to
										// its ELEMENT, following the same rules as for stripes.
										if(Record.nFinestra >= 1)
										{							
											nodG = xmlLotto1.CreateElement("WINDOW");
											attG = xmlLotto1.CreateAttribute("Num");
											attG.Value = Record.nFinestra.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QL");
											attG.Value = (Record.dLungBox - Record.dQFin).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QR");
											attG.Value = (Record.dLungBox - Record.dQIn).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QD");
											attG.Value = Record.dQBaseT.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("DimY");
											attG.Value = Record.dAlt.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("Corr");
											attG.Value = Record.dCorrez.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraOriz");
											attG.Value = Record.bCentraOriz.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraVert");
											attG.Value = Record.bCentraVert.ToString();
											nodG.Attributes.Append(attG);
											// 11/06/2008 Aggiunta gestione autocorrezione
											attG = xmlLotto1.CreateAttribute("AutoCorr");
											attG.Value = Record.bAutoCorrez.ToString();
											nodG.Attributes.Append(attG);
											eleLotto55.AppendChild(nodG);
										}

										if(Record.nEtichetta >= 1 && Record.AG_aLabel != null)
										{
											for(int i = 0; i < Record.AG_aLabel.Count; i ++)
											{			
												Editor.stEtichetta st = (Editor.stEtichetta)Record.AG_aLabel[i];
												if(st.AG_sId == ContaS)
												{
													nodG = xmlLotto1.CreateElement("LABEL");
													attG = xmlLotto1.CreateAttribute("Code");
													attG.Value = st.AG_sCodice.ToString();
													nodG.Attributes.Append(attG);
													attG = xmlLotto1.CreateAttribute("Rep");
													attG.Value = st.AG_nRip.ToString();
													nodG.Attributes.Append(attG);
													eleLotto55.AppendChild(nodG);
													break;
												}
											}
										}								

									}
									#endregion									
									#region PERIMETRALI ROTANTI
									else if(Record.CutType == CuttingType.Zeta || Record.CutType == CuttingType.ZetaP)
									{
										// Same panel-opening rule, applied to the plain Zeta type
										// only.
										if(nConta == 0 || (Record.CutType == CuttingType.Zeta && bTaglioPrecPretaglio))
										{
											if(nRepPannello > 1)
												nodLotto1.AppendChild(eleLotto1);
										
											eleLotto1 = xmlLotto1.CreateElement("PANEL");  
											attLotto1 = xmlLotto1.CreateAttribute("ID");			
											attLotto1.Value = "01";
											if(nRepPannello > 1)
												attLotto1.Value = (nRepPannello).ToString().PadLeft(2,'0');
											eleLotto1.Attributes.Append(attLotto1);
	
											attLotto1 = xmlLotto1.CreateAttribute("L");			
											attLotto1.Value = Convert.ToString(Convert.ToDouble(sLarg)-dLunghezzaPretagli); 
											eleLotto1.Attributes.Append(attLotto1);

											attLotto1 = xmlLotto1.CreateAttribute("H");			
											attLotto1.Value = sLung;
											eleLotto1.Attributes.Append(attLotto1);
										
											nRepStriscia = 1;
											nRepTrasv = 1;
											nRepZeta = 1;
											nRepW = 1;
											nRepPannello = nRepPannello + 1;
											if(bTaglioPrecPretaglio)
												bTaglioPrecPretaglio = false;
										}

										// With an ELEMENTZ already under the current ELEMENT, that
										// ELEMENT is moved to the end of the open stripe before
										// the new ELEMENTZ is added.
										if(nRepZeta > 1)
											eleLotto5.AppendChild(eleLotto55);

										// Both types produce the same ELEMENTZ tag.
										if(Record.CutType == CuttingType.Zeta)
										{
											eleLotto555 = xmlLotto1.CreateElement("ELEMENTZ");
										}
										else if(Record.CutType == CuttingType.ZetaP)
										{
											eleLotto555 = xmlLotto1.CreateElement("ELEMENTZ");
										}
										attLotto555 = xmlLotto1.CreateAttribute("ID");			
										attLotto555.Value = Record.sID;
										ContaS = attLotto555.Value;
										// Four two-digit levels: panel 1, stripe 2, element 3 and
										// the first ELEMENTZ give "01020301".
										attLotto555.Value = (nRepPannello-1).ToString().PadLeft(2,'0') + (nRepStriscia-1).ToString().PadLeft(2,'0') + (nRepTrasv-1).ToString().PadLeft(2,'0') + nRepZeta.ToString().PadLeft(2,'0');
										eleLotto555.Attributes.Append(attLotto555);
										
										attLotto555 = xmlLotto1.CreateAttribute("L");			
										attLotto555.Value = Convert.ToString(Math.Abs(p.XMax-p.XMin));
										eleLotto555.Attributes.Append(attLotto555);

										attLotto555 = xmlLotto1.CreateAttribute("H");			
										attLotto555.Value = Convert.ToString(Math.Abs(p.YMax-p.YMin));
										eleLotto555.Attributes.Append(attLotto555);
																	
										// Attaches to the ELEMENT in eleLotto55, which an earlier
										// transverse record must already have created.
										eleLotto55.AppendChild(eleLotto555);
										// Only the ELEMENTW index restarts here; the higher
										// indices are untouched.
										nRepW = 1;
										nRepZeta = nRepZeta + 1;
										// 08/01/2007 Aggiunta gestione solchi
										if(Record.AG_aRecord != null)
										{																					
											// Groove layout as above, attached to this ELEMENTZ.
											int nConto = 0;
											double dRev = 0;											
											for(int i = 0; i < Record.AG_aRecord.Count; i++)
											{
												frmInsSolchi.stRecord st = (frmInsSolchi.stRecord)Record.AG_aRecord[i];
												if(st.AG_nSolco >= 1)
												{
													if(i > 0)
														dRev = dRev + st.AG_dDistanza;
													
													int nRip = 0;
													for(; nRip < st.AG_nRipetizioni; nRip++)
													{
														if(st.AG_bOrient == 0)
														{
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQFin);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQIn);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(dRev + st.AG_dQBaseT + (st.AG_dLarg*nRip) + (st.AG_dDistanza*nRip));
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto555.AppendChild(nodG);
														}
														else if(st.AG_bOrient == 1)
														{														
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQFin - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQIn - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(st.AG_dQBaseT);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto555.AppendChild(nodG);
														}													
													}
													nConto = nConto + st.AG_nRipetizioni;

													// se solco esistente
													if(st.AG_bOrient == 0)
														dRev = dRev + st.AG_dLarg + st.AG_dLarg*(nRip-1) + st.AG_dDistanza*(nRip-1); 
													else if(st.AG_bOrient == 1)
														dRev = dRev + (st.AG_dQFin-st.AG_dQIn) + (st.AG_dQFin-st.AG_dQIn)*(nRip-1) + st.AG_dDistanza*(nRip-1);
												}											
											}
										}

										// The window and label of this record attach to its
										// ELEMENTZ.
										if(Record.nFinestra >= 1)
										{							
											nodG = xmlLotto1.CreateElement("WINDOW");
											attG = xmlLotto1.CreateAttribute("Num");
											attG.Value = Record.nFinestra.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QL");
											attG.Value = (Record.dLungBox - Record.dQFin).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QR");
											attG.Value = (Record.dLungBox - Record.dQIn).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QD");
											attG.Value = Record.dQBaseT.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("DimY");
											attG.Value = Record.dAlt.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("Corr");
											attG.Value = Record.dCorrez.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraOriz");
											attG.Value = Record.bCentraOriz.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraVert");
											attG.Value = Record.bCentraVert.ToString();
											nodG.Attributes.Append(attG);
											// 11/06/2008 Aggiunta gestione autocorrezione
											attG = xmlLotto1.CreateAttribute("AutoCorr");
											attG.Value = Record.bAutoCorrez.ToString();
											nodG.Attributes.Append(attG);
											eleLotto555.AppendChild(nodG);
										}

										if(Record.nEtichetta >= 1 && Record.AG_aLabel != null)
										{
											for(int i = 0; i < Record.AG_aLabel.Count; i ++)
											{			
												Editor.stEtichetta st = (Editor.stEtichetta)Record.AG_aLabel[i];
												if(st.AG_sId == ContaS)
												{
													nodG = xmlLotto1.CreateElement("LABEL");
													attG = xmlLotto1.CreateAttribute("Code");
													attG.Value = st.AG_sCodice.ToString();
													nodG.Attributes.Append(attG);
													attG = xmlLotto1.CreateAttribute("Rep");
													attG.Value = st.AG_nRip.ToString();
													nodG.Attributes.Append(attG);
													eleLotto555.AppendChild(nodG);
													break;
												}
											}
										}								

									}
									#endregion
									#region PERIMETRALI FISSI
									else if(Record.CutType == CuttingType.W || Record.CutType == CuttingType.WP)
									{
										// Same panel-opening rule, applied to the plain W type
										// only.
										if(nConta == 0 || (Record.CutType == CuttingType.W && bTaglioPrecPretaglio))
										{
											if(nRepPannello > 1)
												nodLotto1.AppendChild(eleLotto1);
										
											eleLotto1 = xmlLotto1.CreateElement("PANEL");  
											attLotto1 = xmlLotto1.CreateAttribute("ID");			
											attLotto1.Value = "01";
											if(nRepPannello > 1)
												attLotto1.Value = (nRepPannello).ToString().PadLeft(2,'0');
											eleLotto1.Attributes.Append(attLotto1);
	
											attLotto1 = xmlLotto1.CreateAttribute("L");			
											attLotto1.Value = Convert.ToString(Convert.ToDouble(sLarg)-dLunghezzaPretagli); 
											eleLotto1.Attributes.Append(attLotto1);

											attLotto1 = xmlLotto1.CreateAttribute("H");			
											attLotto1.Value = sLung;
											eleLotto1.Attributes.Append(attLotto1);
										
											nRepStriscia = 1;
											nRepTrasv = 1;
											nRepZeta = 1;
											nRepW = 1;
											nRepPannello = nRepPannello + 1;
											if(bTaglioPrecPretaglio)
												bTaglioPrecPretaglio = false;
										}

										// Both types produce the same ELEMENTW tag, and unlike the
										// other levels no earlier sibling is reattached before a
										// new one is made.
										if(Record.CutType == CuttingType.W)
										{
											eleLotto5555 = xmlLotto1.CreateElement("ELEMENTW");
										}
										else if(Record.CutType == CuttingType.WP)
										{
											eleLotto5555 = xmlLotto1.CreateElement("ELEMENTW");
										}
										attLotto5555 = xmlLotto1.CreateAttribute("ID");			
										attLotto5555.Value = Record.sID;
										ContaS = attLotto5555.Value;
										// Five two-digit levels: panel 1, stripe 1, element 2,
										// ELEMENTZ 1 and the third ELEMENTW give "0101020103".
										attLotto5555.Value = (nRepPannello-1).ToString().PadLeft(2,'0') + (nRepStriscia-1).ToString().PadLeft(2,'0') +
											(nRepTrasv-1).ToString().PadLeft(2,'0') + (nRepZeta-1).ToString().PadLeft(2,'0') + nRepW.ToString().PadLeft(2,'0');
										eleLotto5555.Attributes.Append(attLotto5555);
										
										attLotto5555 = xmlLotto1.CreateAttribute("L");			
										attLotto5555.Value = Convert.ToString(Math.Abs(p.XMax-p.XMin));
										eleLotto5555.Attributes.Append(attLotto5555);

										attLotto5555 = xmlLotto1.CreateAttribute("H");			
										attLotto5555.Value = Convert.ToString(Math.Abs(p.YMax-p.YMin));
										eleLotto5555.Attributes.Append(attLotto5555);
																	
										// Attaches to the ELEMENTZ currently open in eleLotto555.
										eleLotto555.AppendChild(eleLotto5555);


										// 08/01/2007 Aggiunta gestione solchi
										if(Record.AG_aRecord != null)
										{																					
											// Groove layout as above, attached to this ELEMENTW.
											int nConto = 0;
											double dRev = 0;											
											for(int i = 0; i < Record.AG_aRecord.Count; i++)
											{
												frmInsSolchi.stRecord st = (frmInsSolchi.stRecord)Record.AG_aRecord[i];
												if(st.AG_nSolco >= 1)
												{
													if(i > 0)
														dRev = dRev + st.AG_dDistanza;
													int nRip = 0;
													for(; nRip < st.AG_nRipetizioni; nRip++)
													{
														if(st.AG_bOrient == 0)
														{
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQFin);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - st.AG_dQIn);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(dRev + st.AG_dQBaseT + (st.AG_dLarg*nRip) + (st.AG_dDistanza*nRip));
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto5555.AppendChild(nodG);
														}
														else if(st.AG_bOrient == 1)
														{													
															nodG = xmlLotto1.CreateElement("GROOVE");
															attG = xmlLotto1.CreateAttribute("Num");
															attG.Value = Convert.ToString(nRip + 1 + nConto);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Orient");
															attG.Value = Convert.ToString(st.AG_bOrient);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QL");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQFin - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QR");
															attG.Value = Convert.ToString(st.AG_dLungBox - dRev - st.AG_dQIn - (st.AG_dQFin-st.AG_dQIn)*nRip - st.AG_dDistanza*nRip);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("QD");
															attG.Value = Convert.ToString(st.AG_dQBaseT);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Depth");
															attG.Value = Convert.ToString(st.AG_dProf);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("DimY");
															attG.Value = Convert.ToString(st.AG_dLarg);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Interr");
															attG.Value = Convert.ToString(st.AG_bInterr);
															nodG.Attributes.Append(attG);
															attG = xmlLotto1.CreateAttribute("Corr");
															attG.Value = Convert.ToString(st.AG_dCorrez);
															nodG.Attributes.Append(attG);
															// 11/06/2008 Aggiunta gestione autocorrezione
															attG = xmlLotto1.CreateAttribute("AutoCorr");
															attG.Value = Convert.ToString(st.AG_bAutoCorrez);
															nodG.Attributes.Append(attG);
															eleLotto5555.AppendChild(nodG);
														}													
													}
													nConto = nConto + st.AG_nRipetizioni;

													// se solco esistente
													if(st.AG_bOrient == 0)
														dRev = dRev + st.AG_dLarg + st.AG_dLarg*(nRip-1) + st.AG_dDistanza*(nRip-1); 
													else if(st.AG_bOrient == 1)
														dRev = dRev + (st.AG_dQFin-st.AG_dQIn) + (st.AG_dQFin-st.AG_dQIn)*(nRip-1) + st.AG_dDistanza*(nRip-1);
												}											
											}
										}

										if(Record.nFinestra >= 1)
										{							
											nodG = xmlLotto1.CreateElement("WINDOW");
											attG = xmlLotto1.CreateAttribute("Num");
											attG.Value = Record.nFinestra.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QL");
											attG.Value = (Record.dLungBox - Record.dQFin).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QR");
											attG.Value = (Record.dLungBox - Record.dQIn).ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("QD");
											attG.Value = Record.dQBaseT.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("DimY");
											attG.Value = Record.dAlt.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("Corr");
											attG.Value = Record.dCorrez.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraOriz");
											attG.Value = Record.bCentraOriz.ToString();
											nodG.Attributes.Append(attG);
											attG = xmlLotto1.CreateAttribute("CentraVert");
											attG.Value = Record.bCentraVert.ToString();
											nodG.Attributes.Append(attG);
											// 11/06/2008 Aggiunta gestione autocorrezione
											attG = xmlLotto1.CreateAttribute("AutoCorr");
											attG.Value = Record.bAutoCorrez.ToString();
											nodG.Attributes.Append(attG);
											eleLotto5555.AppendChild(nodG);
										}

										if(Record.nEtichetta >= 1 && Record.AG_aLabel != null)
										{
											for(int i = 0; i < Record.AG_aLabel.Count; i ++)
											{			
												Editor.stEtichetta st = (Editor.stEtichetta)Record.AG_aLabel[i];
												if(st.AG_sId == ContaS)
												{
													nodG = xmlLotto1.CreateElement("LABEL");
													attG = xmlLotto1.CreateAttribute("Code");
													attG.Value = st.AG_sCodice.ToString();
													nodG.Attributes.Append(attG);
													attG = xmlLotto1.CreateAttribute("Rep");
													attG.Value = st.AG_nRip.ToString();
													nodG.Attributes.Append(attG);
													eleLotto5555.AppendChild(nodG);
													break;
												}
											}
										}								
										// After the ELEMENTW and its children are complete, the
										// parent ELEMENTZ is moved to the end of its ELEMENT.
										eleLotto55.AppendChild(eleLotto555);
										// This level advances its own index after writing and
										// resets nothing, since no level sits below ELEMENTW.
										nRepW = nRepW + 1;
									}
									#endregion
									// Records whether the piece just written was a pretaglio or
									// one of the P variants. The next plain Longitudinale,
									// Trasversale, TrasversaleSB, Zeta or W then opens a fresh
									// panel.
									if(Record.CutType == CuttingType.Pretaglio || Record.CutType == CuttingType.LongitudinaleP || Record.CutType == CuttingType.TrasversaleP ||
										Record.CutType == CuttingType.ZetaP || Record.CutType == CuttingType.WP)
										bTaglioPrecPretaglio = true;
									else
										bTaglioPrecPretaglio = false;

									// counter is local to this record, while nConta is shared
									// through ref and counts every written piece of the run,
									// including those written by recursive calls.
									counter = counter + 1;
									nConta = nConta + 1;
								}
							}
							// Decides whether the walk goes on past this record: it does only if
							// the first following record that has pieces starts with the same
							// cutting type as this record's first piece.
							bool IsNextLavorazione = false, IsNextCutType = false;
							foreach(MxRecord NextRecord in this.prev._mxExec)
							{
								if(Record.sID == NextRecord.sID)
								{
									IsNextCutType = true;
								}
								else if(IsNextCutType)
								{
									// The reference type comes from this record's first piece,
									// whatever its AG_bSolchi flag.
									Piece oPiece = Record.PieceOk[0];
									bool bFindPiece = false;
									// Only the first piece of NextRecord is compared, since both
									// branches break after it; a record with no pieces is passed
									// over and the next one is checked.
									foreach( object Pezzo in NextRecord.PieceOk)
									{
										if(oPiece._cuttingType == ((Piece)Pezzo)._cuttingType)
										{
											IsNextLavorazione  = true;
											break;
										}
										else
										{
											bFindPiece = true;
											break;
										}
									}
									// A differing type stops the search. A matching one leaves
									// IsNextLavorazione set, and the scan continues without being
									// able to change the result.
									if(bFindPiece)
										break;
								}
							}
							// When no matching follower exists, including when this record is the
							// last one, the outer walk ends and the call writes no further
							// records.
							if(!IsNextLavorazione)
								break;
						}
					}
				// The open panel is attached, or moved last, on the way out, so the caller finds
				// it under nodLotto1 even if no later panel replaces it; recursive calls do the
				// same and the moves keep a single copy.
				if(nRepPannello > 1)
					nodLotto1.AppendChild(eleLotto1);					
			}
			catch(Exception e)
			{
				// The method name is prefixed to the message and stack trace so the log entry
				// shows where it came from.
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "TaglioSuccessivo-" + e.Message.ToString()+e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}			
		}
}
}
