using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using System.IO;
using System.Xml.Serialization;

using RalneVo.CncInizialization.v2;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;

using RalneVo.OptiCutterBase;
using RalneVo.SelveZo;
using RalneVo.ProgList.v2;
using Infragistics.Win.UltraWinGrid;
using Tao.Platform.Windows;

namespace BeamBoard
{
	/// <summary>
	/// Form applicazione principale della Beam
	/// </summary>
	public partial class BeamMainForm : Office2007RibbonForm
	{
        /// <summary>
        /// Struttura forzatura ridotta
        /// </summary>
        public struct stForzatura
        {
            /// <summary>
            /// Indice Pagina/Tab
            /// </summary>
            public int nPagina;
            /// <summary>
            /// Indice riga
            /// </summary>
            public int nRiga;
            /// <summary>
            /// Indo colonna
            /// </summary>
            public int nColonna;
            /// <summary>
            /// Tipo di forzatura
            /// Tp="Temperatura", Ct="Comando", Al="Allarme", Tx="Testo", Sp="Spaca"
            /// </summary>
            public int nTipo;
            /// <summary>
            /// Cabella descrittiva
            /// </summary>
            public string sDescr;
            /// <summary>
            /// Variabile stato (mi serve anche per il colore in alb.x fase di editing da BeamEditor)
            /// </summary>
            public int nTreStati;
            /// <summary>
            /// Nome del tasto
            /// </summary>
            public string sNomeTasto;
            /// <summary>
            /// Bitmap associata al tasto nello stardo passivo (on/off)
            /// </summary>
            public string sBmp;
            /// <summary>
            /// tag associato al tasto
            /// </summary>
            public string sTag;
            /// <summary>
            /// Messaggio da scrivere nella casella di testo associata al tasto
            /// </summary>
            public string sMsg;
            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                nPagina = 0;
                nRiga = 0;
                nColonna = 0;
                nTipo = 0;
                sDescr = "";
                nTreStati = 0;
                sNomeTasto = "";
                sBmp = "";
                sTag = "";
                sMsg = "";
            }
        }

