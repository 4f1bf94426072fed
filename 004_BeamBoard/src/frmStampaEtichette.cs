/*
 * Small dialog asking for a quantity of labels to print, with its texts in the main form's
 * language. The caller assigns BeamMainForm1 before showing it. Load uses it to fill the title,
 * caption and group text, and presets the quantity to 1. The box accepts only whole numbers when
 * focus leaves it. OK copies the text into AG_sMsg and raises a flag that lets FormClosing refuse
 * an empty quantity, while Annulla closes through its Cancel DialogResult without that check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
    /// <summary>
    /// Definisce la Frame per la stampa delle etichette
    /// </summary>
    public class frmStampaEtichette : System.Windows.Forms.Form
    {
        /// <summary>
        /// Among the public AG_ fields below, this class writes only AG_sQuota, AG_sRipetizioni and
        /// AG_sMsg.
        /// </summary>
        public byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public bool AG_bInterr;
        public double AG_dCorrez;
        public string AG_sQuota;
        public string AG_sRipetizioni;
        public double AG_dLimite;
        public string AG_sMsg;
        /// <summary>
        /// Set only by OK and cleared in FormClosing, so the empty-quantity check runs once per OK
        /// press and not for other ways of closing.
        /// </summary>
        private bool AG_bOk;
        public  BeamMainForm BeamMainForm1;
        public FunzioniGlobali Funzioni;
        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Costruttore
        /// </summary>
        public frmStampaEtichette()
        {
            InitializeComponent();
			Funzioni = new FunzioniGlobali();
        }

        /// <summary>
        /// Costruttore con le quote da sovrascrivere
        /// </summary>
        /// <param name="sQuota">Quota</param>
        /// <param name="sRipetizioni">Ripetizioni</param>
        public frmStampaEtichette(string sQuota, string sRipetizioni)
        {
            InitializeComponent();
			Funzioni = new FunzioniGlobali();
            AG_sQuota = sQuota;
            AG_sRipetizioni = sRipetizioni;
            
        }

       
        /// <summary>
        /// Click sul pulsante di OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The raw quantity text becomes the dialog's result. btnOk also carries
            // DialogResult.OK, so the form then closes and FormClosing checks this text.
            AG_sMsg = txtQuota.Text;
            AG_bOk = true;
        }

        /// <summary>
        /// Load: imposta i valori antecedenti il caricamento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmInsLavorazione_Load(object sender, System.EventArgs e)
        {
           
            
            
            // Only the hand-over to Funzioni is guarded. The lookups below read
            // BeamMainForm1.AG_sLingua, so the caller must set BeamMainForm1 before showing the
            // form.
            if(BeamMainForm1 != null)
            {
				Funzioni.frmMain1 = BeamMainForm1;
            }
            string sTemp = "";
            
			// RisorsaStringa returns each localized text through sTemp, so each value is copied
			// out before the next call overwrites it.
			Funzioni.RisorsaStringa(146, BeamMainForm1.AG_sLingua, out sTemp); 
            string sQuatata = sTemp;
			Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out sTemp);  // Etichettatura
			string sEtichettatura = sTemp;
#region    
			Funzioni.RisorsaStringa(216, BeamMainForm1.AG_sLingua, out sTemp);  // Stampa etichette
			this.Text = sTemp;
            lblQuota.Text = sQuatata;
            // The preset quantity of 1 already passes txtQuota_Validating.
            txtQuota.Text = "1";
            
            gpTagli.Text = sEtichettatura;

#endregion
            

        }

        private void superTabControlPanel1_Click(object sender, System.EventArgs e)
        {

        }

        private void btnFontFamigliaAlt_Click(object sender, System.EventArgs e)
        {

        }


       
        private void lblRipetizioni_Click(object sender, System.EventArgs e)
        {

        }

        private void btnAnnulla_Click(object sender, System.EventArgs e)
        {

        }

        private void txtQuota_TextChanged(object sender, System.EventArgs e)
        {

        }


        private void txtQuota_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
            int iTemp;
            
            // Only whole numbers pass. "3" and "-2" are accepted, while "", "2.5" or "3 pz" cancel
            // and keep the focus in the box.
            if (!int.TryParse(this.txtQuota.Text, out iTemp))
            {
                e.Cancel = true;
                
            }
        }

        private void txtRipetizioni_TextChanged(object sender, System.EventArgs e)
        {
            
        }

        private void txtRipetizioni_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
        }
        
        /// <summary>
        /// Chiusura della form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmInsTagli_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            
            try
            {
                // Only a close started by OK is checked. Closing with Annulla or the window button
                // goes straight through.
                if (AG_bOk == true)
                {
                    string sTemp = "";
					Funzioni.RisorsaStringa(283, BeamMainForm1.AG_sLingua, out sTemp);  // Errore Input
                    // Whitespace-only text counts as empty. The message is string 283 in the
                    // current language, and Cancel keeps the dialog open.
                    if (txtQuota.Text.Trim() == "" )
                    {
                        System.Windows.Forms.MessageBox.Show(sTemp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    // Clearing the flag means a later close without a new OK press is not checked.
                    AG_bOk = false;
                }
            }
            catch (Exception e1)
            {
                // An exception during the check is only displayed. e.Cancel keeps whatever it
                // held, so the close proceeds unless it was already cancelled.
                MessageBox.Show(e1.Message);
            }
                
        }
        #region Codice generato da Windows Form Designer
        private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
        /// <summary>
        /// Public, so code outside the dialog can read the quantity directly as well as through
        /// AG_sMsg.
        /// </summary>
        public DevComponents.DotNetBar.Controls.TextBoxX txtQuota;
        private DevComponents.DotNetBar.LabelX lblQuota;
        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione.
        /// Non modificare il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStampaEtichette));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtQuota = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblQuota = new DevComponents.DotNetBar.LabelX();
            this.gpTagli.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(116, 91);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(208, 91);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAnnulla.TabIndex = 7;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // tabProduzione
            // 
            this.tabProduzione.GlobalItem = false;
            this.tabProduzione.Name = "tabProduzione";
            this.tabProduzione.Text = "Produzione";
            // 
            // gpTagli
            // 
            this.gpTagli.BackColor = System.Drawing.Color.Transparent;
            this.gpTagli.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpTagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpTagli.Controls.Add(this.txtQuota);
            this.gpTagli.Controls.Add(this.lblQuota);
            this.gpTagli.Location = new System.Drawing.Point(12, 12);
            this.gpTagli.Name = "gpTagli";
            this.gpTagli.Size = new System.Drawing.Size(271, 73);
            // 
            // 
            // 
            this.gpTagli.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpTagli.Style.BackColorGradientAngle = 90;
            this.gpTagli.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpTagli.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTagli.Style.BorderBottomWidth = 1;
            this.gpTagli.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpTagli.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTagli.Style.BorderLeftWidth = 1;
            this.gpTagli.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTagli.Style.BorderRightWidth = 1;
            this.gpTagli.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTagli.Style.BorderTopWidth = 1;
            this.gpTagli.Style.Class = "";
            this.gpTagli.Style.CornerDiameter = 4;
            this.gpTagli.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpTagli.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpTagli.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpTagli.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpTagli.StyleMouseDown.Class = "";
            this.gpTagli.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpTagli.StyleMouseOver.Class = "";
            this.gpTagli.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpTagli.TabIndex = 3;
            this.gpTagli.Text = "Impostazioni";
            // 
            // txtQuota
            // 
            // 
            // 
            // 
            this.txtQuota.Border.Class = "TextBoxBorder";
            this.txtQuota.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuota.Location = new System.Drawing.Point(92, 9);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(161, 20);
            this.txtQuota.TabIndex = 1;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            this.txtQuota.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuota_Validating);
            // 
            // lblQuota
            // 
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblQuota.BackgroundStyle.Class = "";
            this.lblQuota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuota.Location = new System.Drawing.Point(3, 9);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(83, 25);
            this.lblQuota.TabIndex = 4;
            this.lblQuota.Text = "Quantita\'";
            // 
            // frmStampaEtichette
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(296, 126);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStampaEtichette";
            this.Text = "Stampa etichette";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInsTagli_FormClosing);
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            this.gpTagli.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
