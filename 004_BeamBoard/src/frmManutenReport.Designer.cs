namespace BeamBoard
{
    partial class frmManutenReport
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManutenReport));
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
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(282, 91);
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
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(374, 91);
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
            this.gpTagli.Size = new System.Drawing.Size(437, 73);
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
            // 
            // txtQuota
            // 
            this.txtQuota.Border.Class = "TextBoxBorder";
            this.txtQuota.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuota.Location = new System.Drawing.Point(128, 13);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(300, 20);
            this.txtQuota.TabIndex = 1;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            this.txtQuota.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuota_Validating);
            // 
            // lblQuota
            // 
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            this.lblQuota.BackgroundStyle.Class = "";
            this.lblQuota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuota.Location = new System.Drawing.Point(5, 9);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(117, 25);
            this.lblQuota.TabIndex = 4;
            this.lblQuota.Text = "Messaggio";
            // 
            // frmManutenReport
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(461, 126);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManutenReport";
            this.Text = "Manutenzione";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInsTagli_FormClosing);
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            this.gpTagli.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
        private DevComponents.DotNetBar.Controls.TextBoxX txtQuota;
        private DevComponents.DotNetBar.LabelX lblQuota;
    }
}
