/*
 * A modal dialog that edits three values of a stand-up cut as text: a depth, a transverse depth
 * and a count of transverse repetitions. The caller fills the public fields, including the limits
 * and BeamMainForm1, before showing it. Load writes the localized labels, appends each limit as "
 * (max: N)" and copies in the starting texts. Each box's Validating handler keeps focus there
 * until its text parses. On Ok, btnOk_Click sets AG_bOk only if all three parse, and FormClosing
 * then checks the limits. It cancels the close on a breach and copies the texts back into
 * AG_sQuota, AG_sQuotaTrasv and AG_sRipetizioni on success.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using Microsoft.CSharp;

namespace BeamBoard
{
    public partial class frmInsTagliZetaStandUp : Form
    {
        /// <summary>
        /// Supplies the language code, the resource lookup, the debug log and the blade thickness;
        /// Load and every handler read it, so it must be set before the form is shown.
        /// </summary>
        public BeamMainForm BeamMainForm1;

        public Byte AG_bOrient;
        //indica l'orientamento dell'asse rotondo.

        public Double AG_dQIn;
        public Double AG_dQFin;
        public Double AG_dQBaseT;
        public Double AG_dProf;
        public Double AG_dLarg;
        public Boolean AG_bInterr;  //indica se è un taglio d'interruzione

        public Double AG_dCorrez;

        public String AG_sQuota;
        public String AG_sQuotaTrasv;
        public String AG_sRipetizioni;
        /// <summary>
        /// Rounded to three decimals into lblQuota, and FormClosing later reads it back from that
        /// label text rather than from this field.
        /// </summary>
        public Double AG_dLimite; //limite per la quota da far digitare all'operatore
        /// <summary>
        /// Upper bound for the transverse depth times the repetitions, plus the blade thickness
        /// between repetitions; it goes through lblQuotaTrasv the same way AG_dLimite goes through
        /// lblQuota.
        /// </summary>
        public Double AG_dLimiteTrasvStandUp;

        public bool AG_bZetaStandUp;
        /// <summary>
        /// FormClosing compares txtQuota against this only when the depth does not already exceed
        /// the maximum.
        /// </summary>
        public double AG_dZetaMinStandUp;  // quota minima che deve avere un intaglio stand up
        /// <summary>
        /// Set true by btnOk_Click when a field fails to parse; nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool AG_bErrore;

        /// <summary>
        /// Raised by btnOk_Click and read by FormClosing, which clears it. A close that is not
        /// started from a successful Ok click therefore skips every limit check.
        /// </summary>
        private Boolean AG_bOk;

        public FunzioniGlobali Funzioni;

        public 
        frmInsTagliZetaStandUp()
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
        }
        /// <summary>
        /// Takes the starting texts that Load puts into the three boxes and resets the stand-up
        /// minimum to 0, so the minimum check only applies once the caller sets AG_dZetaMinStandUp.
        /// </summary>
        public
        frmInsTagliZetaStandUp(string sQuota,string sQuotaTrasv,string sRipetizioni)
        {
            InitializeComponent();

            Funzioni = new FunzioniGlobali();

            AG_sQuota = sQuota;
            AG_sQuotaTrasv = sQuotaTrasv;
            AG_sRipetizioni = sRipetizioni;

            AG_dZetaMinStandUp = 0;
            AG_bZetaStandUp = false;
        }

        

        /// <summary>
        /// btnOk carries DialogResult.OK, so this handler runs just before the form starts closing.
        /// It only parses the fields, showing resource message 249 for a bad depth or 250 for a bad
        /// repetition count. The parsed numbers are discarded, and success is recorded only through
        /// AG_bOk.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                Double dQuota;
                Int32 iRip;


                if (Double.TryParse(txtQuotaTrasv.Text, out dQuota))
                    dQuota = Convert.ToDouble(txtQuotaTrasv.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);           // quota non valida
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                if (Double.TryParse(txtQuota.Text, out dQuota))
                    dQuota = Convert.ToDouble(txtQuota.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);           // quota non valida
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // Repetitions must be a whole Int32, so text such as "2.5" is rejected here.
                if (Int32.TryParse(txtRipTrasv.Text, out iRip))
                    iRip = Convert.ToInt32(txtRipTrasv.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sMessaggio);           // ripetizioni non valide
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }


                AG_bOk = true;

                
            }
            catch (Exception Errore)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsTagli", 1, 0, "btnOk_Click-" + Errore.Message.ToString() + Errore.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }


        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            // Only this assignment is guarded; the resource lookups below still read
            // BeamMainForm1.AG_sLingua directly.
            if (BeamMainForm1 != null)
                Funzioni.frmMain1 = BeamMainForm1;


            String sTesto = "";

            Funzioni.RisorsaStringa(34, BeamMainForm1.AG_sLingua, out sTesto);          // "Inserimento intaglio base"
            String sTitolo = sTesto;

            Funzioni.RisorsaStringa(16, BeamMainForm1.AG_sLingua, out sTesto);
            String sTestoQuota = sTesto;


            Funzioni.RisorsaStringa(326, BeamMainForm1.AG_sLingua, out sTesto);              // "Quota trasversale"
            String sTestoQuotaTrasv = sTesto;

            Funzioni.RisorsaStringa(329, BeamMainForm1.AG_sLingua, out sTesto);              // "Ripetizioni trasversali"
            String sTestoRipTrasv = sTesto;


            Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out sTesto);          // "Intaglio base"
            String sTestoIntaglioBase = sTesto;

            Funzioni.RisorsaStringa(240, BeamMainForm1.AG_sLingua, out sTesto);           // "Annulla"
            btnAnnulla.Text = sTesto;




            this.Text = sTitolo;

            lblQuota.Text = sTestoQuota;
            // For example, label "Quota" and limit 12.34567 give "Quota (max: 12.346)".
            lblQuota.Text += " (max: " + Math.Round(AG_dLimite, 3).ToString() + (")");
            txtQuota.Text = AG_sQuota;

            lblQuotaTrasv.Text = sTestoQuotaTrasv;
            lblQuotaTrasv.Text += " (max: " + Math.Round(AG_dLimiteTrasvStandUp, 3).ToString() + (")");
            txtQuotaTrasv.Text = AG_sQuotaTrasv;

            lblRipTrasv.Text = sTestoRipTrasv;
            txtRipTrasv.Text = AG_sRipetizioni;


            gpTagli.Text = sTestoIntaglioBase;


            
        }

        private void lblRipetizioni_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left empty because btnAnnulla's DialogResult.Cancel closes the form by itself. AG_bOk is
        /// still false then, so FormClosing returns without checking or copying anything back.
        /// </summary>
        private void btnAnnulla_Click(object sender, EventArgs e)
        {

        }

        private void txtQuota_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Setting e.Cancel keeps the focus in the box until the text parses as a Double. An
        /// exception goes to the debug log instead of blocking the focus change.
        /// </summary>
        private void txtQuota_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Double dQuota;

                if (Double.TryParse(txtQuota.Text, out dQuota))
                    dQuota = Convert.ToDouble(txtQuota.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);           // quota non valida
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            catch (Exception Errore)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsTagliZetaStandUp", 1, 0, "txtQuota_Validating-" + Errore.Message.ToString() + Errore.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        private void txtRipetizioni_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same pattern as txtQuota_Validating, but the text must parse as an Int32 and the message
        /// comes from resource 250.
        /// </summary>
        private void txtRipetizioni_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Int32 iRip;

                if (Int32.TryParse(txtRipTrasv.Text, out iRip))
                    iRip = Convert.ToInt32(txtRipTrasv.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sMessaggio);           // ripetizioni non valide
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            catch (Exception Errore)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsTagliZetaStandUp", 1, 0, "txtRipetizioni_Validating-" + Errore.Message.ToString() + Errore.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Runs on every close but checks only after a successful Ok click. Any failed check sets
        /// e.Cancel, which keeps the dialog open with the edited text and leaves the AG_s fields
        /// unchanged.
        /// </summary>
        private void frmInsTagliZetaStandUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (AG_bOk)
                {

                    String sMessaggioErr;
                    String sMessaggio;
                    Funzioni.RisorsaStringa(65, BeamMainForm1.AG_sLingua, out sMessaggioErr);          // "Errata digitazione della profondita"
                    Funzioni.RisorsaStringa(323, BeamMainForm1.AG_sLingua, out sMessaggio);

                    // The maximum comes from the label text: after "(max: " up to ")". "Quota
                    // (max: 12.346)" yields 12.346. If either marker is missing, no check runs,
                    // the form closes and nothing is copied back.
                    Int32 iPos = lblQuota.Text.IndexOf("(max: ");

                    if (iPos > 0)
                    {
                        String sMax = lblQuota.Text.Substring(iPos + "(max: ".Length);
                        iPos = sMax.IndexOf(")");
                        if (iPos > 0)
                        {
                            sMax = sMax.Substring(0, iPos).Trim();
                            Double dMax = Convert.ToDouble(sMax);

                            // Stays 0 if lblQuotaTrasv has no "(max: " suffix, and then any
                            // positive transverse total fails the check below.
                            Double dMaxTrasv = 0;
                            int iPosTrasv = lblQuotaTrasv.Text.IndexOf("(max: ");

                            if (iPosTrasv > 0)
                            {
                                String sMaxTrasv = lblQuotaTrasv.Text.Substring(iPosTrasv + "(max: ".Length);
                                iPosTrasv = sMaxTrasv.IndexOf(")");

                                if (iPosTrasv > 0)
                                {
                                    sMaxTrasv = sMaxTrasv.Substring(0, iPosTrasv).Trim();
                                    dMaxTrasv = Convert.ToDouble(sMaxTrasv);
                                }
                            }

                            // Each repetition after the first adds one blade thickness. For
                            // example, 3 repetitions with blade thickness 4 give (3-1)*4 = 8.
                            Double dTotRip = 0;
                            if (Convert.ToInt32(txtRipTrasv.Text) > 1)
                                dTotRip = (Convert.ToInt32(txtRipTrasv.Text)-1) * Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);


                            if (Convert.ToDouble(txtQuota.Text) > dMax)
                            {
                                MessageBox.Show(sMessaggioErr, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                            else if (Convert.ToDouble(txtQuota.Text) < AG_dZetaMinStandUp && !Funzioni.Uguale(Convert.ToDouble(txtQuota.Text), AG_dZetaMinStandUp, 0.001))
                            {
                                MessageBox.Show(sMessaggio + AG_dZetaMinStandUp.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }

                            else if (Convert.ToDouble(txtQuotaTrasv.Text) * Convert.ToInt32(txtRipTrasv.Text) + dTotRip > dMaxTrasv) // 06/07/2015 aggiunto total ripassate
                            {
                                MessageBox.Show(sMessaggioErr, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                            else
                            {
                                AG_sQuota = txtQuota.Text;
                                AG_sQuotaTrasv = txtQuotaTrasv.Text;
                                AG_sRipetizioni = txtRipTrasv.Text;
                            }
                        }
                    }


                    // Cleared even when the close was cancelled, so the user must press Ok again
                    // before the checks run once more.
                    AG_bOk = false;
                }
            }
            catch (Exception Errore)
            {
                // An exception here shows only its message and does not cancel the close, so the
                // form shuts without copying the texts back.
                MessageBox.Show(Errore.Message);
            }
        }

        /// <summary>
        /// Same check as txtQuota_Validating, applied to the transverse depth box.
        /// </summary>
        private void txtQuotaTrasv_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Double dQuota;

                if (Double.TryParse(txtQuotaTrasv.Text, out dQuota))
                    dQuota = Convert.ToDouble(txtQuotaTrasv.Text);
                else
                {
                    String sMessaggio = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);           // quota non valida
                    MessageBox.Show(sMessaggio, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            catch (Exception Errore)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsTagliZetaStandUp", 1, 0, "txtQuotaTrasv_Validating-" + Errore.Message.ToString() + Errore.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
    }
}
