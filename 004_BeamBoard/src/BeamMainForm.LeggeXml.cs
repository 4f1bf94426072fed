/*
 * Loads the form's settings from several XML files into the public AG_ fields and ArrayLists of
 * BeamMainForm, and in some cases writes single values back. Each reader loads its file with
 * XmlDocument, walks the direct children of the root element and picks nodes by element name. The
 * value comes from the node's first attribute, or from its inner text for the report file, and is
 * often a semicolon-separated list split into the fields of a small struct. Where strVariabile is
 * used it selects the mode: null means read, and a value equal to a node name means overwrite that
 * node and save. LeggeXml and LeggeXmlReport restore a missing or unreadable file from a backup
 * copy and set an out flag so the caller can read it again or recreate it; the other readers only
 * hand the exception to Funzioni.ScriveDebug and keep what was read so far.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using DevComponents.DotNetBar;
using System.Xml;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
        /// <summary>
        /// List of stManutenzione entries that LeggeXmlManutenzione adds to, one per accepted
        /// Maintenance_N node. That method neither creates nor clears it, so the list must exist
        /// before the call, and new entries are appended after whatever it already holds.
        /// </summary>
        public ArrayList AG_aManutenzione;
        /// <summary>
        /// List of stPiecesParam entries. LeggeXmlPieceParameters replaces it with a new list on
        /// every call, so a reference taken earlier keeps the old contents.
        /// </summary>
        public ArrayList AG_aPiecesParam;

		/// <summary>
		/// Path of the main configuration file, read in full by LeggeXml and by LeggeXml5 for its
		/// Forcing node; the backup path is built separately inside LeggeXml.
		/// </summary>
		public string AG_strFileXml;
        /// <summary>
        /// Path of the maintenance file, which LeggeXmlManutenzione both reads and rewrites.
        /// </summary>
        public string AG_strFileXmlManuten;
        /// <summary>
        /// Image value for maintenance: filled from the Image node when LeggeXmlManutenzione runs
        /// with null, and written into that node when it runs with "Image".
        /// </summary>
        public string AG_sImmagineManuten; 
        /// <summary>
        /// Path of the piece parameters file loaded by LeggeXmlPieceParameters.
        /// </summary>
        public string AG_strFileXmlPieceParameters;
        /// <summary>
        /// Path of the report file read and updated by LeggeXmlReport.
        /// </summary>
        public string AG_strFileXmlReport;
        /// <summary>
        /// Copy that LeggeXmlReport uses to restore the report file when it is missing or fails to
        /// load.
        /// </summary>
        public string AG_strFileXmlReportBackup;

        /// <summary>
        /// Rebuilds AG_aPiecesParam from the PieceParam_1 to PieceParam_16 nodes, in document order
        /// rather than number order; strVariabile is not read. Each accepted node gives one
        /// stPiecesParam whose message, default and description are the first three semicolon
        /// fields of its first attribute.
        /// </summary>
        private void LeggeXmlPieceParameters(string strVariabile)
        {
            try
            {
                // A fresh list is made before loading. If the load or a node fails, the list keeps
                // only the entries added up to that point, possibly none.
                AG_aPiecesParam = new ArrayList();

                XmlDocument xDoc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities
                // referenced by the file.
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlPieceParameters);
                // Enumerates only the direct children of the root element; nested elements are not
                // visited.
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    // Tries the names PieceParam_1 to PieceParam_16. A node named PieceParam_17,
                    // or anything else, matches none of them and is skipped.
                    for (int i = 0; i < 16; i++)
                    {
                        if (nd.Name == "PieceParam_" + (i + 1).ToString())
                        {
                            stPiecesParam stValore;

                            stValore = new stPiecesParam();
                            stValore.Resetta();

                            // Attributes[0] is the first attribute, whatever its name, and a child
                            // without attributes makes the whole read fail into the catch. E.g.
                            // "Length;100;Piece length" splits into three parts and is accepted,
                            // while "Length;100" has two, so the break drops the node.
                            string[] sSplited = nd.Attributes[0].Value.Split(';');
                            if (sSplited.Length < 3) break;

                            stValore.sMsg = sSplited[0];
                            stValore.sDefault = sSplited[1];
                            stValore.sDescr = sSplited[2];

                            // Fields after the third are ignored; a trailing semicolon only adds
                            // an empty part at the end.
                            AG_aPiecesParam.Add(stValore);
                            // Stops trying further numbers once the name has matched, so each node
                            // is added at most once.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole read. It is passed with its stack trace to
                // Funzioni.ScriveDebug and is not rethrown.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlPieceParameters-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Reads the maintenance file, or writes one value into it, depending on strVariabile. With
        /// null it copies the Image attribute into AG_sImmagineManuten; with "Image" it stores
        /// AG_sImmagineManuten into that node and saves. In both modes, and for any other value,
        /// every Maintenance_1 to Maintenance_10 node is parsed and appended to AG_aManutenzione.
        /// </summary>
        private void LeggeXmlManutenzione(string strVariabile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlManuten);
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    string strValore = nd.Name;
                    if (strValore == "Image")
                    {
                        // Write mode: the first attribute is replaced and the whole document is
                        // saved at once, from inside the loop, to the same path it was loaded
                        // from.
                        if (strVariabile == nd.Name)
                        {
                            nd.Attributes[0].Value = AG_sImmagineManuten;
                            xDoc.Save(AG_strFileXmlManuten);
                        }
                        else
                        {
                            //se strVariabile == null sono in lettura 
                            if (strVariabile == null)
                            {
                                // Only the first attribute is read. Any strVariabile other than
                                // null or "Image" leaves both the node and the field untouched.
                                AG_sImmagineManuten = nd.Attributes[0].Value;
                            }
                        }
                    }
                    // Runs for every node in every mode, so maintenance buttons are also loaded
                    // during a write. Names Maintenance_1 to Maintenance_10 are accepted.
                    for (int i = 0; i < 10; i++)
                    {
                        if (nd.Name == "Maintenance_" + (i + 1).ToString())
                        {
                            stManutenzione stValore;

                            stValore = new stManutenzione();
                            stValore.Resetta();

                            // Needs at least eight fields even though only six are stored. E.g.
                            // "2;4;tag;text;icon.bmp;btnA;x;y" gives nRiga 2, nColonna 4, sTag
                            // "tag", sMsg "text", sBmp "icon.bmp" and sNomeTasto "btnA". With
                            // fewer fields the node is skipped.
                            string[] sSplited = nd.Attributes[0].Value.Split(';');
                            if (sSplited.Length < 8) break;

                            // Row or column text that is not a whole number throws
                            // FormatException, which stops the read for all remaining nodes.
                            stValore.nRiga = Convert.ToInt32(sSplited[0]);
                            stValore.nColonna = Convert.ToInt32(sSplited[1]);
                            stValore.sNomeTasto = sSplited[5];
                            stValore.sTag = sSplited[2];
                            stValore.sMsg = sSplited[3];
                            stValore.sBmp = sSplited[4];

                            AG_aManutenzione.Add(stValore);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. Entries appended before the failure stay in
                // AG_aManutenzione, and a save done earlier in the loop is kept.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlManutenzione-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Chooses the ribbon buttons to show from the Forcing node of the main configuration file
        /// and passes them as one semicolon-separated string to AggiungePulsantiRibbon;
        /// strVariabile is not read.
        /// </summary>
        private void LeggeXml5(string strVariabile)
        {
            try
            {
                string strAppo="";
                // Missing file: the built-in list of button names is used, and the method returns
                // before any XML is loaded.
                if (!File.Exists(AG_strFileXml))
                {
                    strAppo = "btnTastiFunP1R1F3;btnTastiFunP1R4F6;btnTastiFunP1R4F7;btnTastiFunP1R2F4;btnTastiFunP1R1F8;btnTastiFunP1R1F9;btnTastiFunP1R1F6;btnTastiFunP1R3F4;";
                    AggiungePulsantiRibbon(strAppo);
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXml);
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    string strValore = nd.Name;
                    // If there are several Forcing nodes, the first attribute of the last one
                    // wins.
                    if (strValore == "Forcing")
                    {
                        strAppo = nd.Attributes[0].Value;
                    }
                }
                // An empty attribute and a file with no Forcing node both fall back to the same
                // built-in list used for a missing file.
                if (strAppo == "")
                {
                    //Vengono visualizzati i pulsanti del laser,flip e sensore di bordo
                    strAppo = "btnTastiFunP1R1F3;btnTastiFunP1R4F6;btnTastiFunP1R4F7;btnTastiFunP1R2F4;btnTastiFunP1R1F8;btnTastiFunP1R1F9;btnTastiFunP1R1F6;btnTastiFunP1R3F4;";
                }
                AggiungePulsantiRibbon(strAppo);
            }
            catch (Exception ex)
            {
                // A load or attribute error skips AggiungePulsantiRibbon, so this call adds no
                // buttons. An exception thrown from inside AggiungePulsantiRibbon is also caught
                // and logged here.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXml5-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>Lettura del file xml scritto da ScriveXml; se manca o è corrotto lo ripristina dal backup e chiede di rileggerlo</summary>
        private void LeggeXml(string strVariabile, out bool bCreaXml)
        {
            // The backup path is built before the try, so a failure while getting the system
            // directory is not caught by this method.
            string sBackup = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
            Funzioni.AggiungeSep(ref sBackup);
            sBackup += "BeamBoard_Backup.Xml";
            try
            {
                // bCreaXml is an out parameter, and every path, including the catch, assigns it
                // before leaving. A value of true means the fields were not loaded from the file
                // on this call.
                bCreaXml = false;
                if (!File.Exists(AG_strFileXml))
                {
                    //se non esiste il file di configurazione
                    if (File.Exists(sBackup))
                    {
                        // File.Copy without overwrite is enough here because the target is known
                        // not to exist. If there is no backup, nothing is copied and the caller
                        // still gets true.
                        File.Copy(sBackup, AG_strFileXml);
                    }
                    bCreaXml = true;
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXml);
                // The three lists are emptied before reading, so their content comes only from
                // this file. Scalar fields with no node in the file keep their earlier values.
                AG_aForzature.Clear();
                AG_aManualeAssi.Clear();
                AG_aRibbonForzature.Clear();
                foreach (XmlNode nd in xDoc.DocumentElement)
                {
                    // Every child must have at least one attribute, because the first one is read
                    // before the name is checked. The value is split on semicolons for every node,
                    // though only the list entries below use the parts.
                    string sValore = nd.Attributes[0].Value;
                    string[] sSplited = sValore.Split(';');
                    // Each known name sets one field. Names that are neither listed nor match the
                    // prefixes below are ignored, and when a name repeats, the later node wins.
                    switch (nd.Name)
                    {
                        // Convert.ToInt32 throws on empty or non-numeric text, and that sends the
                        // whole read into the catch.
                        case "AltezzaAssiDispositivi": AG_nAltezzaAssiDispositivi = Convert.ToInt32(sValore); break;
                        case "RitardoCncOk": AG_nRitardoCncOk = Convert.ToInt32(sValore); break;
                        case "RitardoIpc": AG_nRitardoIpc = Convert.ToInt32(sValore); break;
                        case "RitardoMain": AG_nRitardoMain = Convert.ToInt32(sValore); break;
                        case "TimerIpcComm": AG_nTimerIpcComm = Convert.ToInt32(sValore); break;
                        case "TimerIpcSyn": AG_nTimerIpcSyn = Convert.ToInt32(sValore); break;
                        case "TimerMain": AG_nTimerMain = Convert.ToInt32(sValore); break;
                        case "RigaMatriceEsecuzioneTagli": AG_nRigaMatriceEsecuzioneTagli = Convert.ToInt32(sValore); break;
                        case "RigaMatriceXmlReportPower": AG_nRigaMatriceXmlReportPower = Convert.ToInt32(sValore); break;
                        case "RigaMatriceEsecuzioneTagliMan": AG_nRigaMatriceEsecuzioneTagliMan = Convert.ToInt32(sValore); break;
                        case "ColumnTabPieces": AG_nColumnTabPieces = Convert.ToInt32(sValore); break;
                        case "RigaMatriceCaricoTavolaElev": AG_nRigaMatriceCaricoTavolaElev = Convert.ToInt32(sValore); break;
                        case "DirPannelli": AG_sDirPannelli = sValore; break;
                        case "DirArdis": AG_sDirArdis = sValore; break;
                        case "DirArdisConf": AG_sDirArdisConf = sValore; break;
                        case "DirArdisExport": AG_sDirArdisExport = sValore; break;
                        case "DirErrorsPdf": AG_sDirErrorsPdf = sValore; break;
                        case "DirIcone": AG_sDirIcone = sValore; break;
                        case "DirHomePage": AG_sDirHomePage = sValore; break;
                        case "DirManutenzione": AG_sDirManuten = sValore; break;
                        case "LarghezzaPannello": AG_sLarghezzaPannello = sValore; break;
                        case "LunghezzaPannello": AG_sLunghezzaPannello = sValore; break;
                        case "SpessorePannello": AG_sSpessorePannello = sValore; break;
                        case "TagliRipetuti": AG_sTagliRipetuti = sValore; break;
                        case "InvCarico": AG_sInvCarico = sValore; break;
                        case "SovrapEscl": AG_sSovrapEscl = sValore; break;
                        case "RifiloCoda": AG_sRifiloCoda = sValore; break;
                        // Convert.ToBoolean accepts True or False in any letter case; any other
                        // text throws.
                        case "RibbonForzature": AG_bRibbonForzature = Convert.ToBoolean(sValore); break;
                        case "StampaEtichette": AG_bStampaEtichette = Convert.ToBoolean(sValore); break;
                        case "StampaEtichetteDescrBordo": AG_bStampaEtichetteDescrBordo = Convert.ToBoolean(sValore); break;
                        case "AnteprimaDimensioni": AG_bAnteprimaDimensioni = Convert.ToBoolean(sValore); break;
                        case "AnteprimaCodice": AG_bAnteprimaCodice = Convert.ToBoolean(sValore); break;
                        case "AutoPieceName": AG_bAutoPieceName = Convert.ToBoolean(sValore); break;
                        case "Simulatore": AG_bSimulatore = Convert.ToBoolean(sValore); break;
                        case "SpegnePC": AG_bSpegnePC = Convert.ToBoolean(sValore); break;
                        case "Debug": AG_bDebug = Convert.ToBoolean(sValore); break;
                        case "Ipc": AG_bIpc = Convert.ToBoolean(sValore); break;
                        case "RotazionePezzo": AG_sRotazionePezzo = sValore; break;
                        case "ForzaRotazionePezzo": AG_bForzaRotazionePezzo = Convert.ToBoolean(sValore); break;
                        case "PreviewPrima": AG_bPreviewPrima = Convert.ToBoolean(sValore); break;
                        case "UserRegistry": AG_bUserRegistry = Convert.ToBoolean(sValore); break;
                        case "XmlReport": AG_bXmlReport = Convert.ToBoolean(sValore); break;
                        case "OttimAdattaTabMateriale": AG_bOttimAdattaTabMateriale = Convert.ToBoolean(sValore); break;
                        case "OttimAdattaTabPezzi": AG_bOttimAdattaTabPezzi = Convert.ToBoolean(sValore); break;
                        case "OttimAdattaTabExtra": AG_bOttimAdattaTabExtra = Convert.ToBoolean(sValore); break;
                        case "VisualizzaIdPezzo": AG_bVisualizzaIdPezzo = Convert.ToBoolean(sValore); break;
                        case "AbilitaDimLabel": AG_bAbilitaDimLabel = Convert.ToBoolean(sValore); break;
                        case "ChiudeArdis": AG_bChiudeArdis = Convert.ToBoolean(sValore); break;
                        case "PanelLabel": AG_bPanelLabel = Convert.ToBoolean(sValore); break;
                        case "RepetitionsPieceLabel": AG_bRepetitionsPieceLabel = Convert.ToBoolean(sValore); break;
                        case "SelectCutsManDisable": AG_bSelectCutsManDisable = Convert.ToBoolean(sValore); break;
                        case "PrelievoScarico2D": AG_bPrelievoScarico2D = Convert.ToBoolean(sValore); break;
                        case "DescrColumnTabPieces": AG_bDescrColumnTabPieces = Convert.ToBoolean(sValore); break;
                        case "NumPann": AG_sNumPann = sValore; break;
                        case "VelTaglio": AG_sVelTaglio = sValore; break;
                        case "RifiloPretaglio": AG_sRifiloPretaglio = sValore; break;
                        case "RifiloLongitudinale": AG_sRifiloLongitudinale = sValore; break;
                        case "RifiloTrasversale": AG_sRifiloTrasversale = sValore; break;
                        case "RifiloZeta": AG_sRifiloZeta = sValore; break;
                        case "RifiloSuperioreArdis": AG_sRifiloSuperioreArdis = sValore; break;
                        case "RifiloSinistroArdis": AG_sRifiloSinistroArdis = sValore; break;
                        case "SplitterListe": AG_nSplitterListe = Convert.ToInt32(sValore); break;
                        case "Width": AG_nWidth = Convert.ToInt32(sValore); break;
                        case "Height": AG_nHeight = Convert.ToInt32(sValore); break;
                        case "SplitterSimul3D": AG_nSplitterSimul3D = Convert.ToInt32(sValore); break;
                        case "SplitterDigitale": AG_nSplitterDigitale = Convert.ToInt32(sValore); break;
                        case "FontFamiglia": AG_sFontFamiglia = sValore; break;
                        case "FontSize": AG_sFontSize = sValore; break;
                        case "FontSizeEtichetta": AG_sFontSizeEtichetta = sValore; break;
                        case "AltezzaBarraMessaggi": AG_nAltezzaBarraMessaggi = Convert.ToInt32(sValore); break;
                        case "AltezzaRibbon": AG_nAltezzaRibbon = Convert.ToInt32(sValore); break;
                        case "StepSimulazione": AG_sStepSimulazione = sValore; break;
                        case "Logo": AG_bLogo = Convert.ToInt32(sValore); break;
                        case "RitardoArdis": AG_nRitardoArdis = Convert.ToInt32(sValore); break;
                        case "RitardoArdis2": AG_nRitardoArdis2 = Convert.ToInt32(sValore); break;
                        case "LimiteCaricoMacchinaX": AG_dLimiteCaricoMacchinaX = Convert.ToDouble(sValore); break;
                        case "AngoloPosizione": AG_nAngoloPosizione = Convert.ToInt32(sValore); break;
                        case "AngoloPosizioneY": AG_nAngoloPosizioneY = Convert.ToInt32(sValore); break;
                        case "AngoloPosizioneZ": AG_nAngoloPosizioneZ = Convert.ToInt32(sValore); break;
                        case "QuotaYPosizione": AG_dQuotaYPosizione = Convert.ToDouble(sValore); break;
                        case "AngoloUp": AG_nAngoloUp = Convert.ToInt32(sValore); break;
                        case "AngoloUpY": AG_nAngoloUpY = Convert.ToInt32(sValore); break;
                        case "AngoloUpZ": AG_nAngoloUpZ = Convert.ToInt32(sValore); break;
                        case "QuotaEspulsione": AG_dQuotaEspulsione = Convert.ToDouble(sValore); break;
                        case "QuotaEspulsioneX": AG_dQuotaEspulsioneX = Convert.ToDouble(sValore); break;
                        case "QuotaYTavolaElev": AG_dQuotaYTavolaElev = Convert.ToDouble(sValore); break;
                        case "AnticipoTaglio": AG_bAnticipoTaglio = Convert.ToBoolean(sValore); break;
                        case "MsgEspulsione": AG_bMsgEspulsione = Convert.ToBoolean(sValore); break;
                        case "VisualizzaTagli3D": AG_bVisualizzaTagli3D = Convert.ToBoolean(sValore); break;
                        case "NoHomePage": AG_bNoHomePage = Convert.ToBoolean(sValore); break;
                        case "RitardoManuten": AG_dRitardoManuten = Convert.ToInt32(sValore); break;
                        case "VelSimul": AG_nVelSimul = Convert.ToInt32(sValore); break;
                        case "RitardoCmdGpl3D": AG_nRitardoCmdGpl3D = Convert.ToInt32(sValore); break;
                        case "RitardoCmdGpl3DMin": AG_nRitardoCmdGpl3DMin = Convert.ToInt32(sValore); break;
                        case "ItemSpacingRF": AG_nItemSpacingRF = Convert.ToInt32(sValore); break;
                        case "ItemSpacingGC": AG_nItemSpacingGC = Convert.ToInt32(sValore); break;
                        case "VelocitaMov": AG_sVelocitaMov = sValore; break;
                        case "VelocitaMovAsseY": AG_sVelocitaMovAsseY = sValore; break;
                        case "VelocitaPercentuale": AG_sVelocitaPercentuale = sValore; break;
                        case "VelocitaRotazione": AG_sVelocitaRotazione = sValore; break;
                        case "CatastaElementiX": AG_dCatastaElementiX = Convert.ToDouble(sValore); break;
                        case "CatastaElementiY": AG_dCatastaElementiY = Convert.ToDouble(sValore); break;
                        case "CatastaStrisceX": AG_dCatastaStrisceX = Convert.ToDouble(sValore); break;
                        case "CatastaStrisceY": AG_dCatastaStrisceY = Convert.ToDouble(sValore); break;
                        case "LogoRatioX": AG_dLogoRatioX = Convert.ToDouble(sValore); break;
                        case "LogoRatioY": AG_dLogoRatioY = Convert.ToDouble(sValore); break;
                        case "GiorniPuliziaReport": AG_nGiorniPuliziaReport = Convert.ToInt32(sValore); break;
                        case "XmlReportDataSeparator": AG_sXmlReportDataSeparator = sValore; break;
                        case "XmlReportHourSeparator": AG_sXmlReportHourSeparator = sValore; break;
                        case "XmlReportProg": AG_nXmlReportProg = Convert.ToInt32(sValore); break;
                        case "PerdeConfigurazione": AG_dtPerdeConfigurazione = Convert.ToDateTime(sValore); break;
                        case "ScriveConfigurazioneOk": AG_dtScriveConfigurazioneOk = Convert.ToDateTime(sValore); break;
                        default:
                            // Forzatura_ nodes need at least ten semicolon fields, and the number
                            // after the prefix is not read, so entries keep document order. E.g.
                            // "1;2;3;0;tag;msg;a.bmp;1;btnB;text" gives page 1, row 2, column 3,
                            // type 0 and nTreStati 1.
                            if (nd.Name.StartsWith("Forzatura_"))
                            {
                                stForzatura stForza = new stForzatura();
                                stForza.Resetta();
                                stForza.nPagina = Convert.ToInt32(sSplited[0]);
                                stForza.nRiga = Convert.ToInt32(sSplited[1]);
                                stForza.nColonna = Convert.ToInt32(sSplited[2]);
                                stForza.nTipo = Convert.ToInt32(sSplited[3]);
                                stForza.sTag = sSplited[4];
                                stForza.sMsg = sSplited[5];
                                stForza.sBmp = sSplited[6];
                                stForza.nTreStati = Convert.ToInt32(sSplited[7]);
                                stForza.sNomeTasto = sSplited[8];
                                stForza.sDescr = sSplited[9];
                                AG_aForzature.Add(stForza);
                            }
                            else if (nd.Name.StartsWith("ManualeAsse_"))
                            {
                                stManualeAsse stManuale = new stManualeAsse();
                                stManuale.Resetta();
                                // The index comes from the name suffix, e.g. ManualeAsse_3 gives
                                // nIndice 3; a suffix that is not a number throws.
                                stManuale.nIndice = Convert.ToInt32(nd.Name.Substring("ManualeAsse_".Length));
                                // Nine semicolon fields are required. With fewer, the indexing
                                // throws and ends the read.
                                stManuale.nRiga = Convert.ToInt32(sSplited[0]);
                                stManuale.nColonna = Convert.ToInt32(sSplited[1]);
                                stManuale.nRigaMatriceGpl = Convert.ToInt32(sSplited[2]);
                                stManuale.sMsg = sSplited[3];
                                stManuale.nTavolaElev = Convert.ToInt32(sSplited[4]);
                                stManuale.nRBAssoluto = Convert.ToInt32(sSplited[5]);
                                stManuale.nRBStep = Convert.ToInt32(sSplited[6]);
                                stManuale.sNomeLabel = sSplited[7];
                                stManuale.sDescr = sSplited[8];
                                AG_aManualeAssi.Add(stManuale);
                            }
                            else if (nd.Name.StartsWith("RibbonForzature_"))
                            {
                                stRibbonForzatura stForzaRibbon = new stRibbonForzatura();
                                stForzaRibbon.Resetta();
                                // Needs four fields: page, type, the value kept in
                                // nPulsantiForzature, and the description.
                                stForzaRibbon.nPagina = Convert.ToInt32(sSplited[0]);
                                stForzaRibbon.nTipo = Convert.ToInt32(sSplited[1]);
                                stForzaRibbon.nPulsantiForzature = Convert.ToInt32(sSplited[2]);
                                stForzaRibbon.sDescr = sSplited[3];
                                AG_aRibbonForzature.Add(stForzaRibbon);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the file on disk is replaced by the backup when one exists, and
                // bCreaXml is set so the caller can read again. Fields and lists keep whatever was
                // assigned before the error.
                if (File.Exists(sBackup))
                {
                    //cancella il file corrotto
                    if (File.Exists(AG_strFileXml))
                    {
                        // Deleted first because File.Copy without an overwrite flag fails when the
                        // target already exists.
                        File.Delete(AG_strFileXml);
                    }
                    File.Copy(sBackup, AG_strFileXml);
                }
                bCreaXml = true;
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXml-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Reads or updates the Number and Name text of the report file. With strVariabile null,
        /// both values are read into locals; with "Number" or "Name", that node's text is replaced
        /// and the file saved. bRileggeReport is set when the file was missing or failed, after it
        /// has been restored from AG_strFileXmlReportBackup if that copy exists.
        /// </summary>
        private void LeggeXmlReport(string strVariabile, out bool bRileggeReport)
        {
            try
            {
                bRileggeReport = false;
                if (!File.Exists(AG_strFileXmlReport))
                {
                    //se non esiste il file di report
                    if (File.Exists(AG_strFileXmlReportBackup))
                    {
                        File.Copy(AG_strFileXmlReportBackup, AG_strFileXmlReport);
                    }
                    bRileggeReport = true;
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(AG_strFileXmlReport);
                XmlElement root = xDoc.DocumentElement;
                // Write mode stores these starting values, not values read from the file. A single
                // call never both reads and writes, so a write always sets Number to 1 or Name to
                // BeamBoard.
                int iProg = 1;
                string strName = "BeamBoard";
                foreach (XmlNode nd in root)
                {                    
                    switch (nd.Name)                    
                    {
                        case "Number":
                            //se strVariabile == nd.Name sto scrivendo e quindi aggiorno
                            if (strVariabile == nd.Name)
                            {
                                // Replaces the element's text content, not an attribute, unlike
                                // the other readers in this class.
                                nd.InnerText = iProg.ToString();
                            }
                            else
                            {
                                //se strVariabile==null x cui la funzione viene scritta per la lettura
                                if (strVariabile == null)
                                {
                                    //leggo
                                    iProg = Convert.ToInt32(nd.InnerText);
                                }
                            }
                        break;
                        case "Name":
                            if (strVariabile == nd.Name)
                            {
                                nd.InnerText = strName;
                            }
                            else
                            {
                                if (strVariabile == null)
                                {
                                    strName = nd.InnerText;
                                }
                            }
                        break;
                    }
                }
                // Any non-null strVariabile saves the document, including a name that matched no
                // node, in which case no node has changed.
                if (strVariabile != null)
                {
                    xDoc.Save(AG_strFileXmlReport);
                }
            }
            catch(Exception ex)
            {
                // A missing or unreadable file, non-numeric Number text, or a failed save all end
                // up here.
                if (File.Exists(AG_strFileXmlReportBackup))
                {
                    //cancella il file corrotto
                    if (File.Exists(AG_strFileXmlReport))
                    {
                        File.Delete(AG_strFileXmlReport);
                    }
                    // Copies after the delete because File.Copy does not overwrite an existing
                    // file. Without a backup nothing is copied, and bRileggeReport is still set.
                    File.Copy(AG_strFileXmlReportBackup, AG_strFileXmlReport);
                }
                bRileggeReport = true;
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "LeggeXmlReport-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

	}
}
