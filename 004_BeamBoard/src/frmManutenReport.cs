/*
 * Shows a dialog that collects one line of text and returns it in AG_sMsg. When it loads, it fills
 * the title, the label and the group caption from localized resources in the main form's language.
 * Pressing Ok copies the text and raises AG_bOk. FormClosing then runs and, while that flag is
 * set, refuses to close on blank input. Annulla, which is also the Esc button, closes with Cancel
 * without setting the flag, so no check runs and AG_sMsg keeps its earlier value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class frmManutenReport : Form
    {
        

        /// <summary>
        /// This must be set before the dialog is shown. Load and FormClosing read AG_sLingua from
        /// it without a null check.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        public Byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public Boolean AG_bInterr;
        public double AG_dCorrez;
        public string AG_sQuota;
        public string AG_sRipetizioni;
        public double AG_dLimite;
        /// <summary>
        /// Output of the dialog. It holds the text exactly as typed, untrimmed, and is only written
        /// by Ok.
        /// </summary>
        public string AG_sMsg;
        Boolean AG_bOk;
        public FunzioniGlobali Funzioni;


        public frmManutenReport()
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
        }

        public frmManutenReport(string sQuota,string sRipetizioni)
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_sQuota = sQuota;
            AG_sRipetizioni = sRipetizioni;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
     
            // The copy happens before validation, so a blank entry such as "   " is stored here
            // even when closing is then cancelled.
            AG_sMsg = txtQuota.Text;
            AG_bOk = true;
        }

        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            if (BeamMainForm1 != null) { Funzioni.frmMain1 = BeamMainForm1; }
                    
            string sRisposta = "";

            Funzioni.RisorsaStringa(281, BeamMainForm1.AG_sLingua, out sRisposta);
            string sForm = sRisposta;
            // Each call overwrites sRisposta, so each needed result is saved right after its own
            // lookup.
            Funzioni.RisorsaStringa(282, BeamMainForm1.AG_sLingua, out sRisposta);
            string sQuota = sRisposta;
            Funzioni.RisorsaStringa(17, BeamMainForm1.AG_sLingua, out sRisposta);
            Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out sRisposta);
            // This takes the text from resource 7, the lookup just before it.
            string sImpostazioni = sRisposta;
            Funzioni.RisorsaStringa(281, BeamMainForm1.AG_sLingua, out sRisposta);

            this.Text = sForm;
            lblQuota.Text = sQuota;
            
    
            gpTagli.Text = sImpostazioni;
          
            

            
        }

        private void superTabControlPanel1_Click(object sender, EventArgs e)
        {

        }

        private void btnFontFamigliaAlt_Click(object sender, EventArgs e)
        {

        }

        private void lblRipetizioni_Click(object sender, EventArgs e)
        {

        }

    

        private void btnAnnulla_Click(object sender, EventArgs e)
        {

        }

        private void txtQuota_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtQuota_Validating(object sender, CancelEventArgs e)
        {

        }

       

        private void txtRipetizioni_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtRipetizioni_Validating(object sender, CancelEventArgs e)
        {

        }

        private void frmInsTagli_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The flag is true only when Ok started the close. A close by Annulla, Esc or the
                // title bar skips the check.
                if (AG_bOk == true)
                {
                    string sRisposta = "";
                    Funzioni.RisorsaStringa(283, BeamMainForm1.AG_sLingua, out sRisposta);



                    // Trimming makes whitespace-only input count as empty. For example, "  " fails
                    // the check and " a " passes.
                    if (txtQuota.Text.Trim() == "")
                    {
                        MessageBox.Show(sRisposta, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Cancelling the close keeps the dialog open so the user can correct the
                        // entry.
                        e.Cancel = true;
                    }



                    // The flag is reset in either case, so each close attempt needs a fresh Ok to
                    // be validated again.
                    AG_bOk = false;
                }
            }
            catch (Exception Err)
            {

                // Any exception is only shown to the user. The close goes on unless e.Cancel was
                // already set.
                MessageBox.Show(Err.Message);
            }
        }
    }
}
