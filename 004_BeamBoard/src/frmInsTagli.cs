/*
 * Shows a small dialog where the user enters a displacement value and a repetition count for cuts.
 * It checks that both are numbers and that their combined length stays within limits set by the
 * caller before accepting them. The caller fills the public fields (BeamMainForm1, AG_dLimite, the
 * stand-up flag and its minimum) and passes the starting strings to the constructor. Load then
 * translates the captions, writes the maximum into the value label and fills the text boxes. Each
 * text box rejects non-numeric input while it is validated, the OK button sets AG_bOk, and
 * FormClosing uses that flag to run the range checks and, when they pass, copies the entries back
 * to AG_sQuota and AG_sRipetizioni.
 */
namespace BeamBoard
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Inserimento tagli
    /// </summary>
    public class frmInsTagli : Form
    {
        #region Variabili Pubbliche
        /// <summary>
        /// Main form that supplies the language code, the string lookup helper, the logger and the
        /// blade thickness; it must be assigned before the form is shown, since Load and the
        /// handlers dereference it.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        public byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public bool AG_bInterr;
        public double AG_dCorrez;
        public string AG_sQuota;                             // Stringa che inserisce l'utente per la quota spostamento   
        public string AG_sRipetizioni;                       // Stringa per il numero delle ripetizioni del processo di spostamento
        /// <summary>
        /// Upper bound for the total length; Load writes it, rounded to three decimals, into the
        /// value label, and FormClosing reads it back from that text.
        /// </summary>
        public double AG_dLimite;
        /// <summary>
        /// When true, Load disables the repetition field and FormClosing also enforces
        /// AG_dZetaMinStandUp as a lower bound on the total.
        /// </summary>
        public bool AG_bZetaStandUp;
        public double AG_dZetaMinStandUp;
        /// <summary>
        /// Set when the OK button finds a non-numeric entry; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool AG_bErrore;
        #endregion

        #region Variabili Private 
        /// <summary>
        /// Raised by a successful OK click and consumed by FormClosing, which clears it after its
        /// checks, so closing by other routes (cancel button, Esc, window close) skips the range
        /// checks.
        /// </summary>
        private bool AG_bOk;
        #endregion

        //Funzioni globali
        public FunzioniGlobali Funzioni;
        private IContainer components;
        private ButtonX btnOk;
        private ButtonX btnAnnulla;
        private SuperTabItem tabProduzione;
        private FolderBrowserDialog fldDirettori;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private GroupPanel gpTagli;
        private TextBoxX txtRipetizioni;
        private TextBoxX txtQuota;
        private LabelX lblRipetizioni;
        private LabelX lblQuota;

        /// <summary>
        /// Costruttore 1
        /// </summary>
        public frmInsTagli()
        {
            this.InitializeComponent();
            //Funzioni globali
            this.Funzioni = new FunzioniGlobali();
        }

        /// <summary>
        /// Inizializzazione dei campi con la quota e il numero di ripetizioni prese dal BeamBoard
        /// </summary>
        /// <param name="sQuota"></param>
        /// <param name="sRipetizioni"></param>
        public frmInsTagli(string sQuota, string sRipetizioni)
        {
            this.InitializeComponent();
            // Restituisce funzioni contenute in FunzioniGlobali
            this.Funzioni = new FunzioniGlobali();
            // Inizializza la variabile per la quota spostamento e la variabile per il numero delle ripetizioni
            this.AG_sQuota = sQuota;
            this.AG_sRipetizioni = sRipetizioni;
            // Inizializzo le variabili relative ai pezzi a 0
            this.AG_dZetaMinStandUp = 0;
            this.AG_bZetaStandUp = false;
        }

        /// <summary>
        /// Gestione del tasto OK. Controlla se la quota e le ripetizioni introdotte dall'utente sono dei numeri validi
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                double dValore;
                int iValore;

                // Both entries must parse with the current culture; on the first failure a
                // translated message is shown and the method returns with AG_bOk still false.
                if (double.TryParse(this.txtQuota.Text, out dValore))
                {
                    dValore = Convert.ToDouble(this.txtQuota.Text);
                }
                else
                {
                    string txt = "";
                    this.BeamMainForm1.Funzioni.RisorsaStringa(0xf9, this.BeamMainForm1.AG_sLingua, out txt);
                    MessageBox.Show(txt, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    AG_bErrore = true;
                    return;
                }
                if (int.TryParse(this.txtRipetizioni.Text, out iValore))
                {
                    iValore = Convert.ToInt32(this.txtRipetizioni.Text);
                }
                else
                {
                    string textoRipetizioniErrate = "";
                    this.BeamMainForm1.Funzioni.RisorsaStringa(0xfa, this.BeamMainForm1.AG_sLingua, out textoRipetizioniErrate);
                    MessageBox.Show(textoRipetizioniErrate, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    AG_bErrore = true;
                    return;
                }
                // Reached only when both entries parse; btnOk carries DialogResult.OK, so
                // FormClosing follows and runs the length checks that depend on this flag.
                AG_bOk = true;
            }
            catch (System.Exception ex)
            {
                // Errors are only logged here, which leaves AG_bOk unchanged.
                this.BeamMainForm1.Funzioni.ScriveDebug("InsTagli", 1, 0, "btnOk_Click-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Carica il form in base alla lingua impostata dal BeamBoard
        /// </summary>
        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            // Links the helper to the main form before the text lookups below.
            if (this.BeamMainForm1 != null)
                this.Funzioni.frmMain1 = this.BeamMainForm1;
            string txt = "";
            this.Funzioni.RisorsaStringa(0x22, this.BeamMainForm1.AG_sLingua, out txt);
            string textoTitolo = txt;
            this.Funzioni.RisorsaStringa(0x10, this.BeamMainForm1.AG_sLingua, out txt);
            string textoQuota = txt;
            this.Funzioni.RisorsaStringa(0x11, this.BeamMainForm1.AG_sLingua, out txt);
            string textoRipetizioni = txt;
            this.Funzioni.RisorsaStringa(7, this.BeamMainForm1.AG_sLingua, out txt);
            string textoTagli = txt;
            this.Funzioni.RisorsaStringa(240, this.BeamMainForm1.AG_sLingua, out txt);
            this.btnAnnulla.Text = txt;
            this.Text = textoTitolo;
            this.lblQuota.Text = textoQuota;
            // FormClosing parses this " (max: N)" suffix back to get the limit, so its text and
            // format must stay in step with that parser; for example, a limit of 123.45678 is
            // shown as 123.457.
            this.lblQuota.Text += " (max: " + Math.Round(this.AG_dLimite, 3).ToString() + ")";
            this.txtQuota.Text = this.AG_sQuota;
            this.lblRipetizioni.Text = textoRipetizioni;
            this.txtRipetizioni.Text = this.AG_sRipetizioni;
            this.gpTagli.Text = textoTagli;
            // In stand-up mode only the value can be edited, and the repetition count keeps the
            // value the caller passed in.
            if (this.AG_bZetaStandUp)
            {
                this.lblRipetizioni.Enabled = false;
                this.txtRipetizioni.Enabled = false;
            }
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

        /// <summary>
        /// Gestione delle caselle relative alla quota e alle ripetizioni. Verifica che i dati inseriti siano dei VALORI VALIDI
        /// </summary>
        private void txtQuota_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dValore;

                // Setting e.Cancel keeps the focus in the box until it holds a number; an empty
                // box also fails, because TryParse rejects it.
                if (double.TryParse(this.txtQuota.Text, out dValore))
                {
                    dValore = Convert.ToDouble(this.txtQuota.Text);
                }
                else
                {
                    string txt = "";
                    this.BeamMainForm1.Funzioni.RisorsaStringa(0xf9, this.BeamMainForm1.AG_sLingua, out txt);
                    MessageBox.Show(txt, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }
            }
            catch (System.Exception ex)
            {
                this.BeamMainForm1.Funzioni.ScriveDebug("InsTagli", 1, 0, "txtQuota_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
            }
        }

        private void txtRipetizioni_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtRipetizioni_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int iValore;

                // Only whole numbers in the Int32 range pass, so "2.5" or an empty box keeps the
                // focus here.
                if (int.TryParse(this.txtRipetizioni.Text, out iValore))
                {
                    iValore = Convert.ToInt32(this.txtRipetizioni.Text);
                }
                else
                {
                    string textoRipetizioniErrate = "";
                    this.BeamMainForm1.Funzioni.RisorsaStringa(0xfa, this.BeamMainForm1.AG_sLingua, out textoRipetizioniErrate);
                    MessageBox.Show(textoRipetizioniErrate, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }
            }
            catch (System.Exception ex)
            {
                this.BeamMainForm1.Funzioni.ScriveDebug("InsTagli", 1, 0, "txtRipetizioni_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Gestione della chiusura del form
        /// </summary>
        private void frmInsTagli_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Se il form è stato chiuso e l'utente ha confermato, prendo il massimo della quota impostabile e il suo valore minimo
                if (this.AG_bOk)
                {
                    // Prendo la stringa associata alla lingua della quota oltre i limiti. Posso impostare solo una quota di spostamento inferiore a quella massima
                    string textoOltreLimite = "";
                    string textoFuoriMin = "";

                    // The second message is shown with the minimum value appended to it.
                    this.Funzioni.RisorsaStringa(0x41, this.BeamMainForm1.AG_sLingua, out textoOltreLimite);
                    this.Funzioni.RisorsaStringa(0x143, this.BeamMainForm1.AG_sLingua, out textoFuoriMin);

                    // The maximum is recovered from the label text written by Load; index > 0
                    // requires the translated caption to come before the suffix, and if either
                    // marker is missing no check runs and the entries are not copied back.
                    int index = lblQuota.Text.IndexOf("(max: ");
                    if (index > 0)
                    {
                        string massimo = lblQuota.Text.Substring(index + "(max: ".Length);
                        index = massimo.IndexOf(")");
                        if (index > 0)
                        {
                            massimo = massimo.Substring(0, index).Trim();
                            double dMassimo = Convert.ToDouble(massimo);

                            // Blade thickness counts once for each gap between repetitions: value
                            // 10, 3 repetitions and a blade of 4 give 10 × 3 + 2 × 4 = 38, which
                            // must not exceed the maximum; with one repetition the total is just
                            // the value.
                            double spessoreLame = 0;
                            if (Convert.ToInt32(txtRipetizioni.Text) > 1)
                                spessoreLame = (Convert.ToInt32(txtRipetizioni.Text) - 1) * Convert.ToDouble(this.BeamMainForm1.AG_sSpessoreLama);

                            if (Convert.ToDouble(txtQuota.Text) * Convert.ToInt32(txtRipetizioni.Text) + spessoreLame > dMassimo)
                            {
                                MessageBox.Show(textoOltreLimite, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                // Cancelling the close keeps the dialog open so the user can
                                // correct the values.
                                e.Cancel = true;
                            }
                            else
                            {
                                // The minimum applies only in stand-up mode; a total within 0.001
                                // of it counts as equal and passes.
                                if (this.AG_bZetaStandUp &&
                                    Convert.ToDouble(txtQuota.Text) * Convert.ToInt32(txtRipetizioni.Text) + spessoreLame < this.AG_dZetaMinStandUp &&
                                    !Funzioni.Uguale(Convert.ToDouble(txtQuota.Text) * Convert.ToInt32(txtRipetizioni.Text) + spessoreLame, this.AG_dZetaMinStandUp, 0.001))
                                {
                                    MessageBox.Show(textoFuoriMin + AG_dZetaMinStandUp.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    e.Cancel = true;
                                }
                                else
                                {
                                    // Entries are stored back only when every check passes, and
                                    // the caller reads them after the dialog closes.
                                    AG_sQuota = txtQuota.Text;
                                    AG_sRipetizioni = txtRipetizioni.Text;
                                }
                            }
                            
                        }
                    }

                    // Indico che il form è stato chiuso
                    this.AG_bOk = false;
                }
            }
            catch (System.Exception ex)
            {
                // A conversion failure here, for example a non-numeric repetition field, shows the
                // raw exception message and does not cancel the close.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds the layout; btnOk and btnAnnulla carry DialogResult OK and Cancel and are also
        /// the accept and cancel buttons, so Enter and Esc close the dialog through FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamBoard.frmInsTagli));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtRipetizioni = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtQuota = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblRipetizioni = new DevComponents.DotNetBar.LabelX();
            this.lblQuota = new DevComponents.DotNetBar.LabelX();
            this.gpTagli.SuspendLayout();
            this.SuspendLayout();
            // btnOk
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(123, 120);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // btnAnnulla
            this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(215, 120);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAnnulla.TabIndex = 7;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // tabProduzione
            this.tabProduzione.GlobalItem = false;
            this.tabProduzione.Name = "tabProduzione";
            this.tabProduzione.Text = "Produzione";
            // gpTagli
            this.gpTagli.BackColor = System.Drawing.Color.Transparent;
            this.gpTagli.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpTagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpTagli.Controls.Add(this.txtRipetizioni);
            this.gpTagli.Controls.Add(this.txtQuota);
            this.gpTagli.Controls.Add(this.lblRipetizioni);
            this.gpTagli.Controls.Add(this.lblQuota);
            this.gpTagli.Location = new System.Drawing.Point(12, 12);
            this.gpTagli.Name = "gpTagli";
            this.gpTagli.Size = new System.Drawing.Size(278, 91);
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
            this.gpTagli.StyleMouseDown.Class = "";
            this.gpTagli.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpTagli.StyleMouseOver.Class = "";
            this.gpTagli.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpTagli.TabIndex = 3;
            this.gpTagli.Text = "Impostazioni";
            // txtRipetizioni
            this.txtRipetizioni.Border.Class = "TextBoxBorder";
            this.txtRipetizioni.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRipetizioni.Location = new System.Drawing.Point(173, 39);
            this.txtRipetizioni.Name = "txtRipetizioni";
            this.txtRipetizioni.Size = new System.Drawing.Size(75, 20);
            this.txtRipetizioni.TabIndex = 2;
            this.txtRipetizioni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRipetizioni.TextChanged += new System.EventHandler(this.txtRipetizioni_TextChanged);
            this.txtRipetizioni.Validating += new System.ComponentModel.CancelEventHandler(this.txtRipetizioni_Validating);
            // txtQuota
            this.txtQuota.Border.Class = "TextBoxBorder";
            this.txtQuota.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuota.Location = new System.Drawing.Point(173, 13);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(75, 20);
            this.txtQuota.TabIndex = 1;
            this.txtQuota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            this.txtQuota.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuota_Validating);
            // lblRipetizioni
            this.lblRipetizioni.BackColor = System.Drawing.Color.Transparent;
            this.lblRipetizioni.BackgroundStyle.Class = "";
            this.lblRipetizioni.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRipetizioni.Location = new System.Drawing.Point(5, 35);
            this.lblRipetizioni.Name = "lblRipetizioni";
            this.lblRipetizioni.Size = new System.Drawing.Size(162, 25);
            this.lblRipetizioni.TabIndex = 5;
            this.lblRipetizioni.Text = "Ripetizioni";
            this.lblRipetizioni.Click += new System.EventHandler(this.lblRipetizioni_Click);
            // lblQuota
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            this.lblQuota.BackgroundStyle.Class = "";
            this.lblQuota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuota.Location = new System.Drawing.Point(5, 9);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(162, 25);
            this.lblQuota.TabIndex = 4;
            this.lblQuota.Text = "Quota";
            // frmInsTagli
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(308, 156);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsTagli";
            this.Text = "Tagli";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInsTagli_FormClosing);
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            this.gpTagli.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