        /// <summary>
        /// Struttura forzatura manutenzione
        /// </summary>
        public struct stManutenzione
        {
            /// <summary>
            /// Indice riga
            /// </summary>
            public int nRiga;
            /// <summary>
            /// Indo colonna
            /// </summary>
            public int nColonna;
            /// <summary>
            /// Cabella descrittiva
            /// </summary>
            public string sDescr;
            /// <summary>
            /// Nome del tasto
            /// </summary>
            public string sNomeTasto;
            /// <summary>
            /// Bitmap associata al tasto nello stardo passivo (on/off)
            /// </summary>
            public string sBmp;
            /// <summary>
            /// tag associato al tasto
            /// </summary>
            public string sTag;
            /// <summary>
            /// Messaggio da scrivere nella casella di testo associata al tasto
            /// </summary>
            public string sMsg;
            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                nRiga = 0;
                nColonna = 0;
                sDescr = "";
                sNomeTasto = "";
                sBmp = "";
                sTag = "";
                sMsg = "";
            }
        }

        /// <summary>
        /// Struttura forzatura manuale assi
        /// </summary>
        public struct stManualeAsse
        {
            /// <summary>
            /// Indice comando per l'array di strutture associato
            /// </summary>
            public int nIndice;
            /// <summary>
            /// Indice riga
            /// </summary>
            public int nRiga;
            /// <summary>
            /// Indice colonna
            /// </summary>
            public int nColonna;
            /// <summary>
            /// 1 a seconda se il pulsante è associato al movimento dell'elevatrice o della tavola
            /// </summary>
            public int nTavolaElev;
            /// <summary>
            /// Indice riga nella tabella associata Gpl assi
            /// </summary>
            public int nRigaMatriceGpl;
            public string sMsg;
            /// <summary>
            /// Password di livello necessario per il comando
            /// </summary>
            public int nPsw;
            /// <summary>
            /// Comandi associati in mod. Assoluto
            /// </summary>
            public int nRBAssoluto;
            /// <summary>
            /// Comandi associati in mod. Step
            /// </summary>
            public int nRBStep;
            /// <summary>
            /// Nome label associata al comando
            /// </summary>
            public string sNomeLabel;
            /// <summary>
            /// Testo Balloon associato al comando
            /// </summary>
            public string sDescr;

            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                nIndice = 0;
                nRiga = 0;
                nColonna = 0;
                nRigaMatriceGpl = 0;
                nPsw = 0;
                sMsg = "";
                nTavolaElev = 0;
                nRBAssoluto = 0;
                nRBStep = 0;
                sNomeLabel = "";
                sDescr = "";
            }
        }

        /// <summary>
        /// Struttura forzatura ridotta per ribbon
        /// </summary>
        public struct stRibbonForzatura
        {
            /// <summary>
            /// Indice pagina del forcing
            /// </summary>
            public int nPagina;
            /// <summary>
            /// Tipo di comando
            /// </summary>
            public int nTipo;
            /// <summary>
            /// Numero di pulsanti
            /// </summary>
            public int nPulsantiForzature;
            /// <summary>
            /// Nome della pagina forcing da inserire nel tasto
            /// </summary>
            public string sDescr;

            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                nPagina = 0;
                nTipo = 0;
                nPulsantiForzature = 0;
                sDescr = "";
            }
        }

        public struct stAvviso
        {
            /// <summary>
            /// Comando associato
            /// </summary>
            public int nAvviso;
            /// <summary>
            /// Nome file associato al comando
            /// </summary>
            public string sNomeFile;
            /// <summary>
            /// Testo associato
            /// </summary>
            public string sAvviso;
        }

        public struct stErrore
        {
            /// <summary>
            /// Comando associato
            /// </summary>
            public int nErrore;
            /// <summary>
            /// Nome file associato al comando
            /// </summary>
            public string sNomeFile;
            /// <summary>
            /// Testo associato
            /// </summary>
            public string sErrore;
        }

        /// <summary>
        /// Struttura chiamata dal forcing pezzi
        /// </summary>
        public struct stPiecesParam
        {
            /// <summary>
            /// Label associata al textbox
            /// </summary>
            public string sMsg;
            /// <summary>
            /// Default associato al textbox
            /// </summary>
            public string sDefault;
            /// <summary>
            /// Cabella descrittiva
            /// </summary>
            public string sDescr;

            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                sMsg = "";
                sDefault = "";
                sDescr = "";
            }
        }

        /// <summary>
        /// Struttura param. pezzi (e petro) memorizzati su file xml
        /// </summary>
        public struct stPiecesParamXml
        {
            public string sCodice;
            public string sParam1;
            public string sParam2;
            public string sParam3;
            public string sParam4;
            public string sParam5;
            public string sParam6;
            public string sParam7;
            public string sParam8;
            public string sParam9;
            public string sParam10;
            public string sParam11;
            public string sParam12;
            public string sParam13;
            public string sParam14;
            public string sParam15;

            /// <summary>
            /// Resetta la struttura
            /// </summary>
            public void Resetta()
            {
                sCodice = "";
                sParam1 = "";
                sParam2 = "";
                sParam3 = "";
                sParam4 = "";
                sParam5 = "";
                sParam6 = "";
                sParam7 = "";
                sParam8 = "";
                sParam9 = "";
                sParam10 = "";
                sParam11 = "";
                sParam12 = "";
                sParam13 = "";
                sParam14 = "";
                sParam15 = "";
            }
        }

        internal struct MxMacHeader
        {
            /// <summary>
            /// Progressivo macro
            /// </summary>
            internal int progr;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret1;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret2;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret3;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret4;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret5;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret6;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret7;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret8;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret9;
            /// <summary>
            /// Riservato
            /// </summary>
            internal int ret10;
            internal short rows;
            internal short cols;
        }

		#region Tipi delegati

        /// <summary>
        /// Delegato setta stringa descrizione errore
        /// </summary>
        public delegate void SetSystemErrorTextDel(string text, int errNum);

        /// <summary>
        /// Delegato per la gestione dell'abilitazione del tasto retrocedi del dialog preview simulazione plz
        /// </summary>
        public delegate void delBtnCutsManBack(bool bEnable);
        /// <summary>
        /// Delegato per la gestione dell'abilitazione del tasto avanza del dialog preview simulazione plz
        /// </summary>
        public delegate void delBtnCutsManForward(bool bEnable);
        /// <summary>
        /// Delegato rinfresca l'editor
        /// </summary>
        public delegate void delEditorRefresh();
        /// <summary>
        /// Delegato per cambiare il testo del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulDim(string value);
        /// <summary>
        /// Delegato per la gestione della visibilità del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulDimVis(bool bVisible);
        /// <summary>
        /// Delegato per cambiare il testo del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulOper(string value);
        /// <summary>
        /// Delegato per la gestione della visibilità del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulOperVis(bool bVisible);
        /// <summary>
        /// Delegato per cambiare il testo del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulPannelli(string value);
        /// <summary>
        /// Delegato per la gestione della visibilità del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulPannelliVis(bool bVisible);
        /// <summary>
        /// Delegato per cambiare il testo del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulPezzo(string value);
        /// <summary>
        /// Delegato per la gestione della visibilità del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulPezzoVis(bool bVisible);
        public delegate void delLblSimulazionePos(int nLeft, int nWidth);
        /// <summary>
        /// Delegato per la gestione della visibilità del messaggio di visualizzazione nel dialog di simulazione macchine plz
        /// </summary>
        public delegate void delLblSimulazioneVis(bool bVisible);
        /// <summary>
        /// Delegato per la gestione delle dimensioni della picturebox nel dialog preview simulazione plz
        /// </summary>
        public delegate void delPrevPosDim(int nLeft, int nTop, int nWidth, int nHeight);
        public delegate void delSplitRefreshPanel1(int nTipo);
        public delegate void delSplitRefreshPanel2(int nTipo);
        /// <summary>
        /// Delegato per la gestione dell'abilitazione della textbox di input plz
        /// </summary>
        public delegate void delTxtCutsManIndex(bool bEnable);
        /// <summary>
        /// Delegato per l'invio del nuovo valore di index
        /// </summary>
        public delegate void delTxtCutsManIndexValue(int nIndex);

		#endregion
    }

    internal enum MachineStateValue { Nothing, Start, Setpoint, EndBegin }

    internal class MachineState
    {
        private MachineStateValue state;
        private bool bHold;

        public MachineState()
        {
            bHold = false;
            state = MachineStateValue.Nothing;
        }


        public bool IsSetPointInHold
        { get { return (bHold && state == MachineStateValue.Setpoint); } }


        public MachineStateValue ActualMachineState
        { get { return (state); } }


        public bool InHold
        {
            get { return (bHold); }
        }

        public void SetStart()
        {
            bHold = false;
            state = MachineStateValue.Start;
        }

        public void SetHold()
        {
            bHold = true;
        }

        public void SetSetPoint()
        {
            bHold = false;
            state = MachineStateValue.Setpoint;
        }

        public void SetEndBegin()
        {
            bHold = false;
            state = MachineStateValue.EndBegin;
        }

        public void SetNothing()
        {
            bHold = false;
            state = MachineStateValue.Nothing;
        }
    }

    internal class CommandsList
    {
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdStart = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdHold = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdSetPoint = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdEnd = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdSimul = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdMelvara = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdLaser = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdNewList = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdSaveList = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdSaveAllList = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdSaveAsList = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdOpenList = new Command();
        /// <summary>
        /// Command ufficiale di dotnetbar che gestisce tutti gli aspetti relativi al tasto direttamente associato.
        /// </summary>
        internal Command cmdCloseList = new Command();
        internal Command cmdCutLines = new Command();
        internal Command cmdCopyLines = new Command();
        internal Command cmdPasteLines = new Command();
        internal Command cmdAddLineBefore = new Command();
        internal Command cmdAddLineAfter = new Command();
    }

    /// <summary>
    /// Usercontrol che gestisce il controllo activex tpadiagnose
    /// </summary>
    public class MelvaraDiagnostic : System.Windows.Forms.Control
    {

        private AxInterop.TpaDiagnoseLib.AxTpaDiagnose diagnose;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public MelvaraDiagnostic()
        {
            string errMsg = string.Empty;

            this.InitializeComponent();
            if (!InitAlbatrosDiagnostic(ref errMsg))
                MessageBox.Show(errMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Inizializzare il controllo activex di TpaDiagnose
        /// </summary>
        /// <param name="errorMsg">Descrizione dell'eventuale errore</param>
        /// <returns>Esito operazione</returns>
        private bool InitAlbatrosDiagnostic(ref string errorMsg)
        {
            try
            {
                string iniPath;
                if (GetTpaIniDir(out iniPath))
                {
                    this.diagnose = new AxInterop.TpaDiagnoseLib.AxTpaDiagnose();
                    ((System.ComponentModel.ISupportInitialize)(this.diagnose)).BeginInit();
                    this.diagnose.Location = new System.Drawing.Point(3, 3);
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelvaraDiagnostic));
                    this.diagnose.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("this.diagnose.OcxState")));
                    this.diagnose.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.Controls.Add(this.diagnose);
                    ((System.ComponentModel.ISupportInitialize)(this.diagnose)).EndInit();

                    diagnose.Workspace(0, iniPath);
                    diagnose.Invalidate();
                    return true;
                }
                errorMsg = "tpa.ini not found";
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Ottenere il percorso di tpa.ini
        /// </summary>
        /// <param name="path">restituisce in output il percorso di tpa.ini</param>
        /// <returns>true se il file esiste</returns>
        private bool GetTpaIniDir(out string path)
        {
            path = Path.Combine(TpaIni.GetDirBin(), "Bin", "tpa.ini");
            if(!File.Exists(path))
            {
                path = @"C:\Windows\Tpa.ini";
                if (!File.Exists(path))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestFormDiag
            // 
            this.ClientSize = new System.Drawing.Size(925, 525);
            this.Name = "TestFormDiag";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }

}
