namespace BeamBoard
{
    partial class frmInsTagliZetaStandUp
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsTagliZetaStandUp));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtQuotaTrasv = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblQuotaTrasv = new DevComponents.DotNetBar.LabelX();
            this.txtRipTrasv = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtQuota = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblRipTrasv = new DevComponents.DotNetBar.LabelX();
            this.lblQuota = new DevComponents.DotNetBar.LabelX();
            this.gpTagli.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(123, 151);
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
            this.btnAnnulla.Location = new System.Drawing.Point(215, 151);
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
            this.gpTagli.Controls.Add(this.txtQuotaTrasv);
            this.gpTagli.Controls.Add(this.lblQuotaTrasv);
            this.gpTagli.Controls.Add(this.txtRipTrasv);
            this.gpTagli.Controls.Add(this.txtQuota);
            this.gpTagli.Controls.Add(this.lblRipTrasv);
            this.gpTagli.Controls.Add(this.lblQuota);
            this.gpTagli.Location = new System.Drawing.Point(12, 12);
            this.gpTagli.Name = "gpTagli";
            this.gpTagli.Size = new System.Drawing.Size(278, 124);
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
            // txtQuotaTrasv
            // 
            this.txtQuotaTrasv.Border.Class = "TextBoxBorder";
            this.txtQuotaTrasv.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuotaTrasv.Location = new System.Drawing.Point(173, 44);
            this.txtQuotaTrasv.Name = "txtQuotaTrasv";
            this.txtQuotaTrasv.Size = new System.Drawing.Size(75, 20);
            this.txtQuotaTrasv.TabIndex = 3;
            this.txtQuotaTrasv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuotaTrasv.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuotaTrasv_Validating);
            // 
            // lblQuotaTrasv
            // 
            this.lblQuotaTrasv.BackColor = System.Drawing.Color.Transparent;
            this.lblQuotaTrasv.BackgroundStyle.Class = "";
            this.lblQuotaTrasv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuotaTrasv.Location = new System.Drawing.Point(5, 40);
            this.lblQuotaTrasv.Name = "lblQuotaTrasv";
            this.lblQuotaTrasv.Size = new System.Drawing.Size(162, 25);
            this.lblQuotaTrasv.TabIndex = 2;
            this.lblQuotaTrasv.Text = "Quota trasversale";
            // 
            // txtRipTrasv
            // 
            this.txtRipTrasv.Border.Class = "TextBoxBorder";
            this.txtRipTrasv.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRipTrasv.Location = new System.Drawing.Point(173, 75);
            this.txtRipTrasv.Name = "txtRipTrasv";
            this.txtRipTrasv.Size = new System.Drawing.Size(75, 20);
            this.txtRipTrasv.TabIndex = 5;
            this.txtRipTrasv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRipTrasv.TextChanged += new System.EventHandler(this.txtRipetizioni_TextChanged);
            this.txtRipTrasv.Validating += new System.ComponentModel.CancelEventHandler(this.txtRipetizioni_Validating);
            // 
            // txtQuota
            // 
            this.txtQuota.Border.Class = "TextBoxBorder";
            this.txtQuota.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuota.Location = new System.Drawing.Point(173, 13);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(75, 20);
            this.txtQuota.TabIndex = 1;
            this.txtQuota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            this.txtQuota.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuota_Validating);
            // 
            // lblRipTrasv
            // 
            this.lblRipTrasv.BackColor = System.Drawing.Color.Transparent;
            this.lblRipTrasv.BackgroundStyle.Class = "";
            this.lblRipTrasv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRipTrasv.Location = new System.Drawing.Point(5, 71);
            this.lblRipTrasv.Name = "lblRipTrasv";
            this.lblRipTrasv.Size = new System.Drawing.Size(162, 25);
            this.lblRipTrasv.TabIndex = 4;
            this.lblRipTrasv.Text = "Ripetizioni trasversali";
            this.lblRipTrasv.Click += new System.EventHandler(this.lblRipetizioni_Click);
            // 
            // lblQuota
            // 
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            this.lblQuota.BackgroundStyle.Class = "";
            this.lblQuota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuota.Location = new System.Drawing.Point(5, 9);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(162, 25);
            this.lblQuota.TabIndex = 0;
            this.lblQuota.Text = "Quota";
            // 
            // frmInsTagliZetaStandUp
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(308, 186);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsTagliZetaStandUp";
            this.Text = "Tagli";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInsTagliZetaStandUp_FormClosing);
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
        private DevComponents.DotNetBar.Controls.TextBoxX txtRipTrasv;
        private DevComponents.DotNetBar.Controls.TextBoxX txtQuota;
        private DevComponents.DotNetBar.LabelX lblRipTrasv;
        private DevComponents.DotNetBar.LabelX lblQuota;
        private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaTrasv;
        private DevComponents.DotNetBar.LabelX lblQuotaTrasv;
    }
}
