/*
 * Shows a fixed-size dialog with a public picture box and an Ok button. When it loads, it sets the
 * window title from a localized string in the main form's language. If no main form was set, it
 * keeps the designer title "Manutenzione". The caller must assign BeamMainForm1 before the dialog
 * is shown, because the Load handler is the only place that links the helper to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class frmManutenBmp : Form
    {

        /// <summary>
        /// Read only in the Load handler, which uses it as the source of the display language; if
        /// it is still null at load, localization is skipped.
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
        Boolean AG_bOk;
        /// <summary>
        /// Created in both constructors, so it is never null when Load runs; Load points its
        /// frmMain1 at BeamMainForm1 before any lookup.
        /// </summary>
        public FunzioniGlobali Funzioni;


        public frmManutenBmp()
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
        }

        /// <summary>
        /// Stores the two strings as given. Nothing in this dialog displays or checks them.
        /// </summary>
        public frmManutenBmp(string sQuota, string sRipetizioni)
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_sQuota = sQuota;
            AG_sRipetizioni = sRipetizioni;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
     
          
            // btnOk carries DialogResult.OK, so the dialog closes with OK after this handler
            // returns.
            AG_bOk = true;
        }

        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            // Returning here leaves every title and text as the designer set it.
            if (BeamMainForm1 != null) { Funzioni.frmMain1 = BeamMainForm1; }
            else { return; }

            string sRisposta = "";

            // Each lookup writes into the same sRisposta, so a result must be copied out before
            // the next call replaces it.
            Funzioni.RisorsaStringa(281, BeamMainForm1.AG_sLingua, out sRisposta);
            string sForm = sRisposta;
            Funzioni.RisorsaStringa(16, BeamMainForm1.AG_sLingua, out sRisposta);
            Funzioni.RisorsaStringa(17, BeamMainForm1.AG_sLingua, out sRisposta);
            Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out sRisposta);
            Funzioni.RisorsaStringa(281, BeamMainForm1.AG_sLingua, out sRisposta);

            // sForm still holds the text of resource 281.
            this.Text = sForm;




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

    }
}
