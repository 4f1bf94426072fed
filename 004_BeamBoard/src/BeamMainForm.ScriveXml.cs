/*
 * Saves the form's option fields to an XML settings file. A new document with root Opzioni is
 * built in memory, and one child element per setting is appended, with the setting's text in a
 * Valore attribute. The forcing, manual-axis and ribbon-forcing lists are then flattened into
 * semicolon-terminated strings, and the whole document is saved to the path held in AG_strFileXml.
 * ScriveXml reads the shared AG_ fields and the rbForcing1 and gcForcing1 controls. It also writes
 * one shared field, AG_dtScriveConfigurazioneOk, inside the forcing loop, and that field later
 * decides whether the last element is added, so the loop must run before that check. Any exception
 * is caught and logged through Funzioni.ScriveDebug and does not reach the caller.
 */
namespace BeamBoard
{
	#region
	using DevComponents.DotNetBar;
	using System;
	using System.Diagnostics;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	#endregion

	/// <summary>BeamMainForm class</summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>Scrittura file xml</summary>
		private void ScriveXml()
		{
			// Every step up to Save runs inside this try. A failure before Save skips the save, so
			// the file on disk is not rewritten. Such a failure could be a null field whose
			// ToString() is called, a list entry that fails its cast, or a control lookup that
			// throws.
			try
			{
				// The document is built from nothing on every call and is not loaded from the
				// existing file. Any setting that is not appended below is therefore absent from
				// the file after saving.
				XmlDocument document = new XmlDocument();
				// XmlDocument.Save writes the file using the UTF-8 encoding named in this
				// declaration. The empty Opzioni element becomes the root that every setting
				// element hangs from.
				document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Opzioni></Opzioni>");

				// Every element below is appended directly under this root, so the file is a flat
				// list of siblings in the order they are added here.
				XmlNode rootnode = document.DocumentElement;

				// AltezzaAssiDispositivi
				XmlElement elem = document.CreateElement("AltezzaAssiDispositivi");
				// Each setting repeats the same steps: create an element named after the setting,
				// create a Valore attribute, fill it with the field's text, attach the attribute
				// and append the element to the root. Reusing the elem and attr variables is
				// harmless, because each Create call returns a new node.
				XmlAttribute attr = document.CreateAttribute("Valore");
				// ToString() on an integer field uses the current culture's default format. For
				// example, 250 becomes "250", with no group separator.
				attr.Value = AG_nAltezzaAssiDispositivi.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoCncOk
				elem = document.CreateElement("RitardoCncOk");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoCncOk.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoIpc
				elem = document.CreateElement("RitardoIpc");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoIpc.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoMain
				elem = document.CreateElement("RitardoMain");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoMain.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// TimerIpcComm
				elem = document.CreateElement("TimerIpcComm");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nTimerIpcComm.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// TimerIpcSyn
				elem = document.CreateElement("TimerIpcSyn");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nTimerIpcSyn.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// TimerMain
				elem = document.CreateElement("TimerMain");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nTimerMain.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RigaMatriceEsecuzioneTagli
				elem = document.CreateElement("RigaMatriceEsecuzioneTagli");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRigaMatriceEsecuzioneTagli.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//RigaMatriceXmlReportPower
				elem = document.CreateElement("RigaMatriceXmlReportPower");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRigaMatriceXmlReportPower.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RigaMatriceEsecuzioneTagliMan
				elem = document.CreateElement("RigaMatriceEsecuzioneTagliMan");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRigaMatriceEsecuzioneTagliMan.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// ColumnTabPieces
				elem = document.CreateElement("ColumnTabPieces");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nColumnTabPieces.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RigaMatriceCaricoTavolaElev
				elem = document.CreateElement("RigaMatriceCaricoTavolaElev");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRigaMatriceCaricoTavolaElev.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirPannelli
				elem = document.CreateElement("DirPannelli");
				attr = document.CreateAttribute("Valore");
				// String fields are also passed through ToString(). On a null string this throws
				// NullReferenceException, which ends the method in the catch block, so no file is
				// saved.
				attr.Value = AG_sDirPannelli.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirArdis
				elem = document.CreateElement("DirArdis");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirArdis.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirArdisConf
				elem = document.CreateElement("DirArdisConf");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirArdisConf.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirArdisExport
				elem = document.CreateElement("DirArdisExport");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirArdisExport.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirErrorsPdf
				elem = document.CreateElement("DirErrorsPdf");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirErrorsPdf.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirIcone
				elem = document.CreateElement("DirIcone");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirIcone.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirHomePage
				elem = document.CreateElement("DirHomePage");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirHomePage.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// DirManutenzione
				elem = document.CreateElement("DirManutenzione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sDirManuten.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// LarghezzaPannello
				elem = document.CreateElement("LarghezzaPannello");
				attr = document.CreateAttribute("Valore");
				// The panel sizes are held as strings, so they are saved exactly as stored, in
				// whatever number format the text already has.
				attr.Value = AG_sLarghezzaPannello.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// LunghezzaPannello
				elem = document.CreateElement("LunghezzaPannello");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sLunghezzaPannello.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				// SpessorePannello
				elem = document.CreateElement("SpessorePannello");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sSpessorePannello.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// TagliRipetuti
				elem = document.CreateElement("TagliRipetuti");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sTagliRipetuti.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// InvCarico
				elem = document.CreateElement("InvCarico");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sInvCarico.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// SovrapEscl
				elem = document.CreateElement("SovrapEscl");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sSovrapEscl.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloCoda
				elem = document.CreateElement("RifiloCoda");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloCoda.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RibbonForzature
				elem = document.CreateElement("RibbonForzature");
				attr = document.CreateAttribute("Valore");
				// Boolean fields are written as "True" or "False". bool.ToString() gives the same
				// text whatever the current culture.
				attr.Value = AG_bRibbonForzature.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// StampaEtichette
				elem = document.CreateElement("StampaEtichette");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bStampaEtichette.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// StampaEtichetteDescrBordo
				elem = document.CreateElement("StampaEtichetteDescrBordo");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bStampaEtichetteDescrBordo.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AnteprimaDimensioni
				elem = document.CreateElement("AnteprimaDimensioni");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bAnteprimaDimensioni.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AnteprimaCodice
				elem = document.CreateElement("AnteprimaCodice");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bAnteprimaCodice.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AutoPieceName
				elem = document.CreateElement("AutoPieceName");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bAutoPieceName.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Simulatore
				elem = document.CreateElement("Simulatore");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bSimulatore.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				// SpegnePC
				elem = document.CreateElement("SpegnePC");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bSpegnePC.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Debug
				elem = document.CreateElement("Debug");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bDebug.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Ipc
				elem = document.CreateElement("Ipc");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bIpc.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RotazionePezzo
				elem = document.CreateElement("RotazionePezzo");
				attr = document.CreateAttribute("Valore");
				// This string is assigned directly without ToString(), so the saved text is
				// exactly the field's content.
				attr.Value = AG_sRotazionePezzo;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// ForzaRotazionePezzo
				elem = document.CreateElement("ForzaRotazionePezzo");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bForzaRotazionePezzo.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// PreviewPrima
				elem = document.CreateElement("PreviewPrima");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bPreviewPrima.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// UserRegistry
				elem = document.CreateElement("UserRegistry");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bUserRegistry.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// XmlReport
				elem = document.CreateElement("XmlReport");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bXmlReport.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// OttimAdattaTabMateriale
				elem = document.CreateElement("OttimAdattaTabMateriale");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bOttimAdattaTabMateriale.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// OttimAdattaTabPezzi
				elem = document.CreateElement("OttimAdattaTabPezzi");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bOttimAdattaTabPezzi.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// OttimAdattaTabExtra
				elem = document.CreateElement("OttimAdattaTabExtra");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bOttimAdattaTabExtra.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VisualizzaIdPezzo
				elem = document.CreateElement("VisualizzaIdPezzo");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bVisualizzaIdPezzo.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AbilitaDimLabel
				elem = document.CreateElement("AbilitaDimLabel");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bAbilitaDimLabel.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// ChiudeArdis
				elem = document.CreateElement("ChiudeArdis");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bChiudeArdis.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// PanelLabel
				elem = document.CreateElement("PanelLabel");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bPanelLabel.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RepetitionsPieceLabel
				elem = document.CreateElement("RepetitionsPieceLabel");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bRepetitionsPieceLabel.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// SelectCutsManDisable
				elem = document.CreateElement("SelectCutsManDisable");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bSelectCutsManDisable.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// PrelievoScarico2D
				elem = document.CreateElement("PrelievoScarico2D");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bPrelievoScarico2D.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//DescrColumnTabPieces
				elem = document.CreateElement("DescrColumnTabPieces");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bDescrColumnTabPieces.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// NumPann
				elem = document.CreateElement("NumPann");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sNumPann.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				// VelTaglio
				elem = document.CreateElement("VelTaglio");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sVelTaglio.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloPretaglio
				elem = document.CreateElement("RifiloPretaglio");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloPretaglio.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloLongitudinale
				elem = document.CreateElement("RifiloLongitudinale");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloLongitudinale.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloTrasversale
				elem = document.CreateElement("RifiloTrasversale");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloTrasversale.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloZeta
				elem = document.CreateElement("RifiloZeta");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloZeta.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloSuperioreArdis
				elem = document.CreateElement("RifiloSuperioreArdis");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloSuperioreArdis.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RifiloSinistroArdis
				elem = document.CreateElement("RifiloSinistroArdis");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sRifiloSinistroArdis.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// SplitterListe
				elem = document.CreateElement("SplitterListe");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nSplitterListe.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Width
				elem = document.CreateElement("Width");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nWidth.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Height
				elem = document.CreateElement("Height");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nHeight.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// SplitterSimul3D
				elem = document.CreateElement("SplitterSimul3D");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nSplitterSimul3D.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// SplitterDigitale
				elem = document.CreateElement("SplitterDigitale");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nSplitterDigitale.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// FontFamiglia
				elem = document.CreateElement("FontFamiglia");
				attr = document.CreateAttribute("Valore");
				// The font settings are kept as strings and copied as they are, with no formatting
				// step in between.
				attr.Value = AG_sFontFamiglia;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// FontSize
				elem = document.CreateElement("FontSize");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sFontSize;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// FontSizeEtichetta
				elem = document.CreateElement("FontSizeEtichetta");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sFontSizeEtichetta;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AltezzaBarraMessaggi
				elem = document.CreateElement("AltezzaBarraMessaggi");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAltezzaBarraMessaggi.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AltezzaRibbon
				elem = document.CreateElement("AltezzaRibbon");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAltezzaRibbon.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// StepSimulazione
				elem = document.CreateElement("StepSimulazione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sStepSimulazione;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// Logo
				elem = document.CreateElement("Logo");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bLogo.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoArdis
				elem = document.CreateElement("RitardoArdis");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoArdis.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoArdis2
				elem = document.CreateElement("RitardoArdis2");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoArdis2.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//LimiteCaricoMacchinaX
				elem = document.CreateElement("LimiteCaricoMacchinaX");
				attr = document.CreateAttribute("Valore");
				// Like every ToString() call here, this one follows the thread's current culture.
				// If the field holds a fractional number, the decimal separator follows that
				// culture, so 12.5 can be written as "12,5", and whatever reads the value back
				// must parse it with a matching culture.
				attr.Value = AG_dLimiteCaricoMacchinaX.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloPosizione
				elem = document.CreateElement("AngoloPosizione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloPosizione.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloPosizioneY
				elem = document.CreateElement("AngoloPosizioneY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloPosizioneY.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloPosizioneZ
				elem = document.CreateElement("AngoloPosizioneZ");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloPosizioneZ.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// QuotaYPosizione
				elem = document.CreateElement("QuotaYPosizione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dQuotaYPosizione.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloUp
				elem = document.CreateElement("AngoloUp");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloUp.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloUpY
				elem = document.CreateElement("AngoloUpY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloUpY.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AngoloUpZ
				elem = document.CreateElement("AngoloUpZ");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nAngoloUpZ.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// QuotaEspulsione
				elem = document.CreateElement("QuotaEspulsione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dQuotaEspulsione.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// QuotaEspulsioneX
				elem = document.CreateElement("QuotaEspulsioneX");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dQuotaEspulsioneX.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// QuotaYTavolaElev
				elem = document.CreateElement("QuotaYTavolaElev");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dQuotaYTavolaElev.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// AnticipoTaglio
				elem = document.CreateElement("AnticipoTaglio");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bAnticipoTaglio.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// MsgEspulsione
				elem = document.CreateElement("MsgEspulsione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bMsgEspulsione.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VisualizzaTagli3D
				elem = document.CreateElement("VisualizzaTagli3D");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bVisualizzaTagli3D.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// NoHomePage
				elem = document.CreateElement("NoHomePage");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_bNoHomePage.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoManuten
				elem = document.CreateElement("RitardoManuten");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dRitardoManuten.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VelSimul
				elem = document.CreateElement("VelSimul");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nVelSimul.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoCmdGpl3D
				elem = document.CreateElement("RitardoCmdGpl3D");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoCmdGpl3D.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// RitardoCmdGpl3DMin
				elem = document.CreateElement("RitardoCmdGpl3DMin");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nRitardoCmdGpl3DMin.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// ItemSpacingRF
				elem = document.CreateElement("ItemSpacingRF");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nItemSpacingRF.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// ItemSpacingGC
				elem = document.CreateElement("ItemSpacingGC");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nItemSpacingGC.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VelocitaMov
				elem = document.CreateElement("VelocitaMov");
				attr = document.CreateAttribute("Valore");
				// The speed settings are strings copied without conversion, so their format is
				// whatever they already hold.
				attr.Value = AG_sVelocitaMov;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VelocitaMovAsseY
				elem = document.CreateElement("VelocitaMovAsseY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sVelocitaMovAsseY;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VelocitaPercentuale
				elem = document.CreateElement("VelocitaPercentuale");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sVelocitaPercentuale;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// VelocitaRotazione
				elem = document.CreateElement("VelocitaRotazione");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sVelocitaRotazione;
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// CatastaElementiX
				elem = document.CreateElement("CatastaElementiX");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dCatastaElementiX.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// CatastaElementiY
				elem = document.CreateElement("CatastaElementiY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dCatastaElementiY.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// CatastaStrisceX
				elem = document.CreateElement("CatastaStrisceX");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dCatastaStrisceX.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				// CatastaStrisceY
				elem = document.CreateElement("CatastaStrisceY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dCatastaStrisceY.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//LogoRatioX
				elem = document.CreateElement("LogoRatioX");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dLogoRatioX.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//LogoRatioY
				elem = document.CreateElement("LogoRatioY");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_dLogoRatioY.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);
				//GiorniPuliziaReport
				elem = document.CreateElement("GiorniPuliziaReport");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nGiorniPuliziaReport.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				//XmlReportDataSeparator
				elem = document.CreateElement("XmlReportDataSeparator");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sXmlReportDataSeparator.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				//XmlReportHourSeparator
				elem = document.CreateElement("XmlReportHourSeparator");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_sXmlReportHourSeparator.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				//XmlReportProg
				elem = document.CreateElement("XmlReportProg");
				attr = document.CreateAttribute("Valore");
				attr.Value = AG_nXmlReportProg.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				// PerdeConfigurazione
				if (AG_dtPerdeConfigurazione != DateTime.MinValue)
				{
					// PerdeConfigurazione is written only when AG_dtPerdeConfigurazione holds a
					// real date. DateTime.MinValue counts as unset, and in that case the element
					// is left out of the file instead of being saved as the minimum date.
					// DateTime.ToString() gives the current culture's short date followed by its
					// long time.
					elem = document.CreateElement("PerdeConfigurazione");
					attr = document.CreateAttribute("Valore");
					attr.Value = AG_dtPerdeConfigurazione.ToString();
					elem.Attributes.Append(attr);
					rootnode.AppendChild(elem);
				}
				// ProductVersion
				elem = document.CreateElement("ProductVersion");
				attr = document.CreateAttribute("Valore");
				// ProductVersion comes from the running program at save time, not from a field.
				// Each save therefore stamps the file with the version of the program that wrote
				// it.
				attr.Value = Application.ProductVersion.ToString();
				elem.Attributes.Append(attr);
				rootnode.AppendChild(elem);

				// This loop looks in AG_aRibbonForzature for the entry whose nPagina is 5. On a
				// match, the loop breaks and stForzaRibbon keeps that entry. After a non-matching
				// entry, the variable is reset to a new instance, so if nothing matches or the
				// list is empty it ends as a freshly constructed value. Example: with pages 3, 5
				// and 7, the loop stops at index 1 holding the page-5 entry; with pages 3 and 7,
				// it ends holding a new instance.
				stRibbonForzatura stForzaRibbon = new stRibbonForzatura();
				for (int nIdx = 0; nIdx < AG_aRibbonForzature.Count; nIdx++)
				{
					stForzaRibbon = (stRibbonForzatura)AG_aRibbonForzature[nIdx];
					if (stForzaRibbon.nPagina == 5)
						break;
					// Without this reset, the last non-matching entry would still be held after
					// the loop and its nTipo would drive the branch below.
					stForzaRibbon = new stRibbonForzatura();
				}
				// The nTipo of the page-5 entry, or of the fresh instance, chooses which control's
				// item names are saved. A value of 0 reads rbForcing1.Items; any other value reads
				// gcForcing1.SubItems.
				if (stForzaRibbon.nTipo == 0)
				{
					// The rbForcing1 branch needs more than one item before it writes a Forcing
					// element, while the gcForcing1 branch needs only one. With zero or one ribbon
					// item, no Forcing element is saved at all.
					if (rbForcing1.Items.Count > 1)
					{
						// The names are collected into one string, each followed by a semicolon,
						// the same separator style used by the list records further down.
						string sMenuForzature = "";
						for (int nI = 0; nI < rbForcing1.Items.Count; nI++)
						{
							// Only item names that contain "_Pagina" contribute, and the text
							// before its first occurrence is kept. Example: items named
							// "btnA_Pagina5", "lblTitle" and "btnB_Pagina5" give "btnA;btnB;". If
							// no name contains the marker, the element is still written, with an
							// empty Valore.
							int nIdx = rbForcing1.Items[nI].Name.IndexOf("_Pagina");
							if (nIdx >= 0)
								sMenuForzature = sMenuForzature + rbForcing1.Items[nI].Name.Substring(0, nIdx) + ";";
						}
						// Only one of the two branches runs, so the file holds at most one Forcing
						// element.
						elem = document.CreateElement("Forcing");
						attr = document.CreateAttribute("Valore");
						attr.Value = sMenuForzature.ToString();
						elem.Attributes.Append(attr);
						rootnode.AppendChild(elem);
					}
				}
				else
				{
					if (gcForcing1.SubItems.Count > 0)
					{
						string sMenuForzature = "";
						for (int nI = 0; nI < gcForcing1.SubItems.Count; nI++)
						{
							// This uses the same prefix extraction as the ribbon branch, applied
							// to the names of gcForcing1's sub-items.
							int nIdx = gcForcing1.SubItems[nI].Name.IndexOf("_Pagina");
							if (nIdx >= 0)
								sMenuForzature = sMenuForzature + gcForcing1.SubItems[nI].Name.Substring(0, nIdx) + ";";
						}
						// The gcForcing1 names are written under the same Forcing element name, so
						// the saved file does not record which control supplied them.
						elem = document.CreateElement("Forcing");
						attr = document.CreateAttribute("Valore");
						attr.Value = sMenuForzature.ToString();
						elem.Attributes.Append(attr);
						rootnode.AppendChild(elem);

					}
				}
				// Each forcing record becomes its own element, numbered from 1 in list order
				// (Forzatura_1, Forzatura_2 and so on). The number of these elements equals
				// AG_aForzature.Count; a list of three gives Forzatura_1 to Forzatura_3.
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					// The new instance is replaced at once by the list entry. The cast throws if
					// an entry is of another type, which sends the whole save into the catch
					// block.
					stForzatura stForza = new stForzatura();
					stForza = (stForzatura)AG_aForzature[i];

					// While the forcings are written, the entry whose key name is
					// btnTastiFunP1R2F3 is checked. Unless its sBmp is "TEST", the current time is
					// stored in AG_dtScriveConfigurazioneOk.
					if (stForza.sNomeTasto == "btnTastiFunP1R2F3")
					{//Verifica se scrive configurazione corretta
						if (stForza.sBmp != "TEST")
						{
							// This shared field is read after the loops to decide whether
							// ScriveConfigurazioneOk is written, so it must be set before that
							// check. A "TEST" bitmap, or no such entry, leaves the field as it
							// was, which may still hold a time set by an earlier call.
							AG_dtScriveConfigurazioneOk = DateTime.Now;
						}
					}

					// Using i + 1 makes the element numbers start at 1 rather than 0.
					elem = document.CreateElement("Forzatura_" + (i + 1).ToString());
					attr = document.CreateAttribute("Valore");
					// Ten fields are joined, each followed by a semicolon, the last one included,
					// in the order nPagina, nRiga, nColonna, nTipo, sTag, sMsg, sBmp, nTreStati,
					// sNomeTasto, sDescr. Example: 1, 2, 3, 0, "T", "M", "B", 0, "btnK" and "D"
					// give "1;2;3;0;T;M;B;0;btnK;D;". A null text field adds an empty string, so
					// the positions stay aligned, while a semicolon inside a text field adds an
					// extra field.
					attr.Value =
						stForza.nPagina + ";" +
						stForza.nRiga + ";" +
						stForza.nColonna + ";" +
						stForza.nTipo + ";" +
						stForza.sTag + ";" +
						stForza.sMsg + ";" +
						stForza.sBmp + ";" +
						stForza.nTreStati + ";" + stForza.sNomeTasto + ";" + stForza.sDescr + ";";
					elem.Attributes.Append(attr);
					rootnode.AppendChild(elem);
				}
				// Manual-axis records are written the same way, one element per entry in list
				// order.
				for (int i = 0; i < AG_aManualeAssi.Count; i++)
				{
					stManualeAsse stManuale = new stManualeAsse();
					stManuale = (stManualeAsse)AG_aManualeAssi[i];
					// Numbering again starts at 1, giving ManualeAsse_1, ManualeAsse_2 and so on,
					// one per entry in AG_aManualeAssi.
					elem = document.CreateElement("ManualeAsse_" + (i + 1).ToString());
					attr = document.CreateAttribute("Valore");
					// Nine semicolon-terminated fields are joined in the order nRiga, nColonna,
					// nRigaMatriceGpl, sMsg, nTavolaElev, nRBAssoluto, nRBStep, sNomeLabel,
					// sDescr. Example: 1, 2, 10, "M", 0, 1, 0, "lblX" and "D" give
					// "1;2;10;M;0;1;0;lblX;D;".
					attr.Value =
						stManuale.nRiga + ";" +
						stManuale.nColonna + ";" +
						stManuale.nRigaMatriceGpl + ";" +
						stManuale.sMsg + ";" +
						stManuale.nTavolaElev + ";" +
						stManuale.nRBAssoluto + ";" +
						stManuale.nRBStep + ";" +
						stManuale.sNomeLabel + ";" +
						stManuale.sDescr + ";";
					elem.Attributes.Append(attr);
					rootnode.AppendChild(elem);
				}
				// Every ribbon-forcing entry is saved, including the page-5 entry already used
				// above.
				for (int i = 0; i < AG_aRibbonForzature.Count; i++)
				{
					// The stForzaRibbon variable is overwritten here. The Forcing element has
					// already been decided, so reusing the variable does not change that output.
					stForzaRibbon = (stRibbonForzatura)AG_aRibbonForzature[i];
					elem = document.CreateElement("RibbonForzature_" + (i + 1).ToString());
					attr = document.CreateAttribute("Valore");
					// Four semicolon-terminated fields are joined: nPagina, nTipo,
					// nPulsantiForzature and sDescr. Example: page 5, type 1, value 12 and "Main"
					// give "5;1;12;Main;".
					attr.Value =
						stForzaRibbon.nPagina + ";" +
						stForzaRibbon.nTipo + ";" +
						stForzaRibbon.nPulsantiForzature + ";" +
						stForzaRibbon.sDescr + ";";
					elem.Attributes.Append(attr);
					rootnode.AppendChild(elem);
				}
				// ScriveConfigurazioneOk is written only when a time has been recorded, either in
				// this call's forcing loop or earlier. DateTime.MinValue means no time was
				// recorded, and then the element is left out.
				if (AG_dtScriveConfigurazioneOk != DateTime.MinValue)
				{
					elem = document.CreateElement("ScriveConfigurazioneOk");
					attr = document.CreateAttribute("Valore");
					// This timestamp uses the same culture-dependent DateTime.ToString() format as
					// PerdeConfigurazione.
					attr.Value = AG_dtScriveConfigurazioneOk.ToString();
					elem.Attributes.Append(attr);
					rootnode.AppendChild(elem);
				}

				// Save replaces any file already at AG_strFileXml with the document exactly as
				// built. Nothing is merged from the previous contents, and the root holds the
				// elements in the order they were appended.
				document.Save(AG_strFileXml);
			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so the caller cannot tell whether the save
				// succeeded. Only the debug log receives the method name, the message and the
				// stack trace, with AG_sLingua passed as the language.
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ScriveXml-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}
	}
}
