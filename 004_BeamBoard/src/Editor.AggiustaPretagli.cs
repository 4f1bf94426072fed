/*
 * Rebuilds a saved cutting-plan XML file as a fresh document whose root is MAIN. Only the DIM,
 * DIMTRIMS, DATA, PIECESLIST and DRAW children are carried over, each with a fixed set of
 * attributes pulled out of the element's serialized markup by text search. AggiustaPretagli walks
 * the original root's children once, in document order, and appends each rebuilt section to the
 * copy as it goes; the piece list is also kept in the AG_aPezzi field. While copying DRAW it
 * totals panel repeats and lengths, and adds a leftover PANEL when DIM's L leaves unused length
 * after more than one panel. The copy is saved next to the original; only when a leftover panel
 * was added does it replace the original, otherwise it is deleted.
 */
#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Threading;

using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.CadLibrary.v2;
#endregion


namespace BeamBoard
{
	public partial class Editor : System.Windows.Forms.UserControl
	{
		//...................................................functions.AggiustaPretagli
		public void AggiustaPretagli(string sPannelloXml)
		{
			// Everything, including the file swap at the end, runs inside this try. A failure at
			// any step, such as a missing file, malformed XML or a non-numeric REP or L, skips
			// every remaining step and goes to the logging catch below. The original file is only
			// deleted after the copy has been saved.
			try
 			{
 				XmlDocument oXmlDoc = new XmlDocument();
				// With XmlResolver set to null before Load, external resources that the file
				// refers to, such as an external DTD or entity, are not fetched while parsing.
				oXmlDoc.XmlResolver = null;
				// The root element's name is never checked; only its direct children are examined
				// further down.
				oXmlDoc.Load(sPannelloXml);
				XmlElement oRoot = oXmlDoc.DocumentElement;

				// The rebuilt document goes to the same path with _Copia appended, so p1.xml
				// becomes p1.xml_Copia in the same folder.
				string sPannelloXmlCopia = sPannelloXml + "_Copia";
				XmlDocument oXmlDocCopia = new XmlDocument();
				// The copy always starts from an empty MAIN root with a UTF-8 declaration,
				// whatever the original root was called; only the sections rebuilt below are added
				// to it.
				oXmlDocCopia.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><MAIN></MAIN>");
				XmlNode oXmlNodeCopia = oXmlDocCopia.DocumentElement;
				// Each nesting level of the rebuilt tree has its own element/attribute pair. The
				// unnumbered pair builds the top-level sections, 1 builds PANEL, 2 STRIPE, 3
				// ELEMENT, 4 ELEMENTZ, 5 ELEMENTW, 6 PIECE, and 7 the LABEL, GROOVE and WINDOW
				// children of ELEMENTW. LABEL, GROOVE and WINDOW higher up borrow a deeper pair
				// that is free at that moment. An outer element must stay referenced while its
				// children are built, so one pair cannot serve two open levels.
				XmlElement oElemNewItemCopia = null;
				XmlAttribute oAttribElemCopia = null;
				XmlElement oElemNewItemCopia1 = null;
				XmlAttribute oAttribElemCopia1 = null;
				XmlElement oElemNewItemCopia2 = null;
				XmlAttribute oAttribElemCopia2 = null;
				XmlElement oElemNewItemCopia3 = null;
				XmlAttribute oAttribElemCopia3 = null;
				XmlElement oElemNewItemCopia4 = null;
				XmlAttribute oAttribElemCopia4 = null;
				XmlElement oElemNewItemCopia5 = null;
				XmlAttribute oAttribElemCopia5 = null;
				XmlElement oElemNewItemCopia6 = null;
				XmlAttribute oAttribElemCopia6 = null;
				XmlElement oElemNewItemCopia7 = null;
				XmlAttribute oAttribElemCopia7 = null;

				// These hold DIM's L, H and T. sLung is later parsed as a number for the
				// leftover-length check, so it must already hold DIM's L when DRAW is processed.
				// If DIM comes after DRAW in the file, sLung is still empty at that point.
				string sLung = "";
				string sAlt = "";
				string sSpes = "";

				// These hold the DIMTRIMS values, written back under the same names: PreCut,
				// LongCut, TransvCut and ZCut.
				string sPreTL = "";
				string sPreTH = "";
				string sPreTT = "";
				string sPreTZ = "";

				// These hold the eight DATA settings. Each is copied as text and never parsed, so
				// any content passes through as read.
				string sPannelliRep = "";
				string sTotRep = "";
				string sVelocita = "";
				string sQscale = "";
				string sCollante = "";
				string sNoSovrapp = "";
				string sSquadra = "";
				string sOttimizza = "";

				// These hold the current PANEL, STRIPE, element, ELEMENTZ and ELEMENTW attributes.
				// They are declared once for the whole method and change only when an attribute is
				// found. A node that lacks an attribute is therefore written with the value left
				// by the last node of that kind that had it.
				string sPanID = "";
				string sPanRep = "";
				string sPanL = "";
				string sPanH = "";
				string sStrID = "";
				string sStrRep = "";
				string sStrL = "";
				string sStrH = "";
				string sElemID = "";
				string sElemRep = "";
				string sElemL = "";
				string sElemH = "";
				string sElemZID = "";
				string sElemZRep = "";
				string sElemZL = "";
				string sElemZH = "";
				string sElemWID = "";
				string sElemWRep = "";
				string sElemWL = "";
				string sElemWH = "";

				// These hold LABEL values; only the code is written to the copy.
				string sLabelRepID = "";
				string sLabelLineID = "";

				// GROOVE and WINDOW share these variables. The one exception is DimY, which WINDOW
				// keeps in sWindowDY so it stays apart from a groove's DimY.
				string sGroveID = "";
				string sGroveOr = "";
				string sGroveQL = "";
				string sGroveQR = "";
				string sGroveQD = "";
				string sGroveProf = "";
				string sGroveDY = "";
				string sSottoPoint = "";
				string sCorrectPo = "";
				string sAutoCorre = "";

				string sWindowDY = "";

				// PosNow is the index where an attribute's name, equals sign and opening quote
				// begin in a node's markup. PosNow1 is the length of the value, counted from just
				// past the opening quote up to the next quote. Both are reused for every lookup in
				// the method.
				int PosNow = 0;
				int PosNow1 = 0;
				// This is set only when a leftover PANEL is added, and it alone decides whether
				// the rebuilt copy replaces the original file.
				bool ForceSave = false;

				// Only the root's direct children are visited, in document order. Any child whose
				// name is not one of the cases below is left out of the copy.
				foreach(XmlNode node in oRoot.ChildNodes)
				{
					string sNodeName = node.Name;
					// Section names are matched exactly and case-sensitively. Each case appends
					// its rebuilt section to MAIN as soon as it is done, so a section that occurs
					// twice in the original appears twice in the copy.
					switch (sNodeName)
					{
						case "DIM":
							{
								// Values are found by searching the element's serialized text
								// rather than its Attributes collection. For <DIM L="2800"
								// H="2070" T="18" />, IndexOf returns 5 and the value starts at 5
								// + 3 = 8. The next quote is 4 characters further on, so
								// Substring(8, 4) returns 2800.
								PosNow = node.OuterXml.IndexOf("L=\"");
								// A missing attribute leaves the variable unchanged, which for DIM
								// is the empty string. The copy then gets an empty attribute
								// rather than no attribute.
								if (PosNow >= 0)
								{
									// The search for the closing quote starts just past the
									// opening quote, so PosNow1 is the value's length. An empty
									// value gives 0, and Substring then returns an empty string.
									PosNow1 = node.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sLung = node.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
									}
								}
								// H is found the same way. Every lookup starts again at the
								// beginning of the markup, so the order of attributes in the file
								// does not matter.
								PosNow = node.OuterXml.IndexOf("H=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sAlt = node.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
									}
								}
								// T is the third DIM value. Like L and H here, it is kept as text
								// and not checked as a number.
								PosNow = node.OuterXml.IndexOf("T=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("T=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sSpes = node.OuterXml.Substring(PosNow + ("T=\"").Length, PosNow1);
									}
								}

								// The rebuilt DIM always gets L, H and T in that order, even when
								// they are empty. Any other attribute of the original DIM is
								// dropped.
								oElemNewItemCopia = oXmlDocCopia.CreateElement("DIM");
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("L");
								oAttribElemCopia.Value = sLung;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("H");
								oAttribElemCopia.Value = sAlt;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("T");
								oAttribElemCopia.Value = sSpes;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								// The section is appended to MAIN right away, so sections keep the
								// order they had in the original file.
								oXmlNodeCopia.AppendChild(oElemNewItemCopia);
							}
							break;

						case "DIMTRIMS":
							{
								// DIMTRIMS is read the same way. Each trim attribute is looked up
								// by its full name, including the equals sign and opening quote.
								PosNow = node.OuterXml.IndexOf("PreCut=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("PreCut=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sPreTL = node.OuterXml.Substring(PosNow + ("PreCut=\"").Length, PosNow1);
									}
								}
								// The LongCut value is kept in sPreTH.
								PosNow = node.OuterXml.IndexOf("LongCut=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("LongCut=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sPreTH = node.OuterXml.Substring(PosNow + ("LongCut=\"").Length, PosNow1);
									}
								}
								// TransvCut goes into sPreTT, and ZCut, read next, goes into
								// sPreTZ. None of the four trims is parsed, so they are written
								// back exactly as extracted.
								PosNow = node.OuterXml.IndexOf("TransvCut=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("TransvCut=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sPreTT = node.OuterXml.Substring(PosNow + ("TransvCut=\"").Length, PosNow1);
									}
								}
								PosNow = node.OuterXml.IndexOf("ZCut=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("ZCut=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sPreTZ = node.OuterXml.Substring(PosNow + ("ZCut=\"").Length, PosNow1);
									}
								}

								// All four trim attributes are written even when they were not
								// found, so the copy's DIMTRIMS always has the same shape.
								oElemNewItemCopia = oXmlDocCopia.CreateElement("DIMTRIMS");
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("PreCut");
								oAttribElemCopia.Value = sPreTL;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("LongCut");
								oAttribElemCopia.Value = sPreTH;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("TransvCut");
								oAttribElemCopia.Value = sPreTT;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("ZCut");
								oAttribElemCopia.Value = sPreTZ;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oXmlNodeCopia.AppendChild(oElemNewItemCopia);
							}
							break;

						case "DATA":
							{
								// DATA holds eight settings, each copied across as text under its
								// original name.
								PosNow = node.OuterXml.IndexOf("NumRepPan=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("NumRepPan=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sPannelliRep = node.OuterXml.Substring(PosNow + ("NumRepPan=\"").Length, PosNow1);
									}
								}
								// The search is case-sensitive and includes the equals sign.
								// Because of that, Rep=" does not match NumRepPan or RepCuts,
								// whose names go on with other letters before the equals sign.
								PosNow = node.OuterXml.IndexOf("Rep=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("Rep=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sTotRep = node.OuterXml.Substring(PosNow + ("Rep=\"").Length, PosNow1);
									}
								}
								// CutSpeed, StripesSeq and NoOverlap go into sVelocita, sQscale
								// and sNoSovrapp unchanged.
								PosNow = node.OuterXml.IndexOf("CutSpeed=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("CutSpeed=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sVelocita = node.OuterXml.Substring(PosNow + ("CutSpeed=\"").Length, PosNow1);
									}
								}
								PosNow = node.OuterXml.IndexOf("StripesSeq=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("StripesSeq=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sQscale = node.OuterXml.Substring(PosNow + ("StripesSeq=\"").Length, PosNow1);
									}
								}
								PosNow = node.OuterXml.IndexOf("NoOverlap=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("NoOverlap=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sNoSovrapp = node.OuterXml.Substring(PosNow + ("NoOverlap=\"").Length, PosNow1);
									}
								}
								// RearTrim is stored in sSquadra and RepCuts, read next, in
								// sCollante.
								PosNow = node.OuterXml.IndexOf("RearTrim=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("RearTrim=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sSquadra = node.OuterXml.Substring(PosNow + ("RearTrim=\"").Length, PosNow1);
									}
								}
								PosNow = node.OuterXml.IndexOf("RepCuts=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("RepCuts=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sCollante = node.OuterXml.Substring(PosNow + ("RepCuts=\"").Length, PosNow1);
									}
								}
								// Optim is the last DATA value read; it is stored in sOttimizza.
								PosNow = node.OuterXml.IndexOf("Optim=\"");
								if (PosNow >= 0)
								{
									PosNow1 = node.OuterXml.Substring(PosNow + ("Optim=\"").Length).IndexOf("\"");
									if (PosNow1 >= 0)
									{
										sOttimizza = node.OuterXml.Substring(PosNow + ("Optim=\"").Length, PosNow1);
									}
								}
								// The rebuilt DATA writes its attributes in a fixed order that
								// differs from the read order: RearTrim is written before RepCuts.
								oElemNewItemCopia = oXmlDocCopia.CreateElement("DATA");
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("NumRepPan");
								oAttribElemCopia.Value = sPannelliRep;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("Rep");
								oAttribElemCopia.Value = sTotRep;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("CutSpeed");
								oAttribElemCopia.Value = sVelocita;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("StripesSeq");
								oAttribElemCopia.Value = sQscale;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("NoOverlap");
								oAttribElemCopia.Value = sNoSovrapp;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("RearTrim");
								oAttribElemCopia.Value = sSquadra;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("RepCuts");
								oAttribElemCopia.Value = sCollante;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oAttribElemCopia = oXmlDocCopia.CreateAttribute("Optim");
								oAttribElemCopia.Value = sOttimizza;
								oElemNewItemCopia.Attributes.Append(oAttribElemCopia);
								oXmlNodeCopia.AppendChild(oElemNewItemCopia);
							}
							break;

						case "PIECESLIST":
							{
								//--------------------------

								if (AG_aPezzi != null)
								{
									// AG_aPezzi is a member of the control, not a local. Whatever
									// list it held before is replaced here, and after the method
									// returns it holds the pieces of the last PIECESLIST
									// processed.
									AG_aPezzi = null;
								}
								AG_aPezzi = new ArrayList(); //declare AG_aPezzo as new

								// Pieces are numbered from 1 in the order they appear. The number
								// goes into AG_nPezzo and is not written to the copy.
								int nPezzo = 1;

								foreach(XmlNode node1 in node)
								{
                					// A child counts as a piece when its markup contains PIECE
                					// followed by a space, as the opening tag of a PIECE element
                					// with attributes does. Other children get no number and no
                					// entry.
                					PosNow = node1.OuterXml.IndexOf("PIECE ");
                					if (PosNow >= 0)
                					{
										//new element
										stPezzo AG_stPezzo;
										AG_stPezzo = new stPezzo();
										// Each piece starts as a new stPezzo on which Resetta is
										// called before any attribute is filled. Attributes that
										// are not found keep whatever state that call left.
										AG_stPezzo.Resetta();
	                					AG_stPezzo.AG_nPezzo = nPezzo++;

										//read only element from PIECE TAG (Riadattamento XML vecchia versione)
										PosNow = node1.OuterXml.IndexOf("Code=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Code=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sCodice = node1.OuterXml.Substring(PosNow + ("Code=\"").Length, PosNow1);
											}
										}
										// Piece values are searched in the piece's own markup
										// only, one lookup per attribute name, starting from Code.
										PosNow = node1.OuterXml.IndexOf("L=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sLunghezza = node1.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
											}
										}
										// Piece L and H go to AG_sLunghezza and AG_sAltezza as
										// strings. Unlike panel sizes they are never parsed here,
										// so an empty or non-numeric piece size does not stop the
										// run.
										PosNow = node1.OuterXml.IndexOf("H=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sAltezza = node1.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
											}
										}
										// Prog goes to AG_sProg; Descr and Mat, read next, go to
										// AG_sDescr and AG_sMateriale.
										PosNow = node1.OuterXml.IndexOf("Prog=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Prog=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sProg = node1.OuterXml.Substring(PosNow + ("Prog=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Descr=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Descr=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sDescr = node1.OuterXml.Substring(PosNow + ("Descr=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Mat=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Mat=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sMateriale = node1.OuterXml.Substring(PosNow + ("Mat=\"").Length, PosNow1);
											}
										}
										// The edge values come in pairs, one per edge from 1 to 4.
										// MatEdgeN goes to AG_sMatBordoN and ThickEdgeN goes to
										// AG_sSpesBordoN.
										PosNow = node1.OuterXml.IndexOf("MatEdge1=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("MatEdge1=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sMatBordo1 = node1.OuterXml.Substring(PosNow + ("MatEdge1=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("ThickEdge1=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("ThickEdge1=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sSpesBordo1 = node1.OuterXml.Substring(PosNow + ("ThickEdge1=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("MatEdge2=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("MatEdge2=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sMatBordo2 = node1.OuterXml.Substring(PosNow + ("MatEdge2=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("ThickEdge2=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("ThickEdge2=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sSpesBordo2 = node1.OuterXml.Substring(PosNow + ("ThickEdge2=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("MatEdge3=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("MatEdge3=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sMatBordo3 = node1.OuterXml.Substring(PosNow + ("MatEdge3=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("ThickEdge3=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("ThickEdge3=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sSpesBordo3 = node1.OuterXml.Substring(PosNow + ("ThickEdge3=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("MatEdge4=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("MatEdge4=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sMatBordo4 = node1.OuterXml.Substring(PosNow + ("MatEdge4=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("ThickEdge4=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("ThickEdge4=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sSpesBordo4 = node1.OuterXml.Substring(PosNow + ("ThickEdge4=\"").Length, PosNow1);
											}
										}
										// Client and Csv are copied as text like every other piece
										// value; nothing here parses them.
										PosNow = node1.OuterXml.IndexOf("Client=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Client=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sCliente = node1.OuterXml.Substring(PosNow + ("Client=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Csv=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Csv=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sCsv = node1.OuterXml.Substring(PosNow + ("Csv=\"").Length, PosNow1);
											}
										}
										// Param1 to Param15 are looked up one by one. Param1="
										// cannot match Param10=" to Param15=", because the search
										// text includes the equals sign and quote right after the
										// digit.
										PosNow = node1.OuterXml.IndexOf("Param1=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param1=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam1 = node1.OuterXml.Substring(PosNow + ("Param1=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param2=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param2=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam2 = node1.OuterXml.Substring(PosNow + ("Param2=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param3=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param3=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam3 = node1.OuterXml.Substring(PosNow + ("Param3=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param4=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param4=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam4 = node1.OuterXml.Substring(PosNow + ("Param4=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param5=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param5=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam5 = node1.OuterXml.Substring(PosNow + ("Param5=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param6=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param6=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam6 = node1.OuterXml.Substring(PosNow + ("Param6=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param7=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param7=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam7 = node1.OuterXml.Substring(PosNow + ("Param7=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param8=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param8=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam8 = node1.OuterXml.Substring(PosNow + ("Param8=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param9=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param9=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam9 = node1.OuterXml.Substring(PosNow + ("Param9=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param10=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param10=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam10 = node1.OuterXml.Substring(PosNow + ("Param10=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param11=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param11=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam11 = node1.OuterXml.Substring(PosNow + ("Param11=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param12=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param12=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam12 = node1.OuterXml.Substring(PosNow + ("Param12=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param13=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param13=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam13 = node1.OuterXml.Substring(PosNow + ("Param13=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param14=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param14=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam14 = node1.OuterXml.Substring(PosNow + ("Param14=\"").Length, PosNow1);
											}
										}
										PosNow = node1.OuterXml.IndexOf("Param15=\"");
										if (PosNow >= 0)
										{
											PosNow1 = node1.OuterXml.Substring(PosNow + ("Param15=\"").Length).IndexOf("\"");
											if (PosNow1 >= 0)
											{
												AG_stPezzo.AG_sParam15 = node1.OuterXml.Substring(PosNow + ("Param15=\"").Length, PosNow1);
											}
										}
										// The filled piece is added to the shared list. The copy's
										// PIECE elements are built from this list afterwards, not
										// directly from the source nodes.
										AG_aPezzi.Add(AG_stPezzo);
                					}
								}

								//Rilettura del file a sx
						        XmlElement oElemNewItemPezzi = oXmlDocCopia.CreateElement("PIECESLIST");

						        // With no pieces found the loop is skipped, but the empty
						        // PIECESLIST element is still appended. The copy therefore has
						        // this section whenever the original did.
						        if (AG_aPezzi != null && AG_aPezzi.Count >= 1)
						        {
						        	// Each PIECE is rebuilt from the stored entry with 31
						        	// attributes in a fixed order: Code, L, H, Prog, Descr, Mat,
						        	// the four edge pairs, Client, Csv, and then Param1 to
						        	// Param15.
						        	for(int i5 = 0; i5 < AG_aPezzi.Count; i5++)
									{
						        		// Entries are read back with a cast to stPezzo; the list
						        		// only ever receives stPezzo values from the loop above.
						        		stPezzo AG_stPezzo = (stPezzo)AG_aPezzi[i5];

										oElemNewItemCopia6 = oXmlDocCopia.CreateElement("PIECE");
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Code");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sCodice;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);

										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("L");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sLunghezza;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("H");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sAltezza;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Prog");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sProg;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Descr");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sDescr;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Mat");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sMateriale;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("MatEdge1");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sMatBordo1;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("ThickEdge1");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sSpesBordo1;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("MatEdge2");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sMatBordo2;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("ThickEdge2");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sSpesBordo2;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("MatEdge3");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sMatBordo3;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("ThickEdge3");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sSpesBordo3;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("MatEdge4");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sMatBordo4;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("ThickEdge4");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sSpesBordo4;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Client");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sCliente;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Csv");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sCsv;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param1");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam1;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param2");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam2;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param3");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam3;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param4");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam4;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param5");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam5;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param6");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam6;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param7");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam7;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param8");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam8;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param9");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam9;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param10");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam10;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param11");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam11;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param12");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam12;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param13");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam13;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param14");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam14;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);
										oAttribElemCopia6 = oXmlDocCopia.CreateAttribute("Param15");
										oAttribElemCopia6.Value = AG_stPezzo.AG_sParam15;
										oElemNewItemCopia6.Attributes.Append(oAttribElemCopia6);

										// Each rebuilt PIECE goes under the new PIECESLIST in list
										// order, which is source order.
										oElemNewItemPezzi.AppendChild(oElemNewItemCopia6);
									}
						        }
						        oXmlNodeCopia.AppendChild(oElemNewItemPezzi);
								//--------------------------
							}
							break;

						case "DRAW":
							{
						        // The new DRAW element is created first. It is appended to MAIN
						        // only after all panels, and any leftover panel, have been added
						        // to it.
						        oElemNewItemCopia = oXmlDocCopia.CreateElement("DRAW");
						        // ContaPanelli sums the REP of every PANEL, dContaRitagli sums L
						        // times REP, and bRitagli records whether a panel had a STRIPE.
						        // For panels of L=1000 REP=2 and L=500 REP=1, ContaPanelli ends at
						        // 3 and dContaRitagli at 2500.
						        int ContaPanelli = 0;
								double dContaRitagli = 0;
								bool bRitagli = false;
 								// The walk below starts from FirstChild in a do-while, so it may
 								// only run when DRAW has children. An empty DRAW yields an empty
 								// DRAW in the copy, with both counters at zero.
 								if (node.HasChildNodes)
						        {
						        	XmlNode oNodeGeo = node.FirstChild;
						        	do{
							        	// Only PANEL children are read and rebuilt.
							        	if (oNodeGeo.Name == "PANEL") //Tag Panel
										{
											// The panel ID lookup uses the exact case ID=".
											PosNow = oNodeGeo.OuterXml.IndexOf("ID=\"");
											if (PosNow >= 0)
											{
												PosNow1 = oNodeGeo.OuterXml.Substring(PosNow + ("ID=\"").Length).IndexOf("\"");
												if (PosNow1 >= 0)
												{
													sPanID = oNodeGeo.OuterXml.Substring(PosNow + ("ID=\"").Length, PosNow1);
												}
											}
											// REP is searched in an upper-cased copy of the
											// markup, so Rep=" and rep=" also match. The value is
											// also taken from that upper-cased text, so any
											// letters in it are written upper-case.
											PosNow = oNodeGeo.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
											if (PosNow >= 0)
											{
												PosNow1 = oNodeGeo.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length).IndexOf("\"");
												if (PosNow1 >= 0)
												{
													sPanRep = oNodeGeo.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length, PosNow1);
												}
											}
											// Panel L and H are searched case-sensitively, unlike
											// REP.
											PosNow = oNodeGeo.OuterXml.IndexOf("L=\"");
											if (PosNow >= 0)
											{
												PosNow1 = oNodeGeo.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
												if (PosNow1 >= 0)
												{
													sPanL = oNodeGeo.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
												}
											}
											PosNow = oNodeGeo.OuterXml.IndexOf("H=\"");
											if (PosNow >= 0)
											{
												PosNow1 = oNodeGeo.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
												if (PosNow1 >= 0)
												{
													sPanH = oNodeGeo.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
												}
											}

											// REP must be an integer and L a number in the current
											// culture's format, otherwise Convert throws and the
											// method ends in the catch before the copy is saved. A
											// REP of 3 with L of 600 adds 3 to ContaPanelli and
											// 1800 to dContaRitagli.
											ContaPanelli += System.Convert.ToInt32(sPanRep);
											dContaRitagli += (System.Convert.ToDouble(sPanL) * System.Convert.ToInt32(sPanRep));
											// bRitagli is reset for each panel, so after the loop
											// it reflects only the last PANEL. It is true when
											// that panel had at least one STRIPE child.
											bRitagli = false;
											// The rebuilt PANEL keeps ID, REP, L and H in that
											// order.
											oElemNewItemCopia1 = oXmlDocCopia.CreateElement("PANEL");
											oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("ID");
											oAttribElemCopia1.Value = sPanID;
											oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
											oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("REP");
											oAttribElemCopia1.Value = sPanRep;
											oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
											oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("L");
											oAttribElemCopia1.Value = sPanL;
											oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
											oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("H");
											oAttribElemCopia1.Value = sPanH;
											oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
											// A panel's children are walked with FirstChild and
											// NextSibling; only STRIPE children are kept.
											if (oNodeGeo.HasChildNodes)
									        {
									        	XmlNode oNodePanel = oNodeGeo.FirstChild;
									        	do{
										        	if (oNodePanel.Name == "STRIPE") //Tag Strip
													{
														// Any STRIPE under the current panel marks that
														// panel as cut into stripes.
														bRitagli = true;
														// Stripe ID, REP, L and H are read as for PANEL,
														// with REP again taken from upper-cased markup.
														PosNow = oNodePanel.OuterXml.IndexOf("ID=\"");
														if (PosNow >= 0)
														{
															PosNow1 = oNodePanel.OuterXml.Substring(PosNow + ("ID=\"").Length).IndexOf("\"");
															if (PosNow1 >= 0)
															{
																sStrID = oNodePanel.OuterXml.Substring(PosNow + ("ID=\"").Length, PosNow1);
															}
														}
														PosNow = oNodePanel.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
														if (PosNow >= 0)
														{
															PosNow1 = oNodePanel.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length).IndexOf("\"");
															if (PosNow1 >= 0)
															{
																sStrRep = oNodePanel.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length, PosNow1);
															}
														}
														PosNow = oNodePanel.OuterXml.IndexOf("L=\"");
														if (PosNow >= 0)
														{
															PosNow1 = oNodePanel.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
															if (PosNow1 >= 0)
															{
																sStrL = oNodePanel.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
															}
														}
														PosNow = oNodePanel.OuterXml.IndexOf("H=\"");
														if (PosNow >= 0)
														{
															PosNow1 = oNodePanel.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
															if (PosNow1 >= 0)
															{
																sStrH = oNodePanel.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
															}
														}

														// The rebuilt STRIPE carries ID, REP, L and H, like
														// PANEL.
														oElemNewItemCopia2 = oXmlDocCopia.CreateElement("STRIPE");
														oAttribElemCopia2 = oXmlDocCopia.CreateAttribute("ID");
														oAttribElemCopia2.Value = sStrID;
														oElemNewItemCopia2.Attributes.Append(oAttribElemCopia2);
														oAttribElemCopia2 = oXmlDocCopia.CreateAttribute("REP");
														oAttribElemCopia2.Value = sStrRep;
														oElemNewItemCopia2.Attributes.Append(oAttribElemCopia2);
														oAttribElemCopia2 = oXmlDocCopia.CreateAttribute("L");
														oAttribElemCopia2.Value = sStrL;
														oElemNewItemCopia2.Attributes.Append(oAttribElemCopia2);
														oAttribElemCopia2 = oXmlDocCopia.CreateAttribute("H");
														oAttribElemCopia2.Value = sStrH;
														oElemNewItemCopia2.Attributes.Append(oAttribElemCopia2);
														// A stripe's children can be ELEMENT or ELEMENTNOSB
														// pieces, or LABEL, GROOVE and WINDOW entries. Each
														// kind has its own if block below, and any other
														// node is dropped.
														if (oNodePanel.HasChildNodes)
												        {
												        	XmlNode oNodeStrip = oNodePanel.FirstChild;
												        	do{
													        	// ELEMENT and ELEMENTNOSB share this branch.
													        	if (oNodeStrip.Name == "ELEMENT" || oNodeStrip.Name == "ELEMENTNOSB" ) //Tag Element
																{
																	// ELEMENT and ELEMENTNOSB are read with the same
																	// four lookups as PANEL and STRIPE.
																	PosNow = oNodeStrip.OuterXml.IndexOf("ID=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("ID=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sElemID = oNodeStrip.OuterXml.Substring(PosNow + ("ID=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sElemRep = oNodeStrip.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("L=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sElemL = oNodeStrip.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("H=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sElemH = oNodeStrip.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
																		}
																	}

																	// The source tag name is reused, so ELEMENT stays
																	// ELEMENT and ELEMENTNOSB stays ELEMENTNOSB in the
																	// copy.
																	oElemNewItemCopia3 = oXmlDocCopia.CreateElement(oNodeStrip.Name);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("ID");
																	oAttribElemCopia3.Value = sElemID;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("REP");
																	oAttribElemCopia3.Value = sElemRep;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("L");
																	oAttribElemCopia3.Value = sElemL;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("H");
																	oAttribElemCopia3.Value = sElemH;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	// An element's children may be ELEMENTZ subdivisions
																	// or LABEL, GROOVE and WINDOW entries, all walked by
																	// the same sibling loop.
																	if (oNodeStrip.HasChildNodes)
															        {
															        	XmlNode oNodeElem = oNodeStrip.FirstChild;
															        	do{
														        			// ELEMENTZ nodes are read with the same four
														        			// attributes as their parent.
														        			if (oNodeElem.Name == "ELEMENTZ") //Tag ElementZ
																			{
																				PosNow = oNodeElem.OuterXml.IndexOf("ID=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("ID=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sElemZID = oNodeElem.OuterXml.Substring(PosNow + ("ID=\"").Length, PosNow1);
																					}
																				}
																				// REP for ELEMENTZ is matched without regard to
																				// case, so its value is written upper-case.
																				PosNow = oNodeElem.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sElemZRep = oNodeElem.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("L=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sElemZL = oNodeElem.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("H=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sElemZH = oNodeElem.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
																					}
																				}

																				// The rebuilt ELEMENTZ has ID, REP, L and H.
																				oElemNewItemCopia4 = oXmlDocCopia.CreateElement("ELEMENTZ");
																				oAttribElemCopia4 = oXmlDocCopia.CreateAttribute("ID");
																				oAttribElemCopia4.Value = sElemZID;
																				oElemNewItemCopia4.Attributes.Append(oAttribElemCopia4);
																				oAttribElemCopia4 = oXmlDocCopia.CreateAttribute("REP");
																				oAttribElemCopia4.Value = sElemZRep;
																				oElemNewItemCopia4.Attributes.Append(oAttribElemCopia4);
																				oAttribElemCopia4 = oXmlDocCopia.CreateAttribute("L");
																				oAttribElemCopia4.Value = sElemZL;
																				oElemNewItemCopia4.Attributes.Append(oAttribElemCopia4);
																				oAttribElemCopia4 = oXmlDocCopia.CreateAttribute("H");
																				oAttribElemCopia4.Value = sElemZH;
																				oElemNewItemCopia4.Attributes.Append(oAttribElemCopia4);
																				// ELEMENTZ children may be ELEMENTW or LABEL, GROOVE
																				// and WINDOW entries.
																				if (oNodeElem.HasChildNodes)
																				{
																					XmlNode oNodeElemZ = oNodeElem.FirstChild;
																					do{
																						// ELEMENTW is the deepest rebuilt piece level; its
																						// own children are only kept when they are LABEL,
																						// GROOVE or WINDOW.
																						if (oNodeElemZ.Name == "ELEMENTW") //Tag ElementW
																						{
																							PosNow = oNodeElemZ.OuterXml.IndexOf("ID=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("ID=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sElemWID = oNodeElemZ.OuterXml.Substring(PosNow + ("ID=\"").Length, PosNow1);
																								}
																							}
																							// ELEMENTW's REP follows the same upper-case rule as
																							// every other REP in the layout.
																							PosNow = oNodeElemZ.OuterXml.ToUpperInvariant().IndexOf("REP=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sElemWRep = oNodeElemZ.OuterXml.ToUpperInvariant().Substring(PosNow + ("REP=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("L=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("L=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sElemWL = oNodeElemZ.OuterXml.Substring(PosNow + ("L=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("H=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("H=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sElemWH = oNodeElemZ.OuterXml.Substring(PosNow + ("H=\"").Length, PosNow1);
																								}
																							}

																							// The rebuilt ELEMENTW has ID, REP, L and H.
																							oElemNewItemCopia5 = oXmlDocCopia.CreateElement("ELEMENTW");
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("ID");
																							oAttribElemCopia5.Value = sElemWID;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("REP");
																							oAttribElemCopia5.Value = sElemWRep;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("L");
																							oAttribElemCopia5.Value = sElemWL;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("H");
																							oAttribElemCopia5.Value = sElemWH;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							if (oNodeElemZ.HasChildNodes)
																					        {
																					        	// Walks ELEMENTW's children. The three if blocks
																					        	// check the name independently, so a node that
																					        	// matches none of them is skipped.
																					        	XmlNode oNodeElemZ1 = oNodeElemZ.FirstChild;
																					        	do{
														        									// The copy's LABEL carries only the Code attribute;
														        									// any other LABEL attribute is dropped.
														        									if (oNodeElemZ1.Name == "LABEL")//Tag Label
																									{
																										// Code is matched case-sensitively in the label's
																										// markup.
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Code=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Code=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sLabelLineID = oNodeElemZ1.OuterXml.Substring(PosNow + ("Code=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Rep=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Rep=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sLabelRepID = oNodeElemZ1.OuterXml.Substring(PosNow + ("Rep=\"").Length, PosNow1);
																											}
																										}
																										oElemNewItemCopia7 = oXmlDocCopia.CreateElement("LABEL");
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Code");
																										oAttribElemCopia7.Value = sLabelLineID;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oElemNewItemCopia5.AppendChild(oElemNewItemCopia7);
																									}
																									// GROOVE is written with ten attributes in the fixed
																									// order Num, Orient, QL, QR, QD, Depth, DimY,
																									// Interr, Corr and AutoCorr.
																									if (oNodeElemZ1.Name == "GROOVE")//Tag Groove
																									{
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Num=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveID = oNodeElemZ1.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Orient=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Orient=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveOr = oNodeElemZ1.OuterXml.Substring(PosNow + ("Orient=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QL=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQL = oNodeElemZ1.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QR=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQR = oNodeElemZ1.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QD=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQD = oNodeElemZ1.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Depth=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Depth=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveProf = oNodeElemZ1.OuterXml.Substring(PosNow + ("Depth=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("DimY=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveDY = oNodeElemZ1.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Interr=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Interr=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sSottoPoint = oNodeElemZ1.OuterXml.Substring(PosNow + ("Interr=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Corr=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sCorrectPo = oNodeElemZ1.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("AutoCorr=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sAutoCorre = oNodeElemZ1.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																											}
																										}

																										// The new GROOVE is attached under the ELEMENTW
																										// being rebuilt.
																										oElemNewItemCopia7 = oXmlDocCopia.CreateElement("GROOVE");
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Num");
																										oAttribElemCopia7.Value = sGroveID;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Orient");
																										oAttribElemCopia7.Value = sGroveOr;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QL");
																										oAttribElemCopia7.Value = sGroveQL;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QR");
																										oAttribElemCopia7.Value = sGroveQR;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QD");
																										oAttribElemCopia7.Value = sGroveQD;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Depth");
																										oAttribElemCopia7.Value = sGroveProf;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("DimY");
																										oAttribElemCopia7.Value = sGroveDY;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Interr");
																										oAttribElemCopia7.Value = sSottoPoint;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Corr");
																										oAttribElemCopia7.Value = sCorrectPo;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("AutoCorr");
																										oAttribElemCopia7.Value = sAutoCorre;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oElemNewItemCopia5.AppendChild(oElemNewItemCopia7);
																									}
																									// WINDOW gets seven attributes: Num, QL, QR, QD,
																									// DimY, Corr and AutoCorr. Its DimY goes through
																									// sWindowDY, so a groove's DimY is not overwritten.
																									if (oNodeElemZ1.Name == "WINDOW")//Tag Window
																									{
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Num=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveID = oNodeElemZ1.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QL=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQL = oNodeElemZ1.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QR=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQR = oNodeElemZ1.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("QD=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sGroveQD = oNodeElemZ1.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("DimY=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sWindowDY = oNodeElemZ1.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("Corr=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sCorrectPo = oNodeElemZ1.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																											}
																										}
																										PosNow = oNodeElemZ1.OuterXml.IndexOf("AutoCorr=\"");
																										if (PosNow >= 0)
																										{
																											PosNow1 = oNodeElemZ1.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																											if (PosNow1 >= 0)
																											{
																												sAutoCorre = oNodeElemZ1.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																											}
																										}

																										// The rebuilt WINDOW is attached under the current
																										// ELEMENTW.
																										oElemNewItemCopia7 = oXmlDocCopia.CreateElement("WINDOW");
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Num");
																										oAttribElemCopia7.Value = sGroveID;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QL");
																										oAttribElemCopia7.Value = sGroveQL;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QR");
																										oAttribElemCopia7.Value = sGroveQR;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("QD");
																										oAttribElemCopia7.Value = sGroveQD;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("DimY");
																										oAttribElemCopia7.Value = sWindowDY;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("Corr");
																										oAttribElemCopia7.Value = sCorrectPo;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oAttribElemCopia7 = oXmlDocCopia.CreateAttribute("AutoCorr");
																										oAttribElemCopia7.Value = sAutoCorre;
																										oElemNewItemCopia7.Attributes.Append(oAttribElemCopia7);
																										oElemNewItemCopia5.AppendChild(oElemNewItemCopia7);
																									}
																									// Moves to ELEMENTW's next child; null ends the
																									// do-while.
																									oNodeElemZ1 = oNodeElemZ1.NextSibling;
																					        	} while(oNodeElemZ1 != null);
																					        }
																						    // ELEMENTW is attached to its ELEMENTZ only after
																						    // all its LABEL, GROOVE and WINDOW children are in
																						    // place.
																						    oElemNewItemCopia4.AppendChild(oElemNewItemCopia5);
																						}
																						// LABEL, GROOVE and WINDOW directly under ELEMENTZ
																						// use the same attribute sets as under ELEMENTW, and
																						// are attached to the ELEMENTZ.
																						if (oNodeElemZ.Name == "LABEL")//Tag Label
																						{
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Code=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Code=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sLabelLineID = oNodeElemZ.OuterXml.Substring(PosNow + ("Code=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Rep=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Rep=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sLabelRepID = oNodeElemZ.OuterXml.Substring(PosNow + ("Rep=\"").Length, PosNow1);
																								}
																							}
																							// This reuses the level-5 variables. That works
																							// because any ELEMENTW built through them has
																							// already been attached to this ELEMENTZ.
																							oElemNewItemCopia5 = oXmlDocCopia.CreateElement("LABEL");
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Code");
																							oAttribElemCopia5.Value = sLabelLineID;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oElemNewItemCopia4.AppendChild(oElemNewItemCopia5);
																						}
																						if (oNodeElemZ.Name == "GROOVE")//Tag Groove
																						{
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Num=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveID = oNodeElemZ.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Orient=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Orient=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveOr = oNodeElemZ.OuterXml.Substring(PosNow + ("Orient=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QL=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQL = oNodeElemZ.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QR=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQR = oNodeElemZ.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QD=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQD = oNodeElemZ.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Depth=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Depth=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveProf = oNodeElemZ.OuterXml.Substring(PosNow + ("Depth=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("DimY=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveDY = oNodeElemZ.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Interr=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Interr=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sSottoPoint = oNodeElemZ.OuterXml.Substring(PosNow + ("Interr=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Corr=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sCorrectPo = oNodeElemZ.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("AutoCorr=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sAutoCorre = oNodeElemZ.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																								}
																							}
																							// A groove at this depth is attached under the
																							// rebuilt ELEMENTZ.
																							oElemNewItemCopia5 = oXmlDocCopia.CreateElement("GROOVE");
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Num");
																							oAttribElemCopia5.Value = sGroveID;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Orient");
																							oAttribElemCopia5.Value = sGroveOr;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QL");
																							oAttribElemCopia5.Value = sGroveQL;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QR");
																							oAttribElemCopia5.Value = sGroveQR;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QD");
																							oAttribElemCopia5.Value = sGroveQD;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Depth");
																							oAttribElemCopia5.Value = sGroveProf;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("DimY");
																							oAttribElemCopia5.Value = sGroveDY;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Interr");
																							oAttribElemCopia5.Value = sSottoPoint;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Corr");
																							oAttribElemCopia5.Value = sCorrectPo;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("AutoCorr");
																							oAttribElemCopia5.Value = sAutoCorre;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oElemNewItemCopia4.AppendChild(oElemNewItemCopia5);
																						}
																						if (oNodeElemZ.Name == "WINDOW")//Tag Window
																						{
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Num=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveID = oNodeElemZ.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QL=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQL = oNodeElemZ.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QR=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQR = oNodeElemZ.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("QD=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sGroveQD = oNodeElemZ.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("DimY=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sWindowDY = oNodeElemZ.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("Corr=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sCorrectPo = oNodeElemZ.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																								}
																							}
																							PosNow = oNodeElemZ.OuterXml.IndexOf("AutoCorr=\"");
																							if (PosNow >= 0)
																							{
																								PosNow1 = oNodeElemZ.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																								if (PosNow1 >= 0)
																								{
																									sAutoCorre = oNodeElemZ.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																								}
																							}

																							// A window at this depth is attached under the
																							// rebuilt ELEMENTZ, with the same seven attributes
																							// as elsewhere.
																							oElemNewItemCopia5 = oXmlDocCopia.CreateElement("WINDOW");
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Num");
																							oAttribElemCopia5.Value = sGroveID;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QL");
																							oAttribElemCopia5.Value = sGroveQL;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QR");
																							oAttribElemCopia5.Value = sGroveQR;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QD");
																							oAttribElemCopia5.Value = sGroveQD;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("DimY");
																							oAttribElemCopia5.Value = sWindowDY;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Corr");
																							oAttribElemCopia5.Value = sCorrectPo;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("AutoCorr");
																							oAttribElemCopia5.Value = sAutoCorre;
																							oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																							oElemNewItemCopia4.AppendChild(oElemNewItemCopia5);
																						}
																						// Moves to the ELEMENTZ's next child.
																						oNodeElemZ = oNodeElemZ.NextSibling;
																					} while(oNodeElemZ != null);
																				}
																			    // ELEMENTZ is attached to its element only once its
																			    // own subtree is complete.
																			    oElemNewItemCopia3.AppendChild(oElemNewItemCopia4);
																			}
																			// Entries directly under ELEMENT or ELEMENTNOSB go
																			// through the level-5 variables, since level 4 is
																			// only used while an ELEMENTZ is being built.
																			if (oNodeElem.Name == "LABEL")//Tag Label
																			{
																				PosNow = oNodeElem.OuterXml.IndexOf("Code=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Code=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sLabelLineID = oNodeElem.OuterXml.Substring(PosNow + ("Code=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Rep=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Rep=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sLabelRepID = oNodeElem.OuterXml.Substring(PosNow + ("Rep=\"").Length, PosNow1);
																					}
																				}
																				oElemNewItemCopia5 = oXmlDocCopia.CreateElement("LABEL");
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Code");
																				oAttribElemCopia5.Value = sLabelLineID;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oElemNewItemCopia3.AppendChild(oElemNewItemCopia5);
																			}
																			if (oNodeElem.Name == "GROOVE")//Tag Groove
																			{
																				PosNow = oNodeElem.OuterXml.IndexOf("Num=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveID = oNodeElem.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Orient=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Orient=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveOr = oNodeElem.OuterXml.Substring(PosNow + ("Orient=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QL=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQL = oNodeElem.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QR=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQR = oNodeElem.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QD=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQD = oNodeElem.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Depth=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Depth=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveProf = oNodeElem.OuterXml.Substring(PosNow + ("Depth=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("DimY=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveDY = oNodeElem.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Interr=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Interr=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sSottoPoint = oNodeElem.OuterXml.Substring(PosNow + ("Interr=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Corr=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sCorrectPo = oNodeElem.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("AutoCorr=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sAutoCorre = oNodeElem.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																					}
																				}
																				// A groove at element level is attached straight to
																				// the rebuilt element.
																				oElemNewItemCopia5 = oXmlDocCopia.CreateElement("GROOVE");
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Num");
																				oAttribElemCopia5.Value = sGroveID;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Orient");
																				oAttribElemCopia5.Value = sGroveOr;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QL");
																				oAttribElemCopia5.Value = sGroveQL;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QR");
																				oAttribElemCopia5.Value = sGroveQR;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QD");
																				oAttribElemCopia5.Value = sGroveQD;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Depth");
																				oAttribElemCopia5.Value = sGroveProf;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("DimY");
																				oAttribElemCopia5.Value = sGroveDY;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Interr");
																				oAttribElemCopia5.Value = sSottoPoint;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Corr");
																				oAttribElemCopia5.Value = sCorrectPo;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("AutoCorr");
																				oAttribElemCopia5.Value = sAutoCorre;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oElemNewItemCopia3.AppendChild(oElemNewItemCopia5);
																			}
																			if (oNodeElem.Name == "WINDOW")//Tag Window
																			{
																				PosNow = oNodeElem.OuterXml.IndexOf("Num=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveID = oNodeElem.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QL=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQL = oNodeElem.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QR=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQR = oNodeElem.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("QD=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sGroveQD = oNodeElem.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("DimY=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sWindowDY = oNodeElem.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("Corr=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sCorrectPo = oNodeElem.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																					}
																				}
																				PosNow = oNodeElem.OuterXml.IndexOf("AutoCorr=\"");
																				if (PosNow >= 0)
																				{
																					PosNow1 = oNodeElem.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																					if (PosNow1 >= 0)
																					{
																						sAutoCorre = oNodeElem.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																					}
																				}

																				// A window at element level is attached straight to
																				// the rebuilt element.
																				oElemNewItemCopia5 = oXmlDocCopia.CreateElement("WINDOW");
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Num");
																				oAttribElemCopia5.Value = sGroveID;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QL");
																				oAttribElemCopia5.Value = sGroveQL;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QR");
																				oAttribElemCopia5.Value = sGroveQR;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("QD");
																				oAttribElemCopia5.Value = sGroveQD;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("DimY");
																				oAttribElemCopia5.Value = sWindowDY;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("Corr");
																				oAttribElemCopia5.Value = sCorrectPo;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oAttribElemCopia5 = oXmlDocCopia.CreateAttribute("AutoCorr");
																				oAttribElemCopia5.Value = sAutoCorre;
																				oElemNewItemCopia5.Attributes.Append(oAttribElemCopia5);
																				oElemNewItemCopia3.AppendChild(oElemNewItemCopia5);
																			}
																			// Moves to the element's next child.
																			oNodeElem = oNodeElem.NextSibling;
																		} while(oNodeElem != null);
																	}
																    // The rebuilt element is attached to the STRIPE
																    // after all its children have been added.
																    oElemNewItemCopia2.AppendChild(oElemNewItemCopia3);
																}
																// Stripe-level LABEL, GROOVE and WINDOW use the
																// level-3 variables and attach straight to the
																// STRIPE.
																if (oNodeStrip.Name == "LABEL")//Tag Label
																{
																	PosNow = oNodeStrip.OuterXml.IndexOf("Code=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Code=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sLabelLineID = oNodeStrip.OuterXml.Substring(PosNow + ("Code=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Rep=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Rep=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sLabelRepID = oNodeStrip.OuterXml.Substring(PosNow + ("Rep=\"").Length, PosNow1);
																		}
																	}
																	oElemNewItemCopia3 = oXmlDocCopia.CreateElement("LABEL");
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Code");
																	oAttribElemCopia3.Value = sLabelLineID;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oElemNewItemCopia2.AppendChild(oElemNewItemCopia3);
																}
																if (oNodeStrip.Name == "GROOVE")//Tag Groove
																{
																	PosNow = oNodeStrip.OuterXml.IndexOf("Num=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveID = oNodeStrip.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Orient=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Orient=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveOr = oNodeStrip.OuterXml.Substring(PosNow + ("Orient=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QL=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQL = oNodeStrip.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QR=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQR = oNodeStrip.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QD=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQD = oNodeStrip.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Depth=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Depth=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveProf = oNodeStrip.OuterXml.Substring(PosNow + ("Depth=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("DimY=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveDY = oNodeStrip.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Interr=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Interr=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sSottoPoint = oNodeStrip.OuterXml.Substring(PosNow + ("Interr=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Corr=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sCorrectPo = oNodeStrip.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("AutoCorr=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sAutoCorre = oNodeStrip.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																		}
																	}
																	// A stripe-level groove gets the same ten attributes
																	// in the same order as grooves deeper down.
																	oElemNewItemCopia3 = oXmlDocCopia.CreateElement("GROOVE");
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Num");
																	oAttribElemCopia3.Value = sGroveID;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Orient");
																	oAttribElemCopia3.Value = sGroveOr;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QL");
																	oAttribElemCopia3.Value = sGroveQL;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QR");
																	oAttribElemCopia3.Value = sGroveQR;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QD");
																	oAttribElemCopia3.Value = sGroveQD;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Depth");
																	oAttribElemCopia3.Value = sGroveProf;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("DimY");
																	oAttribElemCopia3.Value = sGroveDY;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Interr");
																	oAttribElemCopia3.Value = sSottoPoint;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Corr");
																	oAttribElemCopia3.Value = sCorrectPo;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("AutoCorr");
																	oAttribElemCopia3.Value = sAutoCorre;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oElemNewItemCopia2.AppendChild(oElemNewItemCopia3);
																}
																if (oNodeStrip.Name == "WINDOW")//Tag Window
																{
																	PosNow = oNodeStrip.OuterXml.IndexOf("Num=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Num=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveID = oNodeStrip.OuterXml.Substring(PosNow + ("Num=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QL=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QL=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQL = oNodeStrip.OuterXml.Substring(PosNow + ("QL=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QR=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QR=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQR = oNodeStrip.OuterXml.Substring(PosNow + ("QR=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("QD=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("QD=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sGroveQD = oNodeStrip.OuterXml.Substring(PosNow + ("QD=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("DimY=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("DimY=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sWindowDY = oNodeStrip.OuterXml.Substring(PosNow + ("DimY=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("Corr=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("Corr=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sCorrectPo = oNodeStrip.OuterXml.Substring(PosNow + ("Corr=\"").Length, PosNow1);
																		}
																	}
																	PosNow = oNodeStrip.OuterXml.IndexOf("AutoCorr=\"");
																	if (PosNow >= 0)
																	{
																		PosNow1 = oNodeStrip.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length).IndexOf("\"");
																		if (PosNow1 >= 0)
																		{
																			sAutoCorre = oNodeStrip.OuterXml.Substring(PosNow + ("AutoCorr=\"").Length, PosNow1);
																		}
																	}

																	// A stripe-level window gets the same seven
																	// attributes as windows deeper down.
																	oElemNewItemCopia3 = oXmlDocCopia.CreateElement("WINDOW");
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Num");
																	oAttribElemCopia3.Value = sGroveID;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QL");
																	oAttribElemCopia3.Value = sGroveQL;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QR");
																	oAttribElemCopia3.Value = sGroveQR;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("QD");
																	oAttribElemCopia3.Value = sGroveQD;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("DimY");
																	oAttribElemCopia3.Value = sWindowDY;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("Corr");
																	oAttribElemCopia3.Value = sCorrectPo;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oAttribElemCopia3 = oXmlDocCopia.CreateAttribute("AutoCorr");
																	oAttribElemCopia3.Value = sAutoCorre;
																	oElemNewItemCopia3.Attributes.Append(oAttribElemCopia3);
																	oElemNewItemCopia2.AppendChild(oElemNewItemCopia3);
																}
																// Moves to the stripe's next child.
																oNodeStrip = oNodeStrip.NextSibling;
												        	} while(oNodeStrip != null);
												        }
												        // The STRIPE is attached to its PANEL once it is
												        // complete.
												        oElemNewItemCopia1.AppendChild(oElemNewItemCopia2);
													}
													// Moves to the panel's next child.
													oNodePanel = oNodePanel.NextSibling;
									        	} while(oNodePanel != null);
									        }
											oElemNewItemCopia.AppendChild(oElemNewItemCopia1);
										}
										// Moves to DRAW's next child; the walk ends when
										// NextSibling returns null.
										oNodeGeo = oNodeGeo.NextSibling;
						        	} while(oNodeGeo != null);
						        }

								// A leftover PANEL is added when the REP total exceeds 1, the last
								// panel had stripes, and DIM's L minus the summed lengths is
								// positive. With L=2800 and panels of 1000 by 2 and 500 by 1, 2800
								// minus 2500 is 300, so a panel of length 300 is added; at 2500 or
								// more nothing is added. The conditions are checked left to right,
								// so sLung is only parsed when the first two hold.
								if (ContaPanelli > 1 && bRitagli && ((System.Convert.ToDouble(sLung) - dContaRitagli) > 0))
								{
									oElemNewItemCopia1 = oXmlDocCopia.CreateElement("PANEL");
									oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("ID");
									// The leftover panel reuses the ID of the last PANEL read, and
									// its REP is fixed at 1.
									oAttribElemCopia1.Value = sPanID;
									oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
									oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("REP");
									oAttribElemCopia1.Value = "1";
									oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
									oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("L");
									// The leftover length is rounded to AG_nDecimaliDouble decimal
									// places and turned into text with the current culture. With 2
									// places, 300.0004 becomes 300.
									oAttribElemCopia1.Value = System.Math.Round((System.Convert.ToDouble(sLung) - dContaRitagli), BeamMainForm1.AG_nDecimaliDouble).ToString();
									oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
									oAttribElemCopia1 = oXmlDocCopia.CreateAttribute("H");
									// The last panel's H is parsed and rounded the same way, so a
									// non-numeric height throws here.
									oAttribElemCopia1.Value = System.Math.Round((System.Convert.ToDouble(sPanH)), BeamMainForm1.AG_nDecimaliDouble).ToString();
									oElemNewItemCopia1.Attributes.Append(oAttribElemCopia1);
									oElemNewItemCopia.AppendChild(oElemNewItemCopia1);
									// Only this branch sets ForceSave, so the original file is
									// replaced only when a leftover panel was added.
									ForceSave = true;
								}
						        // DRAW, with its panels and any leftover panel, is appended to
						        // MAIN after the sections that came before it.
						        oXmlNodeCopia.AppendChild(oElemNewItemCopia);
							}
							break;
					}
				}
				// The copy is always written to disk, even when ForceSave stays false and it is
				// deleted right after. Save overwrites an existing _Copia file at that path.
				oXmlDocCopia.Save(sPannelloXmlCopia);

				if (System.IO.File.Exists(sPannelloXml))
				{
					if(ForceSave)
					{
						// The original is replaced in three steps: delete it, copy _Copia to its
						// path, then delete _Copia. Between the first two steps no file exists at
						// the original path, so a failure there leaves only the _Copia file.
						System.IO.File.Delete(sPannelloXml);
						//15-09-2015: ho messo dei thread sleep perche se il file e` di grosse dimensioni ci mette tanto a salvarlo
						//26-09-2016: ho messo condizione ForceSave poiché la copia si faceva sempre rendendo meno performante l'apertura di molti piani
						Thread.Sleep(50);
						// File.Copy without the overwrite flag throws when the target exists,
						// which is why the original is deleted first.
						System.IO.File.Copy(sPannelloXmlCopia, sPannelloXml);
						Thread.Sleep(50);
						System.IO.File.Delete(sPannelloXmlCopia);
						Thread.Sleep(50);
					}
					else{
						// Without a leftover panel the original stays untouched and the copy is
						// removed.
						System.IO.File.Delete(sPannelloXmlCopia);
						Thread.Sleep(50);
					}
				}
			}
			catch(Exception error)
			{
				// Errors are logged with their message and stack trace through ScriveDebug and are
				// not rethrown. The caller therefore cannot tell a failed run from one that
				// changed nothing.
				BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AggiustaPretagli-" + error.Message.ToString() + error.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}
	}
}
