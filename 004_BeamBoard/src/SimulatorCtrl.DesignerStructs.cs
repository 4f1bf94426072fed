using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeamBoard
{
    /// <summary>
    /// Summary description for SimulatorCtrl.
    /// </summary>
    public partial class SimulatorCtrl : System.Windows.Forms.Control
    {
        private void Simul3D_onMachineStateChange(object sender, RalneVo.SelveZo.Simulator.OnMachineStateChangeArgs macStatusEA)
        {
        }

        private void Simul3D_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        private void InitializeComponent()
        {
            RalneVo.SelveZo.Simulator.IPCDisabled = true;
            this.Simul3D = new RalneVo.SelveZo.Simulator();
            this.SuspendLayout();
            // 
            // Simul3D
            // 
            this.Simul3D.AALevel = 0;
            this.Simul3D.BufferType = 3;
            this.Simul3D.CollisionsColor = 255L;
            this.Simul3D.CollisionsHighlightManagementEnabled = true;
            this.Simul3D.CollisionsManagementEnabled = false;
            this.Simul3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Simul3D.Location = new System.Drawing.Point(0, 0);
            this.Simul3D.MemoryManagementEnabled = true;
            this.Simul3D.Name = "Simul3D";
            this.Simul3D.Size = new System.Drawing.Size(400, 300);
            this.Simul3D.SpeedManagementEnabled = true;
            this.Simul3D.Status = 0;
            this.Simul3D.TabIndex = 0;
            this.Simul3D.TimerManagementEnabled = false;
            this.Simul3D.ToolOrthoTolerance = 0.01;
            this.Simul3D.ToolsLoadingManagementEnabled = true;
            // 
            // SimulatorCtrl
            // 
            this.Controls.Add(this.Simul3D);
            this.Size = new System.Drawing.Size(400, 300);
            this.Text = "SimulatorForm";
            this.ResumeLayout(false);
        }

        #region CLASSI SCAMBIATE CON SIMULATORE

        public struct stCatastePos
        {
            public string AG_sPezzo;                           // Pezzo in catasta
            public double AG_dQuotaX;                          // Quota X in catasta
            public double AG_dQuotaY;                          // Quota Y in catasta
            public double AG_dQuotaZ;                          // Quota Z in catasta
            public int AG_nRotazione;                          // Rotazione nella quota Z della catasta cui appartiene il pezzo
            public double AG_dLung;                            // Lunghezza nella quota X in catasta
            public double AG_dAlt;                             // Lunghezza nella quota Y in catasta
            public bool AG_bPrelevato;                         // Flag indicante pezzo prelevato (=1) o ancora in catasta (=0)
            public int AG_nCatasta;                            // Indica la catasta di appartenenza del pezzo al quale è associata
            public int AG_nFila;                               // Numero della fila di appartenenza
            public int AG_nFile;                               // # file utilizzate per catasta (se usate più cataste x fila)


            public int AG_nTagliLama;                          // # totale di tagli lama del blocco a cui appartiene il pezzo
            public void Resetta()
            {
	            AG_sPezzo = "";
	            AG_dQuotaX = 0;
	            AG_dQuotaY = 0;
	            AG_dQuotaZ = 0;
	            AG_nRotazione = 0;
	            AG_dLung = 0;
	            AG_dAlt = 0;
	            AG_bPrelevato = false;
	            AG_nCatasta = 0;
	            AG_nFila = 0;
	            AG_nFile = 1;
	            AG_nTagliLama = 0;
            }
        }
        public struct stPezzoTagliato
        {
            public string AG_sPezzo;
            public int AG_nFinito;                   // Indica pezzo finito o scarto
            public int AG_nFila;                     // Indica la fila di appartenenza in catasta
            public string AG_sPezzoSx;

            public void Resetta ()
            {
	            AG_sPezzo = "";
	            AG_nFinito = 0;
	            AG_nFila = 0;
	            AG_sPezzoSx = "0";
            }
        }
        public struct stTagliLama
        {
            public string AG_sPezzo;                         // Codice pezzo cui si riferisce il taglio
            public double AG_dQuotaX;                          // Quota X del taglio
            public double AG_dQuotaY;                          // Quota Y del taglio
            public double AG_dLunghezza;                       // Lunghezza del taglio
            public byte AG_bDirezione;                       // Direzione del taglio: 0=misura X(x estrusore),
                                                             //                       1=misura Y(y estrusore)
                                                             //                       2=misura Z(x estrusore)
                                                             //                       3=misura W(y estrusore)			
            public double AG_dQuote;                           // Quote di riferimento       

            public bool AG_bEliminato;

            public int AG_nRotazionePretagli;                // rotazione del pezzo del taglio - per la rotazione dei pretagli
            public int AG_nRotazioneStrisce;                 // rotazione del pezzo del taglio - per la rotazione delle strisce
            public int AG_nRotazioneTrasv;                   // rotazione del pezzo del taglio - per la rotazione delle trasversali
            public int AG_nRotazioneZeta;                    // rotazione del pezzo del taglio - per la rotazione delle Z
            public int AG_nRotazioneW;                       // rotazione del pezzo del taglio - per la rotazione delle W
            public void Resetta()
            {
	            AG_sPezzo = "";                        
	            AG_dQuotaX = 0;                         
	            AG_dQuotaY = 0;                         
	            AG_dLunghezza = 0;                      
	            AG_bDirezione = 0;                      
	            AG_dQuote = 0;
	            AG_nRotazionePretagli = 0;              
	            AG_nRotazioneStrisce = 0;               
	            AG_nRotazioneTrasv = 0; 
	            AG_nRotazioneZeta = 0;                 
	            AG_nRotazioneW = 0;     
	            AG_bEliminato = false;
            }
        }


        #endregion
    }
}
