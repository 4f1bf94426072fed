/*
 * Loads a panel layout from an XML file into the editor. One method walks the root's children in
 * several passes. It copies panel size, DATA options and trims into text boxes, check boxes and
 * main-form fields, rebuilds the piece list AG_aPezzi, and fills or re-tags grdTagli from the
 * PANEL, STRIPE, ELEMENT, ELEMENTZ and ELEMENTW tree under DRAW. Each attribute is taken by
 * searching the element's OuterXml text for name=" and cutting up to the next quote, not through
 * the XML attribute API. When bPuliteFinestre is set, the cut walk also raises numbered layout
 * errors, which are reported only when bShow is true; otherwise, with bShow, the editor redraws
 * through Show and ShowIDPezzi.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Tao.OpenGl;
using MessageBox = System.Windows.Forms.MessageBox;

namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		#region Read XML panel

		/// <summary>
		/// Returns true after a clean read, after any read with bShow false, or after a successful
		/// redraw; returns false after a reported layout error, a failed Show or any exception.
		/// bShow chooses between adding grid rows and only stamping IDs onto existing rows. bArdis
		/// enables label tags, the parameter overlay and trim errors 9 and 10. bPaginaPrima picks
		/// which split setting governs RepCuts, and bImporta is passed on to Show. The ref outputs
		/// receive thickness, Rep and Optim text. sOptim5's incoming value still counts when the
		/// file lacks Optim, and bSolchiFinestre is only ever set to true.
		/// </summary>
		public bool LeggePannelloXml(string sPannelloXml, bool bShow, bool bArdis, bool bPaginaPrima, bool bImporta, 
									ref string sSpessore5, ref string sRipet5, ref string sOptim5, ref bool bSolchiFinestre)
		{
			try
			{
				// Raised for the whole read. Each exit below lowers it again before leaving: both
				// error returns, the normal end and the catch.
				AG_bLettura = true;
				// Reused for every localized label and message fetched through
				// Funzioni.RisorsaStringa, and finally for the error text shown to the user.
				string sErrore = "";
				// Arms the layout checks that set error codes 1 to 8 during the cut walk; it stays
				// false whenever the path carries the marker.
				bool bPuliteFinestre = false;
				// Pending layout error; each later check overwrites it, so the last rule hit
				// during the walk is the one reported.
				int nErrore = 0;
				// Cleared on entry; only the error branch near the end stores a nonzero code, so
				// it stays 0 after a successful read or a read with bShow false.
				AG_nErroreLeggePannelloXml = 0;
				// dX and dY keep the last running stripe and element positions from the
				// bPuliteFinestre checks; they only append a number to messages 7 and 8.
				double dX = 0.0;
				double dY = 0.0;
				// Holds the rounded width or height when one of the transverse-repeat options
				// reduces it.
				double dArrot = 0.0;
				// The literal marker in the path turns off every step tied to the main form's
				// state: the Init copies, the pre-cut adjustment, the dimension adjustments and
				// the bPuliteFinestre checks. The same test is repeated before each of those steps
				// below.
				if (sPannelloXml.IndexOf("TEST_12345") < 0)
				{
					// Starting values copied from the main form; the DATA sections below may
					// replace each with the file's own 0 or 1.
					AG_sInvCaricoInit = BeamMainForm1.AG_sInvCarico;
					AG_sSovrapEsclInit = BeamMainForm1.AG_sSovrapEscl;
					AG_sRifiloCodaInit = BeamMainForm1.AG_sRifiloCoda;

					// Called with the same path before the document is loaded, so anything it does
					// precedes the parse.
					AggiustaPretagli(sPannelloXml);

					// Only with Program.AG_bBeamBoardStandUp set are the layout checks armed.
					if (BeamBoard.Program.AG_bBeamBoardStandUp)
						bPuliteFinestre = true;
				}
				// The file is parsed once; all passes below walk this same in-memory document.
				XmlDocument doc = new XmlDocument ();
				// A null resolver keeps Load from fetching external DTDs or entities the file may
				// reference.
				doc.XmlResolver = null;
				// Load takes a path or URI and throws on missing files or malformed XML, which the
				// catch turns into a false return.
				doc.Load (sPannelloXml); 
				// The first two passes visit only the root's direct children; the cut tree is
				// reached later through the DRAW child.
				XmlNode node = doc.DocumentElement; 
				//PANEL
				int nPrimo = 0, nSecondo = 0;
				// Attribute values are held as text and shared across elements: when an element
				// lacks an attribute, the value left by the previous element is used again, which
				// affects the grid tags built from sNum through sAutoCorr.
				string sAltezza = "";
				string sLarghezza = "";
				string sRipetizioni = "";
				string sSpessore = "";
				string sVelTaglio = "";
				string sInvCarico = "";
				string sSovrapEscl = "";
				string sRifiloCoda = "";
				string sTagliRipetuti = "";
				string sRifiloPretaglio = "";
				string sRifiloLong = "";
				string sRifiloTrasv = "";
				string sRifiloZeta = "";
				string sId = "";
				string sNum = "";
				string sDir = "";
				string sQL = "";
				string sQR = "";
				string sQD = "";
				string sDepth = "";
				string sDimY = "";
				string sDimZ = "";
				string sStop = "";
				string sCorr = "";
				string sCentraOriz = "";
				string sCentraVert = "";
				string sAutoCorr = "";
				string sDistanza = "";
				string sRecord = "";
				string sLungBox = "";
				string sAltBox = "";
				string sOffsetSx = "";
				string sOffsetDx = "";
				string sCode = "";
				// Next existing grid row to receive an ID when bShow is false. It advances once
				// per cut, groove or window visited, in document order.
				int nRigaSelezionata = 0;
				// First pass: panel size, DATA options and trims from the root's own DIM, DATA and
				// DIMTRIMS. The DRAW copies read in the last pass overwrite these values.
				foreach (XmlNode nod in node)
				{
					// Element names are matched exactly and case-sensitively; any other child is
					// skipped.
					switch (nod.Name)
					{
						case "DIM":
						{
                            //<DIM L="800.0" H="800.0" T="19.00"/>
							nPrimo = nod.OuterXml.IndexOf ("L=\"");
							if (nPrimo >= 0)
							{
								// nPrimo is where name=" starts in OuterXml and nSecondo is how
								// far the closing quote lies past the value's start. For <DIM
								// L="800.0" ...>, L=" starts at 5, the value starts at 8 and the
								// next quote is 5 further on, so the value is "800.0".
								nSecondo = nod.OuterXml.Substring (nPrimo + "L=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Substring(start, nSecondo) yields the value without its
									// quotes. An attribute that is absent, or whose closing quote
									// is missing, leaves the field and its text box unchanged.
									sLarghezza = nod.OuterXml.Substring (nPrimo + "L=\"".Length, nSecondo);
									// Without the marker, at most one of the three width options
									// changes the value; they are tried in order.
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										// Width grows by AG_sIngombroPinzeX, AG_sIngombroLama and
										// 1, then shrinks by the smallest piece width when that is
										// below the first two combined. L=800 with 50 and 4.4
										// gives 855.4; a smallest piece of 30, under 54.4, brings
										// it to 825.4.
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimX)
										{
											Double dLarg = Convert.ToDouble(sLarghezza);
											dLarg += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama) + 1.0;
											Double dDimMin;
											// When TrovaDimensioneMinimaPezzoX returns false, the
											// enlarged width stands without any subtraction.
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoX(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama))
													dLarg -= dDimMin;
											}
											// Rounded to AG_nDecimaliDouble places before it goes
											// back to text.
											dLarg = Math.Round(dLarg, BeamMainForm1.AG_nDecimaliDouble);
											sLarghezza = dLarg.ToString();
										}
										else
										{
											// Removes 0.1 from the width: 800 becomes 799.9.
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX)
											{
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + -0.1, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
											else if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX2)
											{
												// Removes AG_sSpessoreLama plus 0.1: with 800 and
												// 4.4 the width becomes 795.5.
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + (Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) + 0.1) * -1.0, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
										}
									}
									// Panel width
									AG_sLarghezzaPannello = txtLarg.Text;
									// Before this, the old box text went into
									// AG_sLarghezzaPannello; afterwards AG_sLargPrec records the
									// new text. Height and thickness follow the same save,
									// replace, record order.
									txtLarg.Text = sLarghezza;
									AG_sLargPrec = txtLarg.Text;
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("H=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "H=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sAltezza = nod.OuterXml.Substring (nPrimo + "H=\"".Length, nSecondo);
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										// Height grows by AG_sIngombroPinzeY and 1, then shrinks
										// by the smallest piece height when that is below
										// AG_sIngombroPinzeY. H=800 with 60 gives 861; a smallest
										// piece of 40 brings it to 821.
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimY)
										{
											Double dAlt = Convert.ToDouble(sAltezza);
											dAlt += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY) + 1.0;
											Double dDimMin;
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoY(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY))
													dAlt -= dDimMin;
											}
											dAlt = Math.Round(dAlt, BeamMainForm1.AG_nDecimaliDouble);
											sAltezza = dAlt.ToString();
										}
										else
										{
											// For Y there is only the variant that removes
											// AG_sSpessoreLama plus 0.1: 800 with 4.4 gives 795.5.
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliY)
											{
												dArrot = Math.Round(Convert.ToDouble(sAltezza) + (Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) + 0.1) * -1.0, BeamMainForm1.AG_nDecimaliDouble);
												sAltezza = dArrot.ToString();
											}
										}
									}
									// Panel height
									AG_sLunghezzaPannello = txtLung.Text;
									// The old text went to AG_sLunghezzaPannello first;
									// AG_sLungPrec now records the new height.
									txtLung.Text = sAltezza;
									AG_sLungPrec = txtLung.Text;
								}
							}
							// Thickness is not adjusted in any mode; it goes unchanged to the
							// caller and the thickness box.
							nPrimo = nod.OuterXml.IndexOf ("T=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "T=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sSpessore = nod.OuterXml.Substring (nPrimo + "T=\"".Length, nSecondo);
									// Returned to the caller through the ref parameter.
									sSpessore5 = sSpessore;
									// Panel thickness
									AG_sSpessorePannello = txtSpes.Text;
									txtSpes.Text = sSpessore;
									AG_sSpesPrec = txtSpes.Text;
								}
							}
							break;
						}
						case "DATA":
						{
                            //<DATA Optim="0" NumRepPan="" Rep="1" CutSpeed="50.0" StripesSeq="0" NoOverlap="0" RearTrim="0" RepCuts="0" PreCut="0.0" LongCut="1.5" TransvCut="1.5" ZCut="0.0"/>
							nPrimo = nod.OuterXml.IndexOf ("Optim=\"");
							// Optim is read both first and last in this section. The first read
							// makes sOptim5 current for the StripesSeq test below; the last leaves
							// the final value for bTrimsCols.
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "Optim=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sOptim5 = nod.OuterXml.Substring (nPrimo + "Optim=\"".Length, nSecondo);
								}
							}
							// NumRepPan always reaches AG_sNumPann, but its text box and previous
							// value are written only when AG_bBeamBoardStandUp is false.
							nPrimo = nod.OuterXml.IndexOf ("NumRepPan=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "NumRepPan=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sRipetizioni = nod.OuterXml.Substring (nPrimo + "NumRepPan=\"".Length, nSecondo);
									AG_sNumPann = sRipetizioni;
									if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
									{
										txtNumPann.Text = sRipetizioni;
										AG_sNumPannPrec = txtNumPann.Text;
									}
								}
							}
							// Rep=" does not match inside NumRepPan=" because that name ends in
							// Pan, so this finds the separate Rep attribute.
							nPrimo = nod.OuterXml.IndexOf ("Rep=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "Rep=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sRipetizioni = nod.OuterXml.Substring (nPrimo + "Rep=\"".Length, nSecondo);
									// Rep text goes back to the caller and into
									// AG_sRipetizioniPann; it is not parsed here.
									sRipet5 = sRipetizioni;
									AG_sRipetizioniPann = sRipetizioni;
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("CutSpeed=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "CutSpeed=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel cutting speed
									sVelTaglio = nod.OuterXml.Substring (nPrimo + "CutSpeed=\"".Length, nSecondo);
									// Cut speed is kept as text in three places: the field, the
									// speed box and its previous-value copy.
									AG_sVelTaglio = sVelTaglio;
									txtVelTaglio.Text = sVelTaglio;
									AG_sVelTaglioPrec = txtVelTaglio.Text;
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("StripesSeq=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "StripesSeq=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sInvCarico = nod.OuterXml.Substring (nPrimo + "StripesSeq=\"".Length, nSecondo);
									// Only 0 and 1 are acted on; any other value leaves both the
									// check box and AG_sInvCaricoInit as they were.
									if (sInvCarico == "0")
									{
										// "Sequential Cut"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
										{
											// With Optim "1", AG_sInvCaricoInit keeps the value
											// copied from the main form, and only the check box
											// follows the file.
											if (sOptim5 != "1")
												AG_sInvCaricoInit = "0";
										}
										chkInvCarico.Checked = false;
									}
									else if (sInvCarico == "1")
									{
										// "Inverted Loading"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
										{
											if (sOptim5 != "1")
												AG_sInvCaricoInit = "1";
										}
										chkInvCarico.Checked = true;
									}
								}
							}
							// Same 0/1 handling as StripesSeq, but here the starting value does
							// not depend on Optim.
							nPrimo = nod.OuterXml.IndexOf ("NoOverlap=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "NoOverlap=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sSovrapEscl = nod.OuterXml.Substring (nPrimo + "NoOverlap=\"".Length, nSecondo);
									if (sSovrapEscl == "0")
									{
										// "Waste No Overlap"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sSovrapEsclInit = "0";
										chkSovrapEscl.Checked = false;
									}
									else if (sSovrapEscl == "1")
									{
										// "Waste No Overlap"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sSovrapEsclInit = "1";
										chkSovrapEscl.Checked = true;
									}
								}
							}
							// RearTrim 0 or 1 sets AG_nRifiloCoda directly, while the check box is
							// left alone when the main form's AG_sTagliRipetuti is "2".
							nPrimo = nod.OuterXml.IndexOf ("RearTrim=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "RearTrim=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sRifiloCoda = nod.OuterXml.Substring (nPrimo + "RearTrim=\"".Length, nSecondo);
									if (sRifiloCoda == "0")
									{
										// NO RearTrim
										AG_nRifiloCoda = 0;
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sRifiloCodaInit = "0";
										if (BeamMainForm1.AG_sTagliRipetuti != "2")
											chkRifiloCoda.Checked = false;
									}
									else if (sRifiloCoda == "1")
									{
										// RearTrim
										AG_nRifiloCoda = 1;
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sRifiloCodaInit = "1";
										if (BeamMainForm1.AG_sTagliRipetuti != "2")
											chkRifiloCoda.Checked = true;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("RepCuts=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "RepCuts=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sTagliRipetuti = nod.OuterXml.Substring (nPrimo + "RepCuts=\"".Length, nSecondo);
									// bPaginaPrima picks AG_sSplitInPresaPrima for the first page
									// and AG_sSplitInPresa otherwise. EDITOR lets the file drive
									// the main form's cut-mode buttons; LISTER only records the
									// choice in AG_bTagliRipLister.
									if ((BeamMainForm1.AG_sSplitInPresa == "EDITOR" && bPaginaPrima == false) ||
										(BeamMainForm1.AG_sSplitInPresaPrima == "EDITOR" && bPaginaPrima == true))
									{
										// A main form in mode "2" is never switched by the file;
										// instead sTagliRipetuti is forced to "1" so the stripe
										// rows built later get the repeated-cut label.
										if (sPannelloXml.IndexOf("TEST_12345") < 0 && BeamMainForm1.AG_sTagliRipetuti != "2")
										{
											// The three buttons are set together so exactly one is
											// checked, and chkInvCarico is enabled only for "0".
											if (sTagliRipetuti == "0")
											{
												// "Process Cuts"
												BeamMainForm1.btnTagli.Checked = true;
												BeamMainForm1.btnTagliRip.Checked = false;
												BeamMainForm1.btnSemiAut.Checked = false;
												BeamMainForm1.AG_bTagliRipEditor = false;
												BeamMainForm1.AG_sTagliRipetuti = "0";
												chkInvCarico.Enabled = true;
											}
											else if (sTagliRipetuti == "1")
											{
												// "Repeated Part Cuts"
												BeamMainForm1.btnTagli.Checked = false;
												BeamMainForm1.btnTagliRip.Checked = true;
												BeamMainForm1.btnSemiAut.Checked = false;
												BeamMainForm1.AG_bTagliRipEditor = true;
												BeamMainForm1.AG_sTagliRipetuti = "1";
												// With repeated part cuts the inverted-loading box
												// is disabled, though its checked state from
												// StripesSeq stays as read.
												chkInvCarico.Enabled = false;
											}
										}
										else if (BeamMainForm1.AG_sTagliRipetuti == "2")
										{
											// Semi Auto
											sTagliRipetuti = "1";
										}
									}
									else if ((BeamMainForm1.AG_sSplitInPresa == "LISTER" && bPaginaPrima == false) ||
										(BeamMainForm1.AG_sSplitInPresaPrima == "LISTER" && bPaginaPrima == true))
									{
										// LISTER mode records the choice in AG_bTagliRipLister and
										// touches no buttons or editor controls.
										if (sTagliRipetuti == "0")
										{
											// "Process Cuts"
											BeamMainForm1.AG_bTagliRipLister = false;
										}
										else if (sTagliRipetuti == "1")
										{
											// "Repeated Part Cuts"
											BeamMainForm1.AG_bTagliRipLister = true;
										}
									}
								}
								// This sync runs whenever RepCuts was found, whatever the split
								// setting, so the buttons follow the file even in LISTER mode
								// unless the marker or mode "2" blocks it.
								if (sPannelloXml.IndexOf("TEST_12345") < 0 && BeamMainForm1.AG_sTagliRipetuti != "2")
								{
									if (sTagliRipetuti == "1")
									{
										// "Repeated Part Cuts"
										BeamMainForm1.btnTagli.Checked = false;
										BeamMainForm1.btnTagliRip.Checked = true;
										BeamMainForm1.btnSemiAut.Checked = false;
									}
									else if (sTagliRipetuti == "0")
									{
										// "Process Cuts"
										BeamMainForm1.btnTagli.Checked = true;
										BeamMainForm1.btnTagliRip.Checked = false;
										BeamMainForm1.btnSemiAut.Checked = false;
									}
								}
							}
							// Second read of Optim; it matches the first unless the tag text holds
							// a second Optim=".
							nPrimo = nod.OuterXml.IndexOf ("Optim=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "Optim=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									sOptim5 = nod.OuterXml.Substring (nPrimo + "Optim=\"".Length, nSecondo);
								}
							}
							break;
						}
						// Trim values are copied as text; the PANEL walk later converts
						// AG_sRifiloLong and AG_sRifiloTrasversale to numbers.
						case "DIMTRIMS":
						{
							nPrimo = nod.OuterXml.IndexOf ("PreCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "PreCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel pre-cut
									sRifiloPretaglio = nod.OuterXml.Substring (nPrimo + "PreCut=\"".Length, nSecondo);
									// Blank values are skipped, so an empty attribute keeps the
									// current trim.
									if( sRifiloPretaglio.Trim() != "" )
                                    {
										AG_sRifiloPretaglio = sRifiloPretaglio;
										// With AG_bBeamBoardStandUp set, the pre-cut field changes
										// but its text box is left alone; ZCut below follows the
										// same rule.
										if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
										{
											txtRifiloPretaglio.Text = sRifiloPretaglio;
											AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
										}
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("LongCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "LongCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel longitudinal trim
									sRifiloLong = nod.OuterXml.Substring (nPrimo + "LongCut=\"".Length, nSecondo);
									if( sRifiloLong.Trim() != "" )
                                    {
										// AG_sRifiloLong later seeds the running Y position of
										// each panel's stripes.
										AG_sRifiloLong = sRifiloLong;
										txtRifiloLong.Text = sRifiloLong;
										AG_sRifiloLongPrec = txtRifiloLong.Text;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("TransvCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "TransvCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel side-cut
									sRifiloTrasv = nod.OuterXml.Substring (nPrimo + "TransvCut=\"".Length, nSecondo);
									if( sRifiloTrasv.Trim() != "" )
                                    {
										// AG_sRifiloTrasversale later seeds the running X position
										// of each stripe's elements and decides error 9.
										AG_sRifiloTrasversale = sRifiloTrasv;
										txtRifiloTrasversale.Text = sRifiloTrasv;
										AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("ZCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "ZCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel Z cuts
									sRifiloZeta = nod.OuterXml.Substring (nPrimo + "ZCut=\"".Length, nSecondo);
									if( sRifiloZeta.Trim() != "" )
                                    {
										AG_sRifiloZeta = sRifiloZeta;
										if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
										{
											txtRifiloZeta.Text = sRifiloZeta;
											AG_sRifiloZetaPrec = txtRifiloZeta.Text;
										}
									}
								}
							}
							break;
						}
					}
				}
				// Label tags are collected when bArdis is set or when Optim is anything but empty
				// or "0". Since sOptim5 is a ref value, a file without Optim keeps the caller's
				// value here.
				bool bTrimsCols = bArdis;
				if (sOptim5 != "" && sOptim5 != "0")
					bTrimsCols = true;
				// Second pass: a PIECESLIST directly under the root builds the piece list. One
				// under DRAW, read afterwards, replaces it.
				foreach (XmlNode nod in node)
				{
					switch (nod.Name)
					{
						case "PIECESLIST":
						{
							if (AG_aPezzi != null)
								AG_aPezzi = null;
							// A fresh list for each PIECESLIST found, so only the last one read
							// survives.
							AG_aPezzi = new ArrayList();
							// Pieces are numbered 1, 2, 3 in document order; children whose markup
							// lacks "PIECE " are skipped and take no number.
							int nCont2 = 1;
							foreach (XmlNode node1 in nod)
							{
								// The trailing space requires the name PIECE followed by at least
								// one attribute.
								nPrimo = node1.OuterXml.IndexOf("PIECE ");
								if (nPrimo >= 0)
								{
									stPezzo stPez;
									stPez = new stPezzo();
									// Resetta sets the defaults that stay in place for every
									// attribute the PIECE does not carry.
									stPez.Resetta();
									stPez.AG_nPezzo = nCont2++;
									nPrimo = node1.OuterXml.IndexOf ("Code=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Code=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sCodice = node1.OuterXml.Substring (nPrimo + "Code=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("L=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "L=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sLunghezza = node1.OuterXml.Substring (nPrimo + "L=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("H=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "H=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sAltezza = node1.OuterXml.Substring (nPrimo + "H=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Prog=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Prog=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sProg = node1.OuterXml.Substring (nPrimo + "Prog=\"".Length, nSecondo);
										}
									}
									// Descr is split from the right into description, Prog and
									// client. Both values read here come after the Prog attribute,
									// so they replace it.
									nPrimo = node1.OuterXml.IndexOf ("Descr=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Descr=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											string sTempo = node1.OuterXml.Substring (nPrimo + "Descr=\"".Length, nSecondo);
											// The last " -" marks the client. For "Shelf - 12 -
											// C1" it sits at 10, " - " is at the same place, so
											// the client is "C1", read from 13, and "Shelf - 12"
											// remains.
											nPrimo = sTempo.LastIndexOf(" -");
											if (nPrimo >= 0)
											{
												// When the last " -" has no space after it, as in
												// "Shelf -C1", the client starts right after the
												// dash, giving "C1" once trimmed.
												if (sTempo.LastIndexOf(" - ") == nPrimo)
													stPez.AG_sCliente = sTempo.Substring(nPrimo + " - ".Length).Trim();
												else
													// nel nome del pezzo ci sono 2 spazi
													stPez.AG_sCliente = sTempo.Substring(nPrimo + " -".Length).Trim();
												sTempo = sTempo.Substring(0, nPrimo);

												// A second " - " splits off Prog: "Shelf - 12" gives
												// Prog "12" and description "Shelf".
												nPrimo = sTempo.LastIndexOf (" - ");
												if (nPrimo >= 0)
												{
													stPez.AG_sProg = sTempo.Substring(nPrimo + " - ".Length).Trim();
													sTempo = sTempo.Substring(0, nPrimo);
													// The string was already cut to nPrimo characters,
													// so this second cut at the same length leaves it
													// unchanged before trimming.
													stPez.AG_sDescr = sTempo.Substring(0, nPrimo).Trim();
												}
												else
													stPez.AG_sDescr = sTempo.Trim();
											}
											else
												stPez.AG_sDescr = sTempo.Trim();
										}
									}
									// Mat=" does not match inside MatEdge1=" because there the
									// name goes on with Edge, so this reads only the material.
									nPrimo = node1.OuterXml.IndexOf ("Mat=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Mat=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMateriale = node1.OuterXml.Substring (nPrimo + "Mat=\"".Length, nSecondo).Trim();
										}
									}
									// Four edges, each with a material and a thickness, follow the
									// same read-and-trim pattern.
									nPrimo = node1.OuterXml.IndexOf ("MatEdge1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo1 = node1.OuterXml.Substring (nPrimo + "MatEdge1=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo1 = node1.OuterXml.Substring (nPrimo + "ThickEdge1=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo2 = node1.OuterXml.Substring (nPrimo + "MatEdge2=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo2 = node1.OuterXml.Substring (nPrimo + "ThickEdge2=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo3 = node1.OuterXml.Substring (nPrimo + "MatEdge3=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo3 = node1.OuterXml.Substring (nPrimo + "ThickEdge3=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo4 = node1.OuterXml.Substring (nPrimo + "MatEdge4=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo4 = node1.OuterXml.Substring (nPrimo + "ThickEdge4=\"".Length, nSecondo).Trim();
										}
									}
									// A Client attribute is read after Descr, so it replaces any
									// client split out of the description.
									nPrimo = node1.OuterXml.IndexOf ("Client=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Client=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sCliente = node1.OuterXml.Substring (nPrimo + "Client=\"".Length, nSecondo).Trim();
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Csv=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Csv=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sCsv = node1.OuterXml.Substring (nPrimo + "Csv=\"".Length, nSecondo).Trim();
										}
									}
									// Param1=" does not match Param10=" to Param15=", since the
									// equals sign must follow the 1 directly. The fifteen values
									// are stored untrimmed.
									nPrimo = node1.OuterXml.IndexOf ("Param1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam1 = node1.OuterXml.Substring (nPrimo + "Param1=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam2 = node1.OuterXml.Substring (nPrimo + "Param2=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam3 = node1.OuterXml.Substring (nPrimo + "Param3=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam4 = node1.OuterXml.Substring (nPrimo + "Param4=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param5=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param5=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam5 = node1.OuterXml.Substring(nPrimo + "Param5=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param6=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param6=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam6 = node1.OuterXml.Substring(nPrimo + "Param6=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param7=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param7=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam7 = node1.OuterXml.Substring(nPrimo + "Param7=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param8=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param8=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam8 = node1.OuterXml.Substring(nPrimo + "Param8=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param9=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param9=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam9 = node1.OuterXml.Substring(nPrimo + "Param9=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param10=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param10=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam10 = node1.OuterXml.Substring(nPrimo + "Param10=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param11=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param11=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam11 = node1.OuterXml.Substring(nPrimo + "Param11=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param12=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param12=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam12 = node1.OuterXml.Substring(nPrimo + "Param12=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param13=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param13=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam13 = node1.OuterXml.Substring(nPrimo + "Param13=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param14=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param14=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam14 = node1.OuterXml.Substring(nPrimo + "Param14=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param15=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param15=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam15 = node1.OuterXml.Substring(nPrimo + "Param15=\"".Length, nSecondo);
										}
									}
									// Added once all attributes are read, even when none of them
									// was found.
									AG_aPezzi.Add (stPez);
								}
							}
							break;
						}
					}
				}
				// Later passes work on the first root child named DRAW; the break ignores any
				// further DRAW siblings.
				XmlNode nodeDRAW = null;
				for (XmlNode sc = doc.DocumentElement.FirstChild; sc!=null; sc = sc.NextSibling)
				{
					if (sc.Name == "DRAW")
                    {
						nodeDRAW = sc;
						break;
                    }
				}
				// DRAW's own PIECESLIST, when present, rebuilds AG_aPezzi from scratch and numbers
				// pieces from 1 again.
				foreach (XmlNode nod in nodeDRAW)
				{
					switch (nod.Name)
					{
						case "PIECESLIST":
						{
							if (AG_aPezzi != null)
								AG_aPezzi = null;
							AG_aPezzi = new ArrayList();
							// Numbering restarts at 1 for this list.
							int nCont2 = 1;
							foreach (XmlNode node1 in nod)
							{
								nPrimo = node1.OuterXml.IndexOf("PIECE ");
								if (nPrimo >= 0)
								{
									stPezzo stPez;
									stPez = new stPezzo();
									stPez.Resetta();
									stPez.AG_nPezzo = nCont2++;
									nPrimo = node1.OuterXml.IndexOf ("Code=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Code=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sCodice = node1.OuterXml.Substring (nPrimo + "Code=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("L=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "L=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sLunghezza = node1.OuterXml.Substring (nPrimo + "L=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("H=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "H=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sAltezza = node1.OuterXml.Substring (nPrimo + "H=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Prog=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Prog=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sProg = node1.OuterXml.Substring (nPrimo + "Prog=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Descr=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Descr=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											// Unlike the root list, Descr is stored whole here,
											// with no client or Prog split.
											stPez.AG_sDescr = node1.OuterXml.Substring (nPrimo + "Descr=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Mat=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Mat=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											// Material and the edge fields below are stored
											// untrimmed in this copy of the list.
											stPez.AG_sMateriale = node1.OuterXml.Substring (nPrimo + "Mat=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo1 = node1.OuterXml.Substring (nPrimo + "MatEdge1=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo1 = node1.OuterXml.Substring (nPrimo + "ThickEdge1=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo2 = node1.OuterXml.Substring (nPrimo + "MatEdge2=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo2 = node1.OuterXml.Substring (nPrimo + "ThickEdge2=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo3 = node1.OuterXml.Substring (nPrimo + "MatEdge3=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo3 = node1.OuterXml.Substring (nPrimo + "ThickEdge3=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("MatEdge4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "MatEdge4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sMatBordo4 = node1.OuterXml.Substring (nPrimo + "MatEdge4=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("ThickEdge4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "ThickEdge4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sSpesBordo4 = node1.OuterXml.Substring (nPrimo + "ThickEdge4=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Client=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Client=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											// Client comes only from its attribute here,
											// untrimmed.
											stPez.AG_sCliente = node1.OuterXml.Substring (nPrimo + "Client=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Csv=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Csv=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sCsv = node1.OuterXml.Substring (nPrimo + "Csv=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param1=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param1=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam1 = node1.OuterXml.Substring (nPrimo + "Param1=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param2=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param2=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam2 = node1.OuterXml.Substring (nPrimo + "Param2=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param3=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param3=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam3 = node1.OuterXml.Substring (nPrimo + "Param3=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf ("Param4=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring (nPrimo + "Param4=\"".Length).IndexOf ("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam4 = node1.OuterXml.Substring (nPrimo + "Param4=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param5=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param5=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam5 = node1.OuterXml.Substring(nPrimo + "Param5=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param6=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param6=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam6 = node1.OuterXml.Substring(nPrimo + "Param6=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param7=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param7=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam7 = node1.OuterXml.Substring(nPrimo + "Param7=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param8=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param8=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam8 = node1.OuterXml.Substring(nPrimo + "Param8=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param9=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param9=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam9 = node1.OuterXml.Substring(nPrimo + "Param9=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param10=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param10=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam10 = node1.OuterXml.Substring(nPrimo + "Param10=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param11=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param11=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam11 = node1.OuterXml.Substring(nPrimo + "Param11=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param12=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param12=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam12 = node1.OuterXml.Substring(nPrimo + "Param12=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param13=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param13=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam13 = node1.OuterXml.Substring(nPrimo + "Param13=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param14=\"");
									if (nPrimo >= 0)
									{
										nSecondo = node1.OuterXml.Substring(nPrimo + "Param14=\"".Length).IndexOf("\"");
										if (nSecondo >= 0)
										{
											stPez.AG_sParam14 = node1.OuterXml.Substring(nPrimo + "Param14=\"".Length, nSecondo);
										}
									}
									nPrimo = node1.OuterXml.IndexOf("Param15=\"");
                                    if (nPrimo >= 0)
                                    {
                                        nSecondo = node1.OuterXml.Substring(nPrimo + "Param15=\"".Length).IndexOf("\"");
                                        if (nSecondo >= 0)
                                        {
                                            stPez.AG_sParam15 = node1.OuterXml.Substring(nPrimo + "Param15=\"".Length, nSecondo);
                                        }
                                    }
                                    // Stored after all attributes, in document order.
                                    AG_aPezzi.Add (stPez);
                                }
                            }
                            break;
                        }
                    }
                }
                // With bArdis, each piece's fifteen parameters are replaced from the optimizer's
                // part and extra-part lists by matching Code. Every matching entry is applied in
                // turn, so the last match wins, and an extra-part match overrides a part match.
                if( bArdis )
                {
                    for( int w = 0; w < AG_aPezzi.Count; w ++ )
                    {
                        // The entry is read out of the ArrayList, changed, and written back below
                        // only when at least one match was found.
                        stPezzo stPezzo1 = (stPezzo)AG_aPezzi[w];
                        bool bPresente = false;
                        for( int h = 0; h < BeamMainForm1._optimize.AG_aPartParam.Count; h++ )
                        {
                            BeamMainForm.stPiecesParamXml stPiecePar = (BeamMainForm.stPiecesParamXml)BeamMainForm1._optimize.AG_aPartParam[h];
                            // Codes are compared with exact, case-sensitive string equality.
                            if (stPezzo1.AG_sCodice == stPiecePar.sCodice)
                            {
                                stPezzo1.AG_sParam1 = stPiecePar.sParam1;
                                stPezzo1.AG_sParam2 = stPiecePar.sParam2;
                                stPezzo1.AG_sParam3 = stPiecePar.sParam3;
                                stPezzo1.AG_sParam4 = stPiecePar.sParam4;
                                stPezzo1.AG_sParam5 = stPiecePar.sParam5;
                                stPezzo1.AG_sParam6 = stPiecePar.sParam6;
                                stPezzo1.AG_sParam7 = stPiecePar.sParam7;
                                stPezzo1.AG_sParam8 = stPiecePar.sParam8;
                                stPezzo1.AG_sParam9 = stPiecePar.sParam9;
                                stPezzo1.AG_sParam10 = stPiecePar.sParam10;
                                stPezzo1.AG_sParam11 = stPiecePar.sParam11;
                                stPezzo1.AG_sParam12 = stPiecePar.sParam12;
                                stPezzo1.AG_sParam13 = stPiecePar.sParam13;
                                stPezzo1.AG_sParam14 = stPiecePar.sParam14;
                                stPezzo1.AG_sParam15 = stPiecePar.sParam15;
                                bPresente = true;
                            }
                        }
                        for (int h = 0; h < BeamMainForm1._optimize.AG_aExtraPartParam.Count; h++)
                        {
                            BeamMainForm.stPiecesParamXml stPiecePar = (BeamMainForm.stPiecesParamXml)BeamMainForm1._optimize.AG_aExtraPartParam[h];
                            if (stPezzo1.AG_sCodice == stPiecePar.sCodice)
                            {
                                stPezzo1.AG_sParam1 = stPiecePar.sParam1;
                                stPezzo1.AG_sParam2 = stPiecePar.sParam2;
                                stPezzo1.AG_sParam3 = stPiecePar.sParam3;
                                stPezzo1.AG_sParam4 = stPiecePar.sParam4;
                                stPezzo1.AG_sParam5 = stPiecePar.sParam5;
                                stPezzo1.AG_sParam6 = stPiecePar.sParam6;
                                stPezzo1.AG_sParam7 = stPiecePar.sParam7;
                                stPezzo1.AG_sParam8 = stPiecePar.sParam8;
                                stPezzo1.AG_sParam9 = stPiecePar.sParam9;
                                stPezzo1.AG_sParam10 = stPiecePar.sParam10;
                                stPezzo1.AG_sParam11 = stPiecePar.sParam11;
                                stPezzo1.AG_sParam12 = stPiecePar.sParam12;
                                stPezzo1.AG_sParam13 = stPiecePar.sParam13;
                                stPezzo1.AG_sParam14 = stPiecePar.sParam14;
                                stPezzo1.AG_sParam15 = stPiecePar.sParam15;
                                bPresente = true;
                            }
                        }
                        // The write-back puts the modified piece in place of the one read out.
                        if( bPresente )
                            AG_aPezzi[w] = stPezzo1;
                    }
                }
				// Shared by every REP read from here on; an element without REP reuses the
				// previous value.
				string sRep2 = "";
				// Sum of the REP values of all PANEL elements under DRAW, used to tell repeated
				// first-operation panels from the last group.
				int nRipetizioni = 0;
				int nRipetStripesSemilav = 0;
				double dYProssResiduo = 0.0;
				// Pre-pass summing panel repetitions: REP=2 and REP=1 give 3. Upper-casing the
				// markup makes REP, Rep and rep all match.
				foreach (XmlNode nod in nodeDRAW)
				{
					if (nod.Name == "PANEL")
					{
						nPrimo = nod.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
						if (nPrimo >= 0)
						{
							nSecondo = nod.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
							if (nSecondo >= 0)
							{
								sRep2 = nod.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
							}
						}
						int nRep;
						// A REP that is not an integer adds nothing.
						if (int.TryParse(sRep2, out nRep))
							nRipetizioni += nRep;
					}
				}
				// With the checks armed, more than one panel repetition is error 1.
				if (bPuliteFinestre && nRipetizioni > 1)
					nErrore = 1;

				// REP of the current PANEL, parsed after its dimensions.
				int nNumPannelli = 0;
				// 1-based count of panel repetitions already treated as first operation; only
				// those panels advance it.
				int nCont = 1;
				// Set once any ELEMENT or ELEMENTNOSB is met; with bArdis and at most one panel
				// repetition, its absence opens errors 9 and 10.
				bool bWidthTrims = false;
				// Set when a stripe is lower than AG_sIngombroPinzeY; one condition for error 7.
				bool bTroppoPiccoli = false;

				// Last pass over DRAW. Its DIM, DATA and DIMTRIMS override the first pass, and
				// each PANEL builds the cut rows.
				foreach (XmlNode nod in nodeDRAW)
				{
					switch (nod.Name)
					{
						case "DIM":
						{
							// Disegno
							nPrimo = nod.OuterXml.IndexOf("L=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// Same width adjustments as the root DIM; this DRAW value is
									// what txtLarg finally shows, and the running-position checks
									// below compare against it.
									sLarghezza = nod.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimX)
										{
											Double dLarg = Convert.ToDouble(sLarghezza);
											dLarg += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama) + 1.0;
											Double dDimMin;
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoX(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama))
													dLarg -= dDimMin;
											}
											dLarg = Math.Round(dLarg, BeamMainForm1.AG_nDecimaliDouble);
											sLarghezza = dLarg.ToString();
										}
										else
										{
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX)
											{
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + -0.1, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
											else if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX2)
											{
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + (Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) + 0.1) * -1.0, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
										}
									}
									// Panel width
									AG_sLarghezzaPannello = txtLarg.Text;
									txtLarg.Text = sLarghezza;
									AG_sLargPrec = txtLarg.Text;
								}
							}
							nPrimo = nod.OuterXml.IndexOf("H=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// Same height adjustments as the root DIM; txtLung ends with
									// this value and bounds the stripe check.
									sAltezza = nod.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimY)
										{
											Double dAlt = Convert.ToDouble(sAltezza);
											dAlt += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY) + 1.0;
											Double dDimMin;
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoY(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY))
													dAlt -= dDimMin;
											}
											dAlt = Math.Round(dAlt, BeamMainForm1.AG_nDecimaliDouble);
											sAltezza = dAlt.ToString();
										}
										else
										{
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliY)
											{
												dArrot = Math.Round(Convert.ToDouble(sAltezza) + (Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) + 0.1) * -1.0, BeamMainForm1.AG_nDecimaliDouble);
												sAltezza = dArrot.ToString();
											}
										}
									}
									// Panel height
									AG_sLunghezzaPannello = txtLung.Text;
									txtLung.Text = sAltezza;
									AG_sLungPrec = txtLung.Text;
								}
							}
							nPrimo = nod.OuterXml.IndexOf("T=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "T=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sSpessore = nod.OuterXml.Substring(nPrimo + "T=\"".Length, nSecondo);
									// The caller receives the DRAW thickness whenever this section
									// has T.
									sSpessore5 = sSpessore;
									// Panel thickness
									AG_sSpessorePannello = txtSpes.Text;
									txtSpes.Text = sSpessore;
									AG_sSpesPrec = txtSpes.Text;
								}
							}
							break;
						}
						// Unlike the root DATA, Optim is read only at the end here and does not
						// gate the inverted-loading starting value.
						case "DATA":
						{
							nPrimo = nod.OuterXml.IndexOf("NumRepPan=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "NumRepPan=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sRipetizioni = nod.OuterXml.Substring(nPrimo + "NumRepPan=\"".Length, nSecondo);
									// NumRepPan is handled as in the first pass, text box included
									// when AG_bBeamBoardStandUp is false.
									AG_sNumPann = sRipetizioni;
									if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
									{
										txtNumPann.Text = sRipetizioni;
										AG_sNumPannPrec = txtNumPann.Text;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf("Rep=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "Rep=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sRipetizioni = nod.OuterXml.Substring(nPrimo + "Rep=\"".Length, nSecondo);
									// Rep text from DRAW replaces the root value for the caller.
									sRipet5 = sRipetizioni;
									AG_sRipetizioniPann = sRipetizioni;
								}
							}
							nPrimo = nod.OuterXml.IndexOf("CutSpeed=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "CutSpeed=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// Panel cutting speed
									sVelTaglio = nod.OuterXml.Substring(nPrimo + "CutSpeed=\"".Length, nSecondo);
									AG_sVelTaglio = sVelTaglio;
									txtVelTaglio.Text = sVelTaglio;
									AG_sVelTaglioPrec = txtVelTaglio.Text;
								}
							}
							nPrimo = nod.OuterXml.IndexOf("StripesSeq=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "StripesSeq=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sInvCarico = nod.OuterXml.Substring(nPrimo + "StripesSeq=\"".Length, nSecondo);
									// Without the marker, AG_sInvCaricoInit follows the file here
									// whatever Optim says.
									if (sInvCarico == "0")
									{
										// "Sequential Cut"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sInvCaricoInit = "0";
										chkInvCarico.Checked = false;
									}
									else if (sInvCarico == "1")
									{
										// "Inverted Loading"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sInvCaricoInit = "1";
										chkInvCarico.Checked = true;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf("NoOverlap=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "NoOverlap=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sSovrapEscl = nod.OuterXml.Substring(nPrimo + "NoOverlap=\"".Length, nSecondo);
									if (sSovrapEscl == "0")
									{
										// "Waste No Overlap"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sSovrapEsclInit = "0";
										chkSovrapEscl.Checked = false;
									}
									else if (sSovrapEscl == "1")
									{
										// "Waste No Overlap"
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sSovrapEsclInit = "1";
										chkSovrapEscl.Checked = true;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf("RearTrim=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "RearTrim=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// This pass leaves AG_nRifiloCoda as the first pass set it;
									// only the starting value and the check box follow the DRAW
									// copy.
									sRifiloCoda = nod.OuterXml.Substring(nPrimo + "RearTrim=\"".Length, nSecondo);
									if (sRifiloCoda == "0")
									{
										// NO RearTrim
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sRifiloCodaInit = "0";
										if (BeamMainForm1.AG_sTagliRipetuti != "2")
											chkRifiloCoda.Checked = false;
									}
									else if (sRifiloCoda == "1")
									{
										// RearTrim
										if (sPannelloXml.IndexOf("TEST_12345") < 0)
											AG_sRifiloCodaInit = "1";
										if (BeamMainForm1.AG_sTagliRipetuti != "2")
											chkRifiloCoda.Checked = true;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf("RepCuts=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "RepCuts=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sTagliRipetuti = nod.OuterXml.Substring(nPrimo + "RepCuts=\"".Length, nSecondo);
									// Same split-setting choice as the first pass, again keyed on
									// bPaginaPrima.
									if ((BeamMainForm1.AG_sSplitInPresa == "EDITOR" && bPaginaPrima == false) ||
											(BeamMainForm1.AG_sSplitInPresaPrima == "EDITOR" && bPaginaPrima == true))
									{
										if (sPannelloXml.IndexOf("TEST_12345") < 0 && BeamMainForm1.AG_sTagliRipetuti != "2")
										{
											if (sTagliRipetuti == "0")
											{
												// "Process Cuts"
												BeamMainForm1.btnTagli.Checked = true;
												BeamMainForm1.btnTagliRip.Checked = false;
												BeamMainForm1.btnSemiAut.Checked = false;
												BeamMainForm1.AG_bTagliRipEditor = false;
												BeamMainForm1.AG_sTagliRipetuti = "0";
												chkInvCarico.Enabled = true;
											}
											else if (sTagliRipetuti == "1")
											{
												// "Repeated Part Cuts"
												BeamMainForm1.btnTagli.Checked = false;
												BeamMainForm1.btnTagliRip.Checked = true;
												BeamMainForm1.btnSemiAut.Checked = false;
												BeamMainForm1.AG_bTagliRipEditor = true;
												BeamMainForm1.AG_sTagliRipetuti = "1";
												chkInvCarico.Enabled = false;
											}
										}
										else if (BeamMainForm1.AG_sTagliRipetuti == "2")
										{
											// Semi Auto
											sTagliRipetuti = "1";
										}
									}
									else if ((BeamMainForm1.AG_sSplitInPresa == "LISTER" && bPaginaPrima == false) ||
										(BeamMainForm1.AG_sSplitInPresaPrima == "LISTER" && bPaginaPrima == true))
									{
										if (sTagliRipetuti == "0")
										{
											// "Process Cuts"
											BeamMainForm1.AG_bTagliRipLister = false;
										}
										else if (sTagliRipetuti == "1")
										{
											// "Repeated Part Cuts"
											BeamMainForm1.AG_bTagliRipLister = true;
										}
									}
								}
								// In this pass, mode "2" on the main form forces sTagliRipetuti to
								// "1" whatever the split setting, so every stripe row uses
								// resource 31.
								if (sPannelloXml.IndexOf("TEST_12345") < 0 && BeamMainForm1.AG_sTagliRipetuti != "2")
								{
									if (sTagliRipetuti == "1")
									{
										// "Repeated Part Cuts"
										BeamMainForm1.btnTagli.Checked = false;
										BeamMainForm1.btnTagliRip.Checked = true;
										BeamMainForm1.btnSemiAut.Checked = false;
									}
									else if (sTagliRipetuti == "0")
									{
										// "Process Cuts"
										BeamMainForm1.btnTagli.Checked = true;
										BeamMainForm1.btnTagliRip.Checked = false;
										BeamMainForm1.btnSemiAut.Checked = false;
									}
								}
								else if (BeamMainForm1.AG_sTagliRipetuti == "2")
								{
									// "Semi Automatic"
									sTagliRipetuti = "1";
								}
							}
							// Read last, so this is the value the caller gets back.
							nPrimo = nod.OuterXml.IndexOf("Optim=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "Optim=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sOptim5 = nod.OuterXml.Substring(nPrimo + "Optim=\"".Length, nSecondo);
								}
							}
							break;
						}
						// Same trim handling as the first pass; blank values keep the current
						// trims.
						case "DIMTRIMS":
						{
							nPrimo = nod.OuterXml.IndexOf ("PreCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "PreCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel pre-cut
									sRifiloPretaglio = nod.OuterXml.Substring (nPrimo + "PreCut=\"".Length, nSecondo);
									if( sRifiloPretaglio.Trim() != "" )
                                    {
										AG_sRifiloPretaglio = sRifiloPretaglio;
										if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
										{
											txtRifiloPretaglio.Text = sRifiloPretaglio;
											AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
										}
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("LongCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "LongCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel longitudinal trim
									sRifiloLong = nod.OuterXml.Substring (nPrimo + "LongCut=\"".Length, nSecondo);
									if( sRifiloLong.Trim() != "" )
                                    {
										AG_sRifiloLong = sRifiloLong;
										txtRifiloLong.Text = sRifiloLong;
										AG_sRifiloLongPrec = txtRifiloLong.Text;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("TransvCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "TransvCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel side-cut
									sRifiloTrasv = nod.OuterXml.Substring (nPrimo + "TransvCut=\"".Length, nSecondo);
									if( sRifiloTrasv.Trim() != "" )
                                    {
										AG_sRifiloTrasversale = sRifiloTrasv;
										txtRifiloTrasversale.Text = sRifiloTrasv;
										AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf ("ZCut=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring (nPrimo + "ZCut=\"".Length).IndexOf ("\"");
								if (nSecondo >= 0)
								{
									// Panel Z cuts
									sRifiloZeta = nod.OuterXml.Substring (nPrimo + "ZCut=\"".Length, nSecondo);
									if( sRifiloZeta.Trim() != "" )
                                    {
										AG_sRifiloZeta = sRifiloZeta;
										if (BeamBoard.Program.AG_bBeamBoardStandUp == false)
										{
											txtRifiloZeta.Text = sRifiloZeta;
											AG_sRifiloZetaPrec = txtRifiloZeta.Text;
										}
									}
								}
							}
							break;
						}
						case "PANEL":
						{
							// VerificaPretaglio receives the whole DRAW node by reference plus
							// this panel's markup. A true result marks the panel as first
							// operation, which changes its labels and skips the transverse width
							// reduction.
							bool bPrimaOperFaccia = VerificaPretaglio(ref nodeDRAW, nod.OuterXml);
							nPrimo = nod.OuterXml.IndexOf("ID=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "ID=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// The panel ID later tags the panel row, or the next existing
									// row when bShow is false.
									sId = nod.OuterXml.Substring(nPrimo + "ID=\"".Length, nSecondo);
								}
							}
							nPrimo = nod.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									// Panel REP, read case-insensitively as in the pre-pass.
									sRep2 = nod.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
								}
							}
							// The DIM width rules apply here, but the 0.1 and blade-plus-0.1
							// reductions only to a panel that is not first operation while nCont
							// is still 1.
							nPrimo = nod.OuterXml.IndexOf("L=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sLarghezza = nod.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimX)
										{
											Double dLarg = Convert.ToDouble(sLarghezza);
											dLarg += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama) + 1.0;
											Double dDimMin;
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoX(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(BeamMainForm1.AG_sIngombroLama))
													dLarg -= dDimMin;
											}
											dLarg = Math.Round(dLarg, BeamMainForm1.AG_nDecimaliDouble);
											sLarghezza = dLarg.ToString();
										}
										else
										{
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX && !bPrimaOperFaccia && nCont == 1)
											{
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + -0.1, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
											else if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX2 && !bPrimaOperFaccia && nCont == 1)
											{
												dArrot = Math.Round(Convert.ToDouble(sLarghezza) + (Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) + 0.1) * -1.0, BeamMainForm1.AG_nDecimaliDouble);
												sLarghezza = dArrot.ToString();
											}
										}
									}
								}
							}
							nPrimo = nod.OuterXml.IndexOf("H=\"");
							if (nPrimo >= 0)
							{
								nSecondo = nod.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
								if (nSecondo >= 0)
								{
									sAltezza = nod.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
									if (sPannelloXml.IndexOf("TEST_12345") < 0)
									{
										// The DimY rule matches DIM, but the transverse-Y option
										// here removes only 0.1, not blade plus 0.1: 800 becomes
										// 799.9.
										if (BeamMainForm1.AG_bOttimizzazioneArdisRipetDimY)
										{
											Double dAlt = Convert.ToDouble(sAltezza);
											dAlt += Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY) + 1.0;
											Double dDimMin;
											if (BeamMainForm1.TrovaDimensioneMinimaPezzoY(out dDimMin))
											{
												if (dDimMin < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY))
													dAlt -= dDimMin;
											}
											dAlt = Math.Round(dAlt, BeamMainForm1.AG_nDecimaliDouble);
											sAltezza = dAlt.ToString();
										}
										else
										{
											if (BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliY)
											{
												dArrot = Math.Round(Convert.ToDouble(sAltezza) + -0.1, BeamMainForm1.AG_nDecimaliDouble);
												sAltezza = dArrot.ToString();
											}
										}
									}
								}
							}
							// A REP that is not an integer leaves nNumPannelli at 0, so nCont
							// would not advance past this panel.
							int.TryParse(sRep2, out nNumPannelli);
							// Every panel group before the last repetition counts as first
							// operation. With nRipetizioni 3, a first PANEL with REP=2 starts at
							// nCont 1, which is below 3, and moves it to 3; a second PANEL with
							// REP=1 then sees 3 and stays a second operation unless
							// VerificaPretaglio said otherwise.
							if (nCont < nRipetizioni && nRipetizioni > 1)
								bPrimaOperFaccia = true;
							if (bPrimaOperFaccia)
							{
								if (bShow)
								{
									// After Rows.Add, the new row is addressed as Count - 2, so
									// the grid's last row is never the one written;
									// AggiungeColonna gets the same index.
									grdTagli.Rows.Add ();
									AggiungeColonna(grdTagli.Rows.Count - 2);
									// "1st Op Face Cut"
									Funzioni.RisorsaStringa (21, BeamMainForm1.AG_sLingua, out sErrore);
									// Resource 21 labels cell 0, cell 1 holds the adjusted panel
									// width, cell 2 the REP text, and the row Tag the panel ID.
									grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
									grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [1].Value = sLarghezza;
									grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [2].Value = sRep2;
									grdTagli.Rows [grdTagli.Rows.Count - 2].Tag = sId;
								}
								else
								{
									// Without bShow the rows already exist. IDs go to them in
									// document order, and once the index passes the end, each
									// further ID lands on the last row.
									if (nRigaSelezionata < grdTagli.Rows.Count)
										grdTagli.Rows [nRigaSelezionata].Tag = sId;
									else
										grdTagli.Rows [grdTagli.Rows.Count - 1].Tag = sId;
									nRigaSelezionata ++;
								}
								// Only first-operation panels advance nCont, by their own REP.
								nCont += nNumPannelli;
							}
							// Running Y position for this panel's stripes, starting at the
							// longitudinal trim and reset for each PANEL.
							double dTemp = Convert.ToDouble(AG_sRifiloLong);
							if (nod.HasChildNodes) 
							{
								// Stripe repetitions in this panel whose running end passes the
								// usable length; it accumulates across all stripes of the panel.
								int nContaFinest = 0;
								// Children are walked with FirstChild and NextSibling, so text and
								// comment nodes are visited too and match none of the names.
								for (XmlNode nod2 = nod.FirstChild; nod2!=null; nod2 = nod2.NextSibling)
								{
									if (nod2.Name == "STRIPE")
									{
										nPrimo = nod2.OuterXml.IndexOf("ID=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "ID=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												// Stripe ID replaces the panel ID in sId; grooves,
												// windows and labels below use whichever ID was read
												// last.
												sId = nod2.OuterXml.Substring(nPrimo + "ID=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sRep2 = nod2.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("L=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sLarghezza = nod2.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("H=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sAltezza = nod2.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
											}
										}
										// Stripe rows show the stripe height in cell 1, where
										// panel rows show width: each nesting level swaps the
										// axis.
										if( bShow )
										{
											grdTagli.Rows.Add ();
											AggiungeColonna(grdTagli.Rows.Count - 2);
											// RepCuts "0" gives resource 27 for a first-operation
											// stripe and 22 otherwise; any other value, the forced
											// "1" included, gives 31.
											if (sTagliRipetuti == "0")
											{
												if (bPrimaOperFaccia)
												{
													//Sequence optimization.
													Funzioni.RisorsaStringa (27, BeamMainForm1.AG_sLingua, out sErrore);
													grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
												}
												else
												{
													// "2nd Op Face Cut"
													Funzioni.RisorsaStringa (22, BeamMainForm1.AG_sLingua, out sErrore);
													grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
												}
											}
											else
											{
												// "Repeated Face Cut"
												Funzioni.RisorsaStringa (31, BeamMainForm1.AG_sLingua, out sErrore);
												grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
											}
											grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [1].Value = sAltezza;
											grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [2].Value = sRep2;
											grdTagli.Rows [grdTagli.Rows.Count - 2].Tag = sId;
										}
										else
										{
											if (nRigaSelezionata < grdTagli.Rows.Count)
												grdTagli.Rows[nRigaSelezionata].Tag = sId;
											else
												grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
											nRigaSelezionata ++;
										}
										if (bPuliteFinestre)
										{
											// A stripe lower than AG_sIngombroPinzeY sets
											// bTroppoPiccoli for the rest of the read.
											if (Convert.ToDouble(sAltezza) < Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY))
												bTroppoPiccoli = true;
											// Each repetition adds height plus AG_sSpessoreLama
											// and counts when it ends past txtLung minus
											// AG_sIngombroPinzeY minus 1. With trim 10, length
											// 800, 50 and blade 4, the limit is 749: H=300, REP=3
											// reaches 314, 618 and 922, counting 1; a further
											// H=40, REP=2 reaches 966 and 1010, bringing the count
											// to 3.
											for (int s = 0; s < Convert.ToInt32(sRep2); s++)
											{
												dTemp += Convert.ToDouble(sAltezza) + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
												if (dTemp > Convert.ToDouble(txtLung.Text) - Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeY) - 1.0)
													nContaFinest ++;
											}
											// Error 7 needs more than one overflowing repetition,
											// bArdis, a too-small stripe and
											// AG_bOttimizzazioneArdisRipetDimY5 still false.
											// Setting that flag keeps this error from being raised
											// again while it stays set.
											if( nContaFinest > 1 && !BeamMainForm1.AG_bOttimizzazioneArdisRipetDimY5 && bArdis && bTroppoPiccoli)
											{
												nErrore = 7;
												BeamMainForm1.AG_bOttimizzazioneArdisRipetDimY5 = true;
											}
											// Last running Y position, appended to message 7.
											dX = dTemp;
										}
										else if (bArdis)
										{
											for (int s = 0; s < Convert.ToInt32(sRep2); s++)
												dYProssResiduo += Convert.ToDouble(sAltezza);
											nRipetStripesSemilav += Convert.ToInt32(sRep2);
										}
										// Height of the previous ELEMENTZ in this stripe, across
										// all its elements; 0 means none yet, which exempts the
										// first from error 6.
										double dSplitHeightPrec = 0.0;
										// Running X position for this stripe's elements, starting
										// at the transverse trim.
										double dX3 = Convert.ToDouble(AG_sRifiloTrasversale);
										if (nod2.HasChildNodes) 
										{
											// Element repetitions in this stripe whose running end
											// passes the usable width.
											int nContaFinestOrizz = 0;
											for (XmlNode nod3 = nod2.FirstChild; nod3!=null; nod3 = nod3.NextSibling)
											{
												// ELEMENTNOSB is handled like ELEMENT apart from its
												// second-operation label.
												if (nod3.Name == "ELEMENT" || nod3.Name == "ELEMENTNOSB")
												{
													nPrimo = nod3.OuterXml.IndexOf("ID=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "ID=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															// Element ID; nested grooves, windows and labels
															// pick it up unless a deeper ELEMENTZ or ELEMENTW
															// replaces it.
															sId = nod3.OuterXml.Substring(nPrimo + "ID=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sRep2 = nod3.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("L=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sLarghezza = nod3.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("H=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sAltezza = nod3.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
														}
													}
													if( bShow )
													{
														// Element rows show the width in cell 1, labeled 28
														// in the first operation, 23 for ELEMENTNOSB and 24
														// otherwise.
														grdTagli.Rows.Add ();
														AggiungeColonna(grdTagli.Rows.Count - 2);
														// Table sequence  
														if (bPrimaOperFaccia)
														{
															Funzioni.RisorsaStringa (28, BeamMainForm1.AG_sLingua, out sErrore);
															grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
														}
															// "2nd Op Side-head Cut"
														else if (nod3.Name == "ELEMENTNOSB")
														{
															Funzioni.RisorsaStringa (23, BeamMainForm1.AG_sLingua, out sErrore);
															grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
														}
															// "2nd Op Face Cut"
														else
														{
															Funzioni.RisorsaStringa (24, BeamMainForm1.AG_sLingua, out sErrore);
															grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
														}
														grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [1].Value = sLarghezza;
														grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [2].Value = sRep2;
														grdTagli.Rows [grdTagli.Rows.Count - 2].Tag = sId;
													}
													else
													{
														// As with stripes, an element without bShow only
														// stamps its ID on the next existing row.
														if (nRigaSelezionata < grdTagli.Rows.Count)
															grdTagli.Rows[nRigaSelezionata].Tag = sId;
														else
															grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
														nRigaSelezionata ++;
													}
													if (bPuliteFinestre)
													{
														// Each repetition adds width plus AG_sSpessoreLama
														// and counts when it passes txtLarg minus
														// AG_sIngombroPinzeX, AG_sIngombroLama and 1. Width
														// 800, 50, 4.4, trim 10 and blade 4 give a limit of
														// 744.6: L=400, REP=2 reaches 414 and 818, counting
														// 1.
														for (int s = 0; s < Convert.ToInt32(sRep2); s++)
														{
															dX3 += Convert.ToDouble(sLarghezza) + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
															if (dX3 > Convert.ToDouble(txtLarg.Text) - Convert.ToDouble(BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(BeamMainForm1.AG_sIngombroLama) - 1.0)
																nContaFinestOrizz ++;
														}
														// More than one overflowing element repetition in
														// the stripe is error 8, and dY goes into the
														// message.
														if (nContaFinestOrizz > 1)
															nErrore = 8;
														dY = dX3;
													}
													// Any element, even one emptied by the checks above,
													// counts for the trim errors at the end.
													bWidthTrims = true;
													// Position of the next ELEMENTZ within this element,
													// from 1, for error 5.
													int nColonne = 1;
													if (nod3.HasChildNodes) 
													{
														for (XmlNode nod4 = nod3.FirstChild; nod4!=null; nod4 = nod4.NextSibling)
														{
															if (nod4.Name == "ELEMENTZ")
															{
																// ELEMENTZ reads the same ID, REP, L and H
																// attributes as its parent levels.
																nPrimo = nod4.OuterXml.IndexOf("ID=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "ID=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sId = nod4.OuterXml.Substring(nPrimo + "ID=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sRep2 = nod4.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("L=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sLarghezza = nod4.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("H=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sAltezza = nod4.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
																	}
																}
																// ELEMENTZ rows show the height in cell 1, labeled
																// 29 in the first operation and 25 otherwise.
																if( bShow )
																{
																	grdTagli.Rows.Add ();
																	AggiungeColonna(grdTagli.Rows.Count - 2);
																	// Table sequence
																	if (bPrimaOperFaccia)
																	{
																		Funzioni.RisorsaStringa (29, BeamMainForm1.AG_sLingua, out sErrore);
																		grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
																	}
																	//"2nd Op Closed Head Cut"
																	else
																	{
																		Funzioni.RisorsaStringa (25, BeamMainForm1.AG_sLingua, out sErrore);
																		grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
																	}
																	grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [1].Value = sAltezza;
																	grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [2].Value = sRep2;
																	grdTagli.Rows [grdTagli.Rows.Count - 2].Tag = sId;
																}
																else
																{
																	if (nRigaSelezionata < grdTagli.Rows.Count)
																		grdTagli.Rows[nRigaSelezionata].Tag = sId;
																	else
																		grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																	nRigaSelezionata ++;
																}
																// With the checks armed, an ELEMENTZ that repeats or
																// is not the first in its element is error 5.
																if (bPuliteFinestre)
																{
																	// Check pieces <= Split Height (mm) for repeated cuts and optimization enabled = Trims disabled
																	if (Convert.ToInt32(sRep2) > 1 || nColonne > 1)
																		nErrore = 5;
																	// Error 6 when this split height exceeds the
																	// previous one in the stripe, compared with a 0.001
																	// tolerance on the zero test: 300 after 250 raises
																	// it, 250 after 300 does not.
																	if (Convert.ToDouble(sAltezza) > dSplitHeightPrec && !Funzioni.Uguale(dSplitHeightPrec, 0.0, 0.001))
																		nErrore = 6;
																	dSplitHeightPrec = Convert.ToDouble(sAltezza);
																}
																// Counts ELEMENTZ children even when bPuliteFinestre
																// is false, though only the checks above read it.
																nColonne ++;

																if (nod4.HasChildNodes) 
																{
																	for (XmlNode nod5 = nod4.FirstChild; nod5!=null; nod5 = nod5.NextSibling)
																	{
																		// ELEMENTW rows show the width, labeled 30 or 26.
																		// With the checks armed, any ELEMENTW is error 4.
																		if (nod5.Name == "ELEMENTW")
																		{
																			nPrimo = nod5.OuterXml.IndexOf("ID=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "ID=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sId = nod5.OuterXml.Substring(nPrimo + "ID=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sRep2 = nod5.OuterXml.ToUpperInvariant().Substring(nPrimo + "REP=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("L=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "L=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sLarghezza = nod5.OuterXml.Substring(nPrimo + "L=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("H=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "H=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sAltezza = nod5.OuterXml.Substring(nPrimo + "H=\"".Length, nSecondo);
																				}
																			}
																			if( bShow )
																			{
																				grdTagli.Rows.Add ();
																				AggiungeColonna(grdTagli.Rows.Count - 2);
																				// Table sequence
																				if (bPrimaOperFaccia)
																				{
																					Funzioni.RisorsaStringa (30, BeamMainForm1.AG_sLingua, out sErrore);
																					grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
																				}
																				//"2nd Op Open Head Cut"
																				else
																				{
																					Funzioni.RisorsaStringa (26, BeamMainForm1.AG_sLingua, out sErrore);
																					grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [0].Value = sErrore;
																				}
																				grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [1].Value = sLarghezza;
																				grdTagli.Rows [grdTagli.Rows.Count - 2].Cells [2].Value = sRep2;
																				grdTagli.Rows [grdTagli.Rows.Count - 2].Tag = sId;
																			}
																			else
																			{
																				if (nRigaSelezionata < grdTagli.Rows.Count)
																					grdTagli.Rows[nRigaSelezionata].Tag = sId;
																				else
																					grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																				nRigaSelezionata ++;
																			}
																			if (bPuliteFinestre)
																				nErrore = 4;
																			if (nod5.HasChildNodes) 
																			{
																				for (XmlNode nod6 = nod5.FirstChild; nod6!=null; nod6 = nod6.NextSibling)
																				{
																					// Grooves sit under ELEMENTW here, and also under
																					// ELEMENTZ, ELEMENT, STRIPE and PANEL below; each
																					// level reads the same seventeen fields.
																					if (nod6.Name == "GROOVE") //cava
																					{
																						nPrimo = nod6.OuterXml.IndexOf("Num=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sNum = nod6.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Orient=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Orient=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sDir = nod6.OuterXml.Substring(nPrimo + "Orient=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QL=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQL = nod6.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QR=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQR = nod6.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QD=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQD = nod6.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Depth=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Depth=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sDepth = nod6.OuterXml.Substring(nPrimo + "Depth=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("DimY=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sDimY = nod6.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																							}
																						}
																						// The Interr value is carried in sStop.
																						nPrimo = nod6.OuterXml.IndexOf("Interr=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Interr=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sStop = nod6.OuterXml.Substring(nPrimo + "Interr=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Corr=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sCorr = nod6.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Distanza=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Distanza=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sDistanza = nod6.OuterXml.Substring(nPrimo + "Distanza=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Ripetizioni=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sRipetizioni = nod6.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Record=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Record=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sRecord = nod6.OuterXml.Substring(nPrimo + "Record=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("LungBox=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sLungBox = nod6.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("AltBox=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sAltBox = nod6.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("OffsetSx=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sOffsetSx = nod6.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("OffsetDx=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sOffsetDx = nod6.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("AutoCorr=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sAutoCorr = nod6.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																							}
																						}
																						if (bShow)
																						{
																							// Seventeen fields, each ending in ;, are appended
																							// to the Tag of cell 4 on the current row, so
																							// several grooves on one row follow one another; a
																							// null Tag concatenates as empty.
																							DataGridViewCell cell = grdTagli.Rows [grdTagli.Rows.Count -2].Cells [4];
																							cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
																								sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
																						}
																						else
																						{
																							// Without bShow a groove also takes a row index and
																							// stamps it with the current sId, the ID of the
																							// enclosing element.
																							if (nRigaSelezionata < grdTagli.Rows.Count)
																								grdTagli.Rows[nRigaSelezionata].Tag = sId;
																							else
																								grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																							nRigaSelezionata ++;
																						}
																						// With the checks armed, any groove is error 2;
																						// bSolchiFinestre tells the caller that grooves or
																						// windows exist.
																						if (bPuliteFinestre)
																							nErrore = 2;
																						bSolchiFinestre = true;
																					}	// cava
																					// Windows read eleven fields; their DimY goes into
																					// sDimZ, apart from the groove's sDimY.
																					if (nod6.Name == "WINDOW") //finestre
																					{
																						nPrimo = nod6.OuterXml.IndexOf("Num=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sNum = nod6.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QL=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQL = nod6.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QR=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQR = nod6.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("QD=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sQD = nod6.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("DimY=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sDimZ = nod6.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("Corr=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sCorr = nod6.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("CentraOriz=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sCentraOriz = nod6.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("CentraVert=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "CentraVert=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sCentraVert = nod6.OuterXml.Substring(nPrimo + "CentraVert=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("LungBox=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sLungBox = nod6.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("AltBox=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sAltBox = nod6.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																							}
																						}
																						nPrimo = nod6.OuterXml.IndexOf("AutoCorr=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sAutoCorr = nod6.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																							}
																						}
																						if (bShow)
																						{
																							// Unlike grooves, the window tag on cell 5 is
																							// overwritten, so only the last window of a row is
																							// kept.
																							grdTagli.Rows [grdTagli.Rows.Count -2].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
																								sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
																						}
																						else
																						{
																							if (nRigaSelezionata < grdTagli.Rows.Count)
																								grdTagli.Rows[nRigaSelezionata].Tag = sId;
																							else
																								grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																							nRigaSelezionata ++;
																						}
																						// With the checks armed, any window is error 3.
																						if (bPuliteFinestre)
																							nErrore = 3;
																						bSolchiFinestre = true;
																					}	//finestre
																					// Labels count only when bTrimsCols is set;
																					// otherwise they are skipped silently.
																					if (bTrimsCols && nod6.Name == "LABEL")
																					{
																						nPrimo = nod6.OuterXml.IndexOf("Code=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Code=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sCode = nod6.OuterXml.Substring(nPrimo + "Code=\"".Length, nSecondo);
																							}
																						}
																						// The Rep read here never reaches a tag, because
																						// with bShow it is replaced by "1".
																						nPrimo = nod6.OuterXml.IndexOf("Rep=\"");
																						if (nPrimo >= 0)
																						{
																							nSecondo = nod6.OuterXml.Substring(nPrimo + "Rep=\"".Length).IndexOf("\"");
																							if (nSecondo >= 0)
																							{
																								sRipetizioni = nod6.OuterXml.Substring(nPrimo + "Rep=\"".Length, nSecondo);
																							}
																						}
																						if (bShow)
																						{
																							sRipetizioni = "1";
																							// Cell 3's Tag becomes code;ID;1; with the current
																							// sId, and each further label on the row overwrites
																							// it.
																							grdTagli.Rows [grdTagli.Rows.Count -2].Cells [3].Tag = sCode + ";" + sId + ";" + sRipetizioni + ";";
																						}
																					}

																				}	// fine nod6
																			}	// fine HasChildNodes
																		}	// fine if elementw
																		// Grooves, windows and labels directly under an
																		// ELEMENTZ use the same fields and the same cells of
																		// the current row as under ELEMENTW.
																		if (nod5.Name == "GROOVE") //cava
																		{
																			nPrimo = nod5.OuterXml.IndexOf("Num=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sNum = nod5.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Orient=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Orient=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sDir = nod5.OuterXml.Substring(nPrimo + "Orient=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QL=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQL = nod5.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QR=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQR = nod5.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QD=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQD = nod5.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Depth=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Depth=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sDepth = nod5.OuterXml.Substring(nPrimo + "Depth=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("DimY=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sDimY = nod5.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Interr=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Interr=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sStop = nod5.OuterXml.Substring(nPrimo + "Interr=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Corr=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sCorr = nod5.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Distanza=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Distanza=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sDistanza = nod5.OuterXml.Substring(nPrimo + "Distanza=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Ripetizioni=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sRipetizioni = nod5.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Record=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Record=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sRecord = nod5.OuterXml.Substring(nPrimo + "Record=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("LungBox=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sLungBox = nod5.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("AltBox=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sAltBox = nod5.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("OffsetSx=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sOffsetSx = nod5.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("OffsetDx=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sOffsetDx = nod5.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("AutoCorr=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sAutoCorr = nod5.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																				}
																			}
																			// The groove is appended to the row of the ELEMENTZ
																			// or of whatever row was added last.
																			if (bShow)
																			{
																				DataGridViewCell cell = grdTagli.Rows [grdTagli.Rows.Count -2].Cells [4];
																				cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
																					sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
																			}
																			else
																			{
																				if (nRigaSelezionata < grdTagli.Rows.Count)
																					grdTagli.Rows[nRigaSelezionata].Tag = sId;
																				else
																					grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																				nRigaSelezionata ++;
																			}
																			if (bPuliteFinestre)
																				nErrore = 2;
																			bSolchiFinestre = true;
																		}	// cava
																		if (nod5.Name == "WINDOW") //finestre
																		{
																			nPrimo = nod5.OuterXml.IndexOf("Num=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sNum = nod5.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QL=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQL = nod5.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QR=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQR = nod5.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("QD=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sQD = nod5.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("DimY=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sDimZ = nod5.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Corr=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sCorr = nod5.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("CentraOriz=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sCentraOriz = nod5.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("CentraVert=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "CentraVert=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sCentraVert = nod5.OuterXml.Substring(nPrimo + "CentraVert=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("LungBox=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sLungBox = nod5.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("AltBox=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sAltBox = nod5.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("AutoCorr=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sAutoCorr = nod5.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																				}
																			}
																			// A later window on the same row replaces this tag.
																			if (bShow)
																			{
																				grdTagli.Rows [grdTagli.Rows.Count -2].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
																					sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
																			}
																			else
																			{
																				if (nRigaSelezionata < grdTagli.Rows.Count)
																					grdTagli.Rows[nRigaSelezionata].Tag = sId;
																				else
																					grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																				nRigaSelezionata ++;
																			}
																			if (bPuliteFinestre)
																				nErrore = 3;
																			bSolchiFinestre = true;
																		}	//finestre
																		if (bTrimsCols && nod5.Name == "LABEL")
																		{
																			nPrimo = nod5.OuterXml.IndexOf("Code=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Code=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sCode = nod5.OuterXml.Substring(nPrimo + "Code=\"".Length, nSecondo);
																				}
																			}
																			nPrimo = nod5.OuterXml.IndexOf("Rep=\"");
																			if (nPrimo >= 0)
																			{
																				nSecondo = nod5.OuterXml.Substring(nPrimo + "Rep=\"".Length).IndexOf("\"");
																				if (nSecondo >= 0)
																				{
																					sRipetizioni = nod5.OuterXml.Substring(nPrimo + "Rep=\"".Length, nSecondo);
																				}
																			}
																			if (bShow)
																			{
																				sRipetizioni = "1";
																				grdTagli.Rows [grdTagli.Rows.Count -2].Cells [3].Tag = sCode + ";" + sId + ";" + sRipetizioni + ";";
																			}
																		}
																	}	// fine nod5
																}	// fine HasChildNodes
															} // fine if elementz
															// Grooves, windows and labels directly under an
															// ELEMENT attach to the last row added, which is the
															// element row or the row of its last ELEMENTZ or
															// ELEMENTW.
															if (nod4.Name == "GROOVE") //cava
															{
																nPrimo = nod4.OuterXml.IndexOf("Num=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sNum = nod4.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Orient=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Orient=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sDir = nod4.OuterXml.Substring(nPrimo + "Orient=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QL=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQL = nod4.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QR=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQR = nod4.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QD=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQD = nod4.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Depth=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Depth=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sDepth = nod4.OuterXml.Substring(nPrimo + "Depth=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("DimY=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sDimY = nod4.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Interr=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Interr=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sStop = nod4.OuterXml.Substring(nPrimo + "Interr=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Corr=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sCorr = nod4.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Distanza=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Distanza=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sDistanza = nod4.OuterXml.Substring(nPrimo + "Distanza=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Ripetizioni=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sRipetizioni = nod4.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Record=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Record=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sRecord = nod4.OuterXml.Substring(nPrimo + "Record=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("LungBox=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sLungBox = nod4.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("AltBox=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sAltBox = nod4.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("OffsetSx=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sOffsetSx = nod4.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("OffsetDx=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sOffsetDx = nod4.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("AutoCorr=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sAutoCorr = nod4.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																	}
																}
																if (bShow)
																{
																	DataGridViewCell cell = grdTagli.Rows [grdTagli.Rows.Count -2].Cells [4];
																	cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
																		sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
																}
																else
																{
																	if (nRigaSelezionata < grdTagli.Rows.Count)
																		grdTagli.Rows[nRigaSelezionata].Tag = sId;
																	else
																		grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																	nRigaSelezionata ++;
																}
																if (bPuliteFinestre)
																	nErrore = 2;
																bSolchiFinestre = true;
															}	// cava
															if (nod4.Name == "WINDOW") //finestre
															{
																nPrimo = nod4.OuterXml.IndexOf("Num=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sNum = nod4.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QL=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQL = nod4.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QR=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQR = nod4.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("QD=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sQD = nod4.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("DimY=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sDimZ = nod4.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Corr=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sCorr = nod4.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("CentraOriz=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sCentraOriz = nod4.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("CentraVert=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "CentraVert=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sCentraVert = nod4.OuterXml.Substring(nPrimo + "CentraVert=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("LungBox=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sLungBox = nod4.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("AltBox=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sAltBox = nod4.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("AutoCorr=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sAutoCorr = nod4.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
																	}
																}
																if (bShow)
																{
																	grdTagli.Rows [grdTagli.Rows.Count -2].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
																		sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
																}
																else
																{
																	if (nRigaSelezionata < grdTagli.Rows.Count)
																		grdTagli.Rows[nRigaSelezionata].Tag = sId;
																	else
																		grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
																	nRigaSelezionata ++;
																}
																if (bPuliteFinestre)
																	nErrore = 3;
																bSolchiFinestre = true;
															}	//finestre
															// With bShow, the label tag lands on the last row
															// added.
															if (bTrimsCols && nod4.Name == "LABEL")
															{
																nPrimo = nod4.OuterXml.IndexOf("Code=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Code=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sCode = nod4.OuterXml.Substring(nPrimo + "Code=\"".Length, nSecondo);
																	}
																}
																nPrimo = nod4.OuterXml.IndexOf("Rep=\"");
																if (nPrimo >= 0)
																{
																	nSecondo = nod4.OuterXml.Substring(nPrimo + "Rep=\"".Length).IndexOf("\"");
																	if (nSecondo >= 0)
																	{
																		sRipetizioni = nod4.OuterXml.Substring(nPrimo + "Rep=\"".Length, nSecondo);
																	}
																}
																if (bShow)
																{
																	sRipetizioni = "1";
																	grdTagli.Rows [grdTagli.Rows.Count -2].Cells [3].Tag = sCode + ";" + sId + ";" + sRipetizioni + ";";
																}
															}
														}	// fine nod4
													}	// fine HasChildNodes
												} // fine if element
												// Grooves, windows and labels directly under a
												// STRIPE attach to the last row added within it.
												if (nod3.Name == "GROOVE") //cava
												{
													nPrimo = nod3.OuterXml.IndexOf("Num=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sNum = nod3.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Orient=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Orient=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sDir = nod3.OuterXml.Substring(nPrimo + "Orient=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QL=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQL = nod3.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QR=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQR = nod3.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QD=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQD = nod3.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Depth=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Depth=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sDepth = nod3.OuterXml.Substring(nPrimo + "Depth=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("DimY=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sDimY = nod3.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Interr=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Interr=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sStop = nod3.OuterXml.Substring(nPrimo + "Interr=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Corr=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sCorr = nod3.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Distanza=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Distanza=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sDistanza = nod3.OuterXml.Substring(nPrimo + "Distanza=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Ripetizioni=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sRipetizioni = nod3.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Record=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Record=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sRecord = nod3.OuterXml.Substring(nPrimo + "Record=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("LungBox=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sLungBox = nod3.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("AltBox=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sAltBox = nod3.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("OffsetSx=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sOffsetSx = nod3.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("OffsetDx=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sOffsetDx = nod3.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("AutoCorr=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sAutoCorr = nod3.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
														}
													}
													if (bShow)
													{
														DataGridViewCell cell = grdTagli.Rows [grdTagli.Rows.Count -2].Cells [4];
														cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
															sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
													}
													else
													{
														if (nRigaSelezionata < grdTagli.Rows.Count)
															grdTagli.Rows[nRigaSelezionata].Tag = sId;
														else
															grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
														nRigaSelezionata ++;
													}
													if (bPuliteFinestre)
														nErrore = 2;
													bSolchiFinestre = true;
												}	// cava
												if (nod3.Name == "WINDOW") //finestre
												{
													nPrimo = nod3.OuterXml.IndexOf("Num=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sNum = nod3.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QL=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQL = nod3.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QR=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQR = nod3.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("QD=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sQD = nod3.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("DimY=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sDimZ = nod3.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Corr=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sCorr = nod3.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("CentraOriz=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sCentraOriz = nod3.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("CentraVert=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "CentraVert=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sCentraVert = nod3.OuterXml.Substring(nPrimo + "CentraVert=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("LungBox=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sLungBox = nod3.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("AltBox=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sAltBox = nod3.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("AutoCorr=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sAutoCorr = nod3.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
														}
													}
													if (bShow)
													{
														grdTagli.Rows [grdTagli.Rows.Count -2].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
															sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
													}
													else
													{
														if (nRigaSelezionata < grdTagli.Rows.Count)
															grdTagli.Rows[nRigaSelezionata].Tag = sId;
														else
															grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
														nRigaSelezionata ++;
													}
													if (bPuliteFinestre)
														nErrore = 3;
													bSolchiFinestre = true;
												}	//finestre
												// A stripe-level label tag on the current row uses
												// the stripe's or a deeper element's ID, whichever
												// was read last.
												if (bTrimsCols && nod3.Name == "LABEL")
												{
													nPrimo = nod3.OuterXml.IndexOf("Code=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Code=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sCode = nod3.OuterXml.Substring(nPrimo + "Code=\"".Length, nSecondo);
														}
													}
													nPrimo = nod3.OuterXml.IndexOf("Rep=\"");
													if (nPrimo >= 0)
													{
														nSecondo = nod3.OuterXml.Substring(nPrimo + "Rep=\"".Length).IndexOf("\"");
														if (nSecondo >= 0)
														{
															sRipetizioni = nod3.OuterXml.Substring(nPrimo + "Rep=\"".Length, nSecondo);
														}
													}
													if (bShow)
													{
														sRipetizioni = "1";
														grdTagli.Rows [grdTagli.Rows.Count -2].Cells [3].Tag = sCode + ";" + sId + ";" + sRipetizioni + ";";
													}
												}
											}	// fine nod3
										}	// fine HasChildNodes
									} // fine if stripe
									// A groove directly under a PANEL may precede every row this
									// read adds.
									if (nod2.Name == "GROOVE") //cava
									{
										nPrimo = nod2.OuterXml.IndexOf("Num=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sNum = nod2.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Orient=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Orient=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sDir = nod2.OuterXml.Substring(nPrimo + "Orient=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QL=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQL = nod2.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QR=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQR = nod2.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QD=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQD = nod2.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Depth=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Depth=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sDepth = nod2.OuterXml.Substring(nPrimo + "Depth=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("DimY=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sDimY = nod2.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Interr=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Interr=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sStop = nod2.OuterXml.Substring(nPrimo + "Interr=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Corr=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sCorr = nod2.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Distanza=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Distanza=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sDistanza = nod2.OuterXml.Substring(nPrimo + "Distanza=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Ripetizioni=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sRipetizioni = nod2.OuterXml.Substring(nPrimo + "Ripetizioni=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Record=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Record=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sRecord = nod2.OuterXml.Substring(nPrimo + "Record=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("LungBox=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sLungBox = nod2.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("AltBox=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sAltBox = nod2.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("OffsetSx=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sOffsetSx = nod2.OuterXml.Substring(nPrimo + "OffsetSx=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("OffsetDx=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sOffsetDx = nod2.OuterXml.Substring(nPrimo + "OffsetDx=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("AutoCorr=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sAutoCorr = nod2.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
											}
										}
										if (bShow)
										{
											// With a single grid row, Count - 2 would be -1, so
											// the tag goes to row 0 instead.
											if (grdTagli.Rows.Count == 1)
											{
												DataGridViewCell cell = grdTagli.Rows [0].Cells [4];
												cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
													sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
											}
											else
											{
												DataGridViewCell cell = grdTagli.Rows [grdTagli.Rows.Count -2].Cells [4];
												cell.Tag = cell.Tag + sNum + ";" + sDir + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDepth + ";" + sDimY + ";" + sStop + ";" + sCorr + ";" +
													sDistanza + ";" + sRipetizioni + ";" + sRecord + ";" + sLungBox + ";" + sAltBox + ";" + sOffsetSx + ";" + sOffsetDx + ";" + sAutoCorr + ";";
											}
										}
										else
										{
											// As elsewhere, without bShow the groove takes the
											// next row index.
											if (nRigaSelezionata < grdTagli.Rows.Count)
												grdTagli.Rows[nRigaSelezionata].Tag = sId;
											else
												grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
											nRigaSelezionata ++;
										}
										if (bPuliteFinestre)
											nErrore = 2;
										bSolchiFinestre = true;
									}	// cava
									if (nod2.Name == "WINDOW") //finestre
									{
										nPrimo = nod2.OuterXml.IndexOf("Num=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Num=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sNum = nod2.OuterXml.Substring(nPrimo + "Num=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QL=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QL=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQL = nod2.OuterXml.Substring(nPrimo + "QL=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QR=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QR=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQR = nod2.OuterXml.Substring(nPrimo + "QR=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("QD=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "QD=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sQD = nod2.OuterXml.Substring(nPrimo + "QD=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("DimY=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "DimY=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sDimZ = nod2.OuterXml.Substring(nPrimo + "DimY=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("Corr=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "Corr=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sCorr = nod2.OuterXml.Substring(nPrimo + "Corr=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("CentraOriz=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sCentraOriz = nod2.OuterXml.Substring(nPrimo + "CentraOriz=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("CentraVert=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "CentraVert=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sCentraVert = nod2.OuterXml.Substring(nPrimo + "CentraVert=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("LungBox=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "LungBox=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sLungBox = nod2.OuterXml.Substring(nPrimo + "LungBox=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("AltBox=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "AltBox=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sAltBox = nod2.OuterXml.Substring(nPrimo + "AltBox=\"".Length, nSecondo);
											}
										}
										nPrimo = nod2.OuterXml.IndexOf("AutoCorr=\"");
										if (nPrimo >= 0)
										{
											nSecondo = nod2.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length).IndexOf("\"");
											if (nSecondo >= 0)
											{
												sAutoCorr = nod2.OuterXml.Substring(nPrimo + "AutoCorr=\"".Length, nSecondo);
											}
										}
										if (bShow)
										{
											// Same single-row rule for a panel-level window: row 0
											// when the grid has only one row.
											if (grdTagli.Rows.Count == 1 )
												grdTagli.Rows [0].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
													sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
											else
												grdTagli.Rows [grdTagli.Rows.Count -2].Cells [5].Tag = sNum + ";" + sQL + ";" + sQR + ";" + sQD + ";" + sDimZ + ";" + sCorr + ";" +
													sCentraOriz + ";" + sCentraVert + ";" + sLungBox + ";" + sAltBox + ";" + sAutoCorr + ";";
										}
										else
										{
											if (nRigaSelezionata < grdTagli.Rows.Count)
												grdTagli.Rows[nRigaSelezionata].Tag = sId;
											else
												grdTagli.Rows[grdTagli.Rows.Count - 1].Tag = sId;
											nRigaSelezionata ++;
										}
										if (bPuliteFinestre)
											nErrore = 3;
										bSolchiFinestre = true;
									}	//finestre
								}	// fine nod2
							}	// fine HasChildNodes
							break;
						}
					}
				}

				// Trim errors are checked only when no position error 7 or 8 is pending. With
				// bArdis, at most one panel repetition and no ELEMENT anywhere, a nonzero
				// transverse trim gives 9, else a nonzero pre-cut gives 10, each compared with a
				// 0.001 tolerance.
				if (nErrore != 7 && nErrore != 8)
				{
					if (bArdis && nRipetizioni <= 1 && bWidthTrims == false)
					{
						if (!Funzioni.Uguale(Convert.ToDouble(AG_sRifiloTrasversale), 0.0, 0.001))
							nErrore = 9;
						else if (!Funzioni.Uguale(Convert.ToDouble(AG_sRifiloPretaglio), 0.0, 0.001))
							nErrore = 10;
					}
				}
				// Lowered before any reporting or redraw.
				AG_bLettura = false;

				// Without bShow nothing is reported or redrawn, and the method returns true even
				// with nErrore set.
				if (bShow)
				{
					// Errors 7 and 8 count only under AG_bOttimizzazioneArdis. Either transverse-X
					// option suppresses every error, and the transverse-Y option suppresses 9 and
					// 10.
					if (nErrore > 0 && (BeamMainForm1.AG_bOttimizzazioneArdis || (nErrore != 7 && nErrore != 8)))
					{
						if (!BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX && !BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliX2)
						{
							if ((!BeamMainForm1.AG_bOttimizzazioneArdisRipetTrasversaliY) || (nErrore != 9 && nErrore != 10))
							{
								// The partly filled grid is emptied before the error is reported.
								grdTagli.Rows.Clear();
								sErrore = "";
								// Under AG_bOttimizzazioneArdis, or with the list form open, the
								// message starts with resource 61 and the path. Otherwise the main
								// form drops its editor panel and resets its title, "BeamBoardV"
								// when AG_bBeamBoardStandUp is set.
								if (BeamMainForm1.AG_bOttimizzazioneArdis || BeamMainForm1.AG_frmListaXml1 != null)
								{
									//Error Reading XML file!\n
									Funzioni.RisorsaStringa (61, BeamMainForm1.AG_sLingua, out sErrore);
									sErrore += sPannelloXml;
									sErrore += "\n";
								}
								else
								{
									BeamMainForm1.Text = "BeamBoard";
									if (BeamBoard.Program.AG_bBeamBoardStandUp)
										BeamMainForm1.Text = "BeamBoardV";
									BeamMainForm1.AG_sPannelloEditor = "";
									BeamMainForm1.AG_bPannelloEditor = false;
								}
								string sE = "";
								// Codes 1 to 6 map to resources 330 to 335, and 7 and 8 to 327 and
								// 328; 9 and 10 add no text of their own.
								switch (nErrore)
								{
									case 1:
									{
										Funzioni.RisorsaStringa (330, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 2:
									{
										Funzioni.RisorsaStringa (331, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 3:
									{
										Funzioni.RisorsaStringa (332, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 4:
									{
										Funzioni.RisorsaStringa (333, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 5:
									{
										Funzioni.RisorsaStringa (334, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 6:
									{
										Funzioni.RisorsaStringa (335, BeamMainForm1.AG_sLingua, out sE);
										break;
									}
									case 7:
									{
										Funzioni.RisorsaStringa(327, BeamMainForm1.AG_sLingua, out sE);
										// Appends dX rounded to AG_nDecimaliDouble places.
										sE += Math.Round(dX, BeamMainForm1.AG_nDecimaliDouble);
										break;
									}
									case 8:
									{
										Funzioni.RisorsaStringa(328, BeamMainForm1.AG_sLingua, out sE);
										// Appends dY, the last running X position from the element
										// check.
										sE += Math.Round(dY, BeamMainForm1.AG_nDecimaliDouble);
										break;
									}
								}
								sErrore += sE;
								// Under AG_bOttimizzazioneArdis, errors 7 to 10 are stored without
								// a message box; every other error is shown.
								if (!BeamMainForm1.AG_bOttimizzazioneArdis || (nErrore != 7 && nErrore != 8 && nErrore != 9 && nErrore != 10))
									MessageBox.Show (sErrore, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
								// Callers read the code here after the false return.
								AG_nErroreLeggePannelloXml = nErrore;
								return false;
							}
						}
					}
					// Show redraws with bImporta. On success the piece IDs are shown, and with
					// bTrimsCols the labels are rebuilt, then redrawn without import and shown
					// again.
					if( Show(-1, bImporta) )
					{
						ShowIDPezzi();
						if (bTrimsCols)
						{
							// Ricrea le etichette perche' alcuni pezzi sono stati eliminati
							RicreaEtichette();
							Show(-1, false);
							ShowIDPezzi();
						}
					}
					else
					{
						// If Show fails, the grid is cleared and the message joins resources 61
						// and 65, the path and AG_sErroreImportazione.
						grdTagli.Rows.Clear();
						// Error Reading XML file!\n
						Funzioni.RisorsaStringa (61, BeamMainForm1.AG_sLingua, out sErrore);
						sErrore += sPannelloXml;
						sErrore += "\n";
						string sErr = "";
						Funzioni.RisorsaStringa (65, BeamMainForm1.AG_sLingua, out sErr);
						sErrore += sErr;
						sErrore += "\n";
						sErrore += this.AG_sErroreImportazione;
						
						MessageBox.Show (sErrore, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}

			}
			catch( Exception exc )
			{
				// Exception message and stack trace go to the debug log with the editor's tag and
				// language.
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "LeggePannelloXml-" + exc.Message.ToString() + exc.StackTrace.ToString(),
					"", "", 0, BeamMainForm1.AG_sLingua, false);
				// Keeps the reading flag from staying raised after a failure.
				AG_bLettura = false;
				return false;
			}
			// Reached after a clean read, after a read with bShow false whatever nErrore holds, or
			// after a successful redraw.
			return true;
		}
		#endregion LeggePannelloXml
	}
}
