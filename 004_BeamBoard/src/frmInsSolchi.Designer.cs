namespace BeamBoard
{
    partial class frmInsSolchi
    {
        private System.ComponentModel.IContainer components = null;

        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsSolchi));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabConfigurazione = new DevComponents.DotNetBar.SuperTabControl();
            this.tabPanelGlobali = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.chkCorrezAutom = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.gpInterruzione = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblOffsetDx = new DevComponents.DotNetBar.LabelX();
            this.txtOffsetDx = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblOffsetSx = new DevComponents.DotNetBar.LabelX();
            this.txtOffsetSx = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chkInterr = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblCorr = new DevComponents.DotNetBar.LabelX();
            this.txtCorr = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.ctrOGLSolchi = new Tao.Platform.Windows.SimpleOpenGlControl();
            this.gpOffset = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblQuota = new DevComponents.DotNetBar.LabelX();
            this.txtQuota = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gpDirezione = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.rbVerticale = new System.Windows.Forms.RadioButton();
            this.rbOrizz = new System.Windows.Forms.RadioButton();
            this.gpParam = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.btnSucc = new DevComponents.DotNetBar.ButtonX();
            this.btnPrec = new DevComponents.DotNetBar.ButtonX();
            this.lblRec = new DevComponents.DotNetBar.LabelX();
            this.btnInserRec = new DevComponents.DotNetBar.ButtonX();
            this.btnEliminaRec = new DevComponents.DotNetBar.ButtonX();
            this.lblRipetizioni = new DevComponents.DotNetBar.LabelX();
            this.txtRipetizioni = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblDistanza = new DevComponents.DotNetBar.LabelX();
            this.txtDistanza = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblProf = new DevComponents.DotNetBar.LabelX();
            this.txtProf = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblLarghezza = new DevComponents.DotNetBar.LabelX();
            this.txtLarghezza = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tabGlobali = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.gpFont = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtAltezzaRibbon = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtAltezzaBarraMessaggi = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblAltezzaRibbon = new DevComponents.DotNetBar.LabelX();
            this.lblAltezzaBarraMessaggi = new DevComponents.DotNetBar.LabelX();
            this.btnFontFamigliaAlt = new DevComponents.DotNetBar.ButtonX();
            this.lblFontFamigliaAlt = new DevComponents.DotNetBar.LabelX();
            this.txtFontFamigliaAlt = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.superTabControlPanel8 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.btnElimina = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.tabConfigurazione)).BeginInit();
            this.tabConfigurazione.SuspendLayout();
            this.tabPanelGlobali.SuspendLayout();
            this.gpInterruzione.SuspendLayout();
            this.gpOffset.SuspendLayout();
            this.gpDirezione.SuspendLayout();
            this.gpParam.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            this.gpFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(320, 491);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(412, 491);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAnnulla.TabIndex = 3;
            this.btnAnnulla.Text = "Annulla";
            // 
            // tabConfigurazione
            // 
            // 
            // 
            // 
            // 
            // 
            // 
            this.tabConfigurazione.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.tabConfigurazione.ControlBox.MenuBox.Name = "";
            this.tabConfigurazione.ControlBox.Name = "";
            this.tabConfigurazione.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabConfigurazione.ControlBox.MenuBox,
            this.tabConfigurazione.ControlBox.CloseBox});
            this.tabConfigurazione.Controls.Add(this.tabPanelGlobali);
            this.tabConfigurazione.Controls.Add(this.superTabControlPanel1);
            this.tabConfigurazione.Controls.Add(this.superTabControlPanel8);
            this.tabConfigurazione.Location = new System.Drawing.Point(12, 12);
            this.tabConfigurazione.Name = "tabConfigurazione";
            this.tabConfigurazione.ReorderTabsEnabled = true;
            this.tabConfigurazione.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabConfigurazione.SelectedTabIndex = 0;
            this.tabConfigurazione.Size = new System.Drawing.Size(566, 465);
            this.tabConfigurazione.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabConfigurazione.TabIndex = 0;
            this.tabConfigurazione.TabLayoutType = DevComponents.DotNetBar.eSuperTabLayoutType.MultiLine;
            this.tabConfigurazione.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabGlobali});
            this.tabConfigurazione.Text = "superTabControl1";
            // 
            // tabPanelGlobali
            // 
            this.tabPanelGlobali.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.tabPanelGlobali.Controls.Add(this.chkCorrezAutom);
            this.tabPanelGlobali.Controls.Add(this.gpInterruzione);
            this.tabPanelGlobali.Controls.Add(this.ctrOGLSolchi);
            this.tabPanelGlobali.Controls.Add(this.gpOffset);
            this.tabPanelGlobali.Controls.Add(this.gpDirezione);
            this.tabPanelGlobali.Controls.Add(this.gpParam);
            this.tabPanelGlobali.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanelGlobali.Location = new System.Drawing.Point(0, 25);
            this.tabPanelGlobali.Name = "tabPanelGlobali";
            this.tabPanelGlobali.Size = new System.Drawing.Size(566, 440);
            this.tabPanelGlobali.TabIndex = 1;
            this.tabPanelGlobali.TabItem = this.tabGlobali;
            // 
            // chkCorrezAutom
            // 
            this.chkCorrezAutom.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkCorrezAutom.BackgroundStyle.Class = "";
            this.chkCorrezAutom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkCorrezAutom.Enabled = false;
            this.chkCorrezAutom.Location = new System.Drawing.Point(17, 403);
            this.chkCorrezAutom.Name = "chkCorrezAutom";
            this.chkCorrezAutom.Size = new System.Drawing.Size(257, 23);
            this.chkCorrezAutom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkCorrezAutom.TabIndex = 108;
            this.chkCorrezAutom.Text = "Calcolo automatico correzione";
            this.chkCorrezAutom.CheckedChanged += new System.EventHandler(this.chkCorrezAutom_CheckedChanged);
            // 
            // gpInterruzione
            // 
            this.gpInterruzione.BackColor = System.Drawing.Color.Transparent;
            this.gpInterruzione.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpInterruzione.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpInterruzione.Controls.Add(this.lblOffsetDx);
            this.gpInterruzione.Controls.Add(this.txtOffsetDx);
            this.gpInterruzione.Controls.Add(this.lblOffsetSx);
            this.gpInterruzione.Controls.Add(this.txtOffsetSx);
            this.gpInterruzione.Controls.Add(this.chkInterr);
            this.gpInterruzione.Controls.Add(this.lblCorr);
            this.gpInterruzione.Controls.Add(this.txtCorr);
            this.gpInterruzione.Location = new System.Drawing.Point(17, 293);
            this.gpInterruzione.Name = "gpInterruzione";
            this.gpInterruzione.Size = new System.Drawing.Size(535, 104);
            // 
            // 
            // 
            this.gpInterruzione.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpInterruzione.Style.BackColorGradientAngle = 90;
            this.gpInterruzione.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpInterruzione.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpInterruzione.Style.BorderBottomWidth = 1;
            this.gpInterruzione.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpInterruzione.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpInterruzione.Style.BorderLeftWidth = 1;
            this.gpInterruzione.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpInterruzione.Style.BorderRightWidth = 1;
            this.gpInterruzione.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpInterruzione.Style.BorderTopWidth = 1;
            this.gpInterruzione.Style.Class = "";
            this.gpInterruzione.Style.CornerDiameter = 4;
            this.gpInterruzione.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpInterruzione.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpInterruzione.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpInterruzione.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpInterruzione.StyleMouseDown.Class = "";
            this.gpInterruzione.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpInterruzione.StyleMouseOver.Class = "";
            this.gpInterruzione.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpInterruzione.TabIndex = 106;
            this.gpInterruzione.Text = "Interruzione";
            // 
            // lblOffsetDx
            // 
            this.lblOffsetDx.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblOffsetDx.BackgroundStyle.Class = "";
            this.lblOffsetDx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOffsetDx.Location = new System.Drawing.Point(275, 42);
            this.lblOffsetDx.Name = "lblOffsetDx";
            this.lblOffsetDx.Size = new System.Drawing.Size(162, 25);
            this.lblOffsetDx.TabIndex = 111;
            this.lblOffsetDx.Text = "Offset destro / superiore";
            // 
            // txtOffsetDx
            // 
            // 
            // 
            // 
            this.txtOffsetDx.Border.Class = "TextBoxBorder";
            this.txtOffsetDx.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtOffsetDx.Location = new System.Drawing.Point(443, 42);
            this.txtOffsetDx.Name = "txtOffsetDx";
            this.txtOffsetDx.Size = new System.Drawing.Size(75, 20);
            this.txtOffsetDx.TabIndex = 110;
            this.txtOffsetDx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtOffsetDx.TextChanged += new System.EventHandler(this.txtOffsetDx_TextChanged);
            this.txtOffsetDx.Validating += new System.ComponentModel.CancelEventHandler(this.txtOffsetDx_Validating);
            // 
            // lblOffsetSx
            // 
            this.lblOffsetSx.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblOffsetSx.BackgroundStyle.Class = "";
            this.lblOffsetSx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOffsetSx.Location = new System.Drawing.Point(4, 42);
            this.lblOffsetSx.Name = "lblOffsetSx";
            this.lblOffsetSx.Size = new System.Drawing.Size(162, 25);
            this.lblOffsetSx.TabIndex = 109;
            this.lblOffsetSx.Text = "Offset sinistro / inferiore";
            // 
            // txtOffsetSx
            // 
            // 
            // 
            // 
            this.txtOffsetSx.Border.Class = "TextBoxBorder";
            this.txtOffsetSx.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtOffsetSx.Location = new System.Drawing.Point(172, 42);
            this.txtOffsetSx.Name = "txtOffsetSx";
            this.txtOffsetSx.Size = new System.Drawing.Size(75, 20);
            this.txtOffsetSx.TabIndex = 108;
            this.txtOffsetSx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtOffsetSx.TextChanged += new System.EventHandler(this.txtOffsetSx_TextChanged);
            this.txtOffsetSx.Validating += new System.ComponentModel.CancelEventHandler(this.txtOffsetSx_Validating);
            // 
            // chkInterr
            // 
            this.chkInterr.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkInterr.BackgroundStyle.Class = "";
            this.chkInterr.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkInterr.Location = new System.Drawing.Point(3, 13);
            this.chkInterr.Name = "chkInterr";
            this.chkInterr.Size = new System.Drawing.Size(257, 23);
            this.chkInterr.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkInterr.TabIndex = 107;
            this.chkInterr.Text = "Interrotto";
            this.chkInterr.CheckedChanged += new System.EventHandler(this.chkInterr_CheckedChanged);
            // 
            // lblCorr
            // 
            this.lblCorr.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblCorr.BackgroundStyle.Class = "";
            this.lblCorr.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCorr.Location = new System.Drawing.Point(275, 13);
            this.lblCorr.Name = "lblCorr";
            this.lblCorr.Size = new System.Drawing.Size(162, 25);
            this.lblCorr.TabIndex = 106;
            this.lblCorr.Text = "Correzione";
            // 
            // txtCorr
            // 
            // 
            // 
            // 
            this.txtCorr.Border.Class = "TextBoxBorder";
            this.txtCorr.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCorr.Location = new System.Drawing.Point(443, 13);
            this.txtCorr.Name = "txtCorr";
            this.txtCorr.Size = new System.Drawing.Size(75, 20);
            this.txtCorr.TabIndex = 105;
            this.txtCorr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCorr.Validating += new System.ComponentModel.CancelEventHandler(this.txtCorr_Validating);
            // 
            // ctrOGLSolchi
            // 
            this.ctrOGLSolchi.AccumBits = ((byte)(0));
            this.ctrOGLSolchi.AutoCheckErrors = false;
            this.ctrOGLSolchi.AutoFinish = false;
            this.ctrOGLSolchi.AutoMakeCurrent = false;
            this.ctrOGLSolchi.AutoSwapBuffers = false;
            this.ctrOGLSolchi.BackColor = System.Drawing.Color.Crimson;
            this.ctrOGLSolchi.ColorBits = ((byte)(32));
            this.ctrOGLSolchi.DepthBits = ((byte)(16));
            this.ctrOGLSolchi.Location = new System.Drawing.Point(292, 91);
            this.ctrOGLSolchi.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctrOGLSolchi.Name = "ctrOGLSolchi";
            this.ctrOGLSolchi.Size = new System.Drawing.Size(260, 192);
            this.ctrOGLSolchi.StencilBits = ((byte)(0));
            this.ctrOGLSolchi.TabIndex = 100;
            this.ctrOGLSolchi.Load += new System.EventHandler(this.ctrOGLSolchi_Load);
            this.ctrOGLSolchi.Paint += new System.Windows.Forms.PaintEventHandler(this.ctrOGLSolchi_Paint);
            // 
            // gpOffset
            // 
            this.gpOffset.BackColor = System.Drawing.Color.Transparent;
            this.gpOffset.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpOffset.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpOffset.Controls.Add(this.lblQuota);
            this.gpOffset.Controls.Add(this.txtQuota);
            this.gpOffset.Location = new System.Drawing.Point(292, 14);
            this.gpOffset.Name = "gpOffset";
            this.gpOffset.Size = new System.Drawing.Size(260, 60);
            // 
            // 
            // 
            this.gpOffset.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpOffset.Style.BackColorGradientAngle = 90;
            this.gpOffset.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpOffset.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpOffset.Style.BorderBottomWidth = 1;
            this.gpOffset.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpOffset.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpOffset.Style.BorderLeftWidth = 1;
            this.gpOffset.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpOffset.Style.BorderRightWidth = 1;
            this.gpOffset.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpOffset.Style.BorderTopWidth = 1;
            this.gpOffset.Style.Class = "";
            this.gpOffset.Style.CornerDiameter = 4;
            this.gpOffset.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpOffset.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpOffset.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpOffset.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpOffset.StyleMouseDown.Class = "";
            this.gpOffset.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpOffset.StyleMouseOver.Class = "";
            this.gpOffset.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpOffset.TabIndex = 10;
            this.gpOffset.Text = "Offset primo solco";
            // 
            // lblQuota
            // 
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblQuota.BackgroundStyle.Class = "";
            this.lblQuota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuota.Location = new System.Drawing.Point(6, 7);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(74, 25);
            this.lblQuota.TabIndex = 75;
            this.lblQuota.Text = "Quota";
            // 
            // txtQuota
            // 
            // 
            // 
            // 
            this.txtQuota.Border.Class = "TextBoxBorder";
            this.txtQuota.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuota.Location = new System.Drawing.Point(87, 7);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(75, 20);
            this.txtQuota.TabIndex = 74;
            this.txtQuota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            this.txtQuota.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuota_Validating);
            // 
            // gpDirezione
            // 
            this.gpDirezione.BackColor = System.Drawing.Color.Transparent;
            this.gpDirezione.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpDirezione.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpDirezione.Controls.Add(this.rbVerticale);
            this.gpDirezione.Controls.Add(this.rbOrizz);
            this.gpDirezione.Location = new System.Drawing.Point(17, 14);
            this.gpDirezione.Name = "gpDirezione";
            this.gpDirezione.Size = new System.Drawing.Size(260, 60);
            // 
            // 
            // 
            this.gpDirezione.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpDirezione.Style.BackColorGradientAngle = 90;
            this.gpDirezione.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpDirezione.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDirezione.Style.BorderBottomWidth = 1;
            this.gpDirezione.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpDirezione.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDirezione.Style.BorderLeftWidth = 1;
            this.gpDirezione.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDirezione.Style.BorderRightWidth = 1;
            this.gpDirezione.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDirezione.Style.BorderTopWidth = 1;
            this.gpDirezione.Style.Class = "";
            this.gpDirezione.Style.CornerDiameter = 4;
            this.gpDirezione.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpDirezione.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpDirezione.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpDirezione.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpDirezione.StyleMouseDown.Class = "";
            this.gpDirezione.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpDirezione.StyleMouseOver.Class = "";
            this.gpDirezione.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpDirezione.TabIndex = 9;
            this.gpDirezione.Text = "Direzione";
            // 
            // rbVerticale
            // 
            this.rbVerticale.AutoSize = true;
            this.rbVerticale.Location = new System.Drawing.Point(138, 3);
            this.rbVerticale.Name = "rbVerticale";
            this.rbVerticale.Size = new System.Drawing.Size(66, 17);
            this.rbVerticale.TabIndex = 1;
            this.rbVerticale.TabStop = true;
            this.rbVerticale.Text = "Verticale";
            this.rbVerticale.UseVisualStyleBackColor = true;
            this.rbVerticale.CheckedChanged += new System.EventHandler(this.rbVerticale_CheckedChanged);
            // 
            // rbOrizz
            // 
            this.rbOrizz.AutoSize = true;
            this.rbOrizz.Location = new System.Drawing.Point(3, 3);
            this.rbOrizz.Name = "rbOrizz";
            this.rbOrizz.Size = new System.Drawing.Size(77, 17);
            this.rbOrizz.TabIndex = 0;
            this.rbOrizz.TabStop = true;
            this.rbOrizz.Text = "Orizzontale";
            this.rbOrizz.UseVisualStyleBackColor = true;
            this.rbOrizz.CheckedChanged += new System.EventHandler(this.rbOrizz_CheckedChanged);
            // 
            // gpParam
            // 
            this.gpParam.BackColor = System.Drawing.Color.Transparent;
            this.gpParam.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpParam.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpParam.Controls.Add(this.btnSucc);
            this.gpParam.Controls.Add(this.btnPrec);
            this.gpParam.Controls.Add(this.lblRec);
            this.gpParam.Controls.Add(this.btnInserRec);
            this.gpParam.Controls.Add(this.btnEliminaRec);
            this.gpParam.Controls.Add(this.lblRipetizioni);
            this.gpParam.Controls.Add(this.txtRipetizioni);
            this.gpParam.Controls.Add(this.lblDistanza);
            this.gpParam.Controls.Add(this.txtDistanza);
            this.gpParam.Controls.Add(this.lblProf);
            this.gpParam.Controls.Add(this.txtProf);
            this.gpParam.Controls.Add(this.lblLarghezza);
            this.gpParam.Controls.Add(this.txtLarghezza);
            this.gpParam.Location = new System.Drawing.Point(17, 91);
            this.gpParam.Name = "gpParam";
            this.gpParam.Size = new System.Drawing.Size(261, 192);
            // 
            // 
            // 
            this.gpParam.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpParam.Style.BackColorGradientAngle = 90;
            this.gpParam.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpParam.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpParam.Style.BorderBottomWidth = 1;
            this.gpParam.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpParam.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpParam.Style.BorderLeftWidth = 1;
            this.gpParam.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpParam.Style.BorderRightWidth = 1;
            this.gpParam.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpParam.Style.BorderTopWidth = 1;
            this.gpParam.Style.Class = "";
            this.gpParam.Style.CornerDiameter = 4;
            this.gpParam.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpParam.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpParam.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpParam.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpParam.StyleMouseDown.Class = "";
            this.gpParam.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpParam.StyleMouseOver.Class = "";
            this.gpParam.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpParam.TabIndex = 8;
            this.gpParam.Text = "Parametri incisione";
            // 
            // btnSucc
            // 
            this.btnSucc.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSucc.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSucc.Image = global::BeamBoard.Properties.Resources._1453478836_Go_forward;
            this.btnSucc.Location = new System.Drawing.Point(45, 134);
            this.btnSucc.Name = "btnSucc";
            this.btnSucc.Size = new System.Drawing.Size(36, 34);
            this.btnSucc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSucc.TabIndex = 105;
            this.btnSucc.Click += new System.EventHandler(this.btnSucc_Click);
            // 
            // btnPrec
            // 
            this.btnPrec.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPrec.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPrec.Image = global::BeamBoard.Properties.Resources._1453478811_Go_back;
            this.btnPrec.Location = new System.Drawing.Point(3, 134);
            this.btnPrec.Name = "btnPrec";
            this.btnPrec.Size = new System.Drawing.Size(36, 34);
            this.btnPrec.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnPrec.TabIndex = 104;
            this.btnPrec.Click += new System.EventHandler(this.btnPrec_Click);
            // 
            // lblRec
            // 
            this.lblRec.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRec.BackgroundStyle.Class = "";
            this.lblRec.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRec.Location = new System.Drawing.Point(87, 134);
            this.lblRec.Name = "lblRec";
            this.lblRec.Size = new System.Drawing.Size(78, 25);
            this.lblRec.TabIndex = 103;
            this.lblRec.Text = "Record";
            // 
            // btnInserRec
            // 
            this.btnInserRec.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnInserRec.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnInserRec.Location = new System.Drawing.Point(171, 116);
            this.btnInserRec.Name = "btnInserRec";
            this.btnInserRec.Size = new System.Drawing.Size(75, 23);
            this.btnInserRec.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnInserRec.TabIndex = 102;
            this.btnInserRec.Text = "Inserisce";
            this.btnInserRec.Click += new System.EventHandler(this.btnInserRec_Click);
            // 
            // btnEliminaRec
            // 
            this.btnEliminaRec.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEliminaRec.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEliminaRec.Location = new System.Drawing.Point(171, 145);
            this.btnEliminaRec.Name = "btnEliminaRec";
            this.btnEliminaRec.Size = new System.Drawing.Size(75, 23);
            this.btnEliminaRec.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEliminaRec.TabIndex = 101;
            this.btnEliminaRec.Text = "Elimina";
            this.btnEliminaRec.Click += new System.EventHandler(this.btnEliminaRec_Click);
            // 
            // lblRipetizioni
            // 
            this.lblRipetizioni.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRipetizioni.BackgroundStyle.Class = "";
            this.lblRipetizioni.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRipetizioni.Location = new System.Drawing.Point(3, 90);
            this.lblRipetizioni.Name = "lblRipetizioni";
            this.lblRipetizioni.Size = new System.Drawing.Size(162, 25);
            this.lblRipetizioni.TabIndex = 100;
            this.lblRipetizioni.Text = "Ripetizioni";
            // 
            // txtRipetizioni
            // 
            // 
            // 
            // 
            this.txtRipetizioni.Border.Class = "TextBoxBorder";
            this.txtRipetizioni.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRipetizioni.Location = new System.Drawing.Point(171, 90);
            this.txtRipetizioni.Name = "txtRipetizioni";
            this.txtRipetizioni.Size = new System.Drawing.Size(75, 20);
            this.txtRipetizioni.TabIndex = 99;
            this.txtRipetizioni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRipetizioni.TextChanged += new System.EventHandler(this.txtRipetizioni_TextChanged);
            this.txtRipetizioni.Validating += new System.ComponentModel.CancelEventHandler(this.txtRipetizioni_Validating);
            // 
            // lblDistanza
            // 
            this.lblDistanza.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblDistanza.BackgroundStyle.Class = "";
            this.lblDistanza.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDistanza.Location = new System.Drawing.Point(3, 38);
            this.lblDistanza.Name = "lblDistanza";
            this.lblDistanza.Size = new System.Drawing.Size(162, 25);
            this.lblDistanza.TabIndex = 98;
            this.lblDistanza.Text = "Distanza";
            // 
            // txtDistanza
            // 
            // 
            // 
            // 
            this.txtDistanza.Border.Class = "TextBoxBorder";
            this.txtDistanza.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtDistanza.Location = new System.Drawing.Point(171, 38);
            this.txtDistanza.Name = "txtDistanza";
            this.txtDistanza.Size = new System.Drawing.Size(75, 20);
            this.txtDistanza.TabIndex = 97;
            this.txtDistanza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDistanza.TextChanged += new System.EventHandler(this.txtDistanza_TextChanged);
            this.txtDistanza.Validating += new System.ComponentModel.CancelEventHandler(this.txtDistanza_Validating);
            // 
            // lblProf
            // 
            this.lblProf.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblProf.BackgroundStyle.Class = "";
            this.lblProf.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblProf.Location = new System.Drawing.Point(3, 64);
            this.lblProf.Name = "lblProf";
            this.lblProf.Size = new System.Drawing.Size(162, 25);
            this.lblProf.TabIndex = 95;
            this.lblProf.Text = "Profondità";
            // 
            // txtProf
            // 
            // 
            // 
            // 
            this.txtProf.Border.Class = "TextBoxBorder";
            this.txtProf.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtProf.Location = new System.Drawing.Point(171, 64);
            this.txtProf.Name = "txtProf";
            this.txtProf.Size = new System.Drawing.Size(75, 20);
            this.txtProf.TabIndex = 94;
            this.txtProf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtProf.TextChanged += new System.EventHandler(this.txtProf_TextChanged);
            this.txtProf.Validating += new System.ComponentModel.CancelEventHandler(this.txtProf_Validating);
            // 
            // lblLarghezza
            // 
            this.lblLarghezza.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblLarghezza.BackgroundStyle.Class = "";
            this.lblLarghezza.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblLarghezza.Location = new System.Drawing.Point(3, 12);
            this.lblLarghezza.Name = "lblLarghezza";
            this.lblLarghezza.Size = new System.Drawing.Size(162, 25);
            this.lblLarghezza.TabIndex = 73;
            this.lblLarghezza.Text = "Larghezza";
            // 
            // txtLarghezza
            // 
            // 
            // 
            // 
            this.txtLarghezza.Border.Class = "TextBoxBorder";
            this.txtLarghezza.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtLarghezza.Location = new System.Drawing.Point(171, 12);
            this.txtLarghezza.Name = "txtLarghezza";
            this.txtLarghezza.Size = new System.Drawing.Size(75, 20);
            this.txtLarghezza.TabIndex = 72;
            this.txtLarghezza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLarghezza.TextChanged += new System.EventHandler(this.txtLarghezza_TextChanged);
            this.txtLarghezza.Validating += new System.ComponentModel.CancelEventHandler(this.txtLarghezza_Validating);
            // 
            // tabGlobali
            // 
            this.tabGlobali.AttachedControl = this.tabPanelGlobali;
            this.tabGlobali.GlobalItem = false;
            this.tabGlobali.Name = "tabGlobali";
            this.tabGlobali.Text = "Impostazioni";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.gpFont);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(566, 465);
            this.superTabControlPanel1.TabIndex = 0;
            this.superTabControlPanel1.Click += new System.EventHandler(this.superTabControlPanel1_Click);
            // 
            // gpFont
            // 
            this.gpFont.BackColor = System.Drawing.Color.Transparent;
            this.gpFont.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpFont.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpFont.Controls.Add(this.txtAltezzaRibbon);
            this.gpFont.Controls.Add(this.txtAltezzaBarraMessaggi);
            this.gpFont.Controls.Add(this.lblAltezzaRibbon);
            this.gpFont.Controls.Add(this.lblAltezzaBarraMessaggi);
            this.gpFont.Controls.Add(this.btnFontFamigliaAlt);
            this.gpFont.Controls.Add(this.lblFontFamigliaAlt);
            this.gpFont.Controls.Add(this.txtFontFamigliaAlt);
            this.gpFont.Location = new System.Drawing.Point(17, 19);
            this.gpFont.Name = "gpFont";
            this.gpFont.Size = new System.Drawing.Size(535, 190);
            // 
            // 
            // 
            this.gpFont.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpFont.Style.BackColorGradientAngle = 90;
            this.gpFont.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpFont.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderBottomWidth = 1;
            this.gpFont.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFont.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderLeftWidth = 1;
            this.gpFont.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderRightWidth = 1;
            this.gpFont.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderTopWidth = 1;
            this.gpFont.Style.Class = "";
            this.gpFont.Style.CornerDiameter = 4;
            this.gpFont.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFont.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFont.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpFont.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpFont.StyleMouseDown.Class = "";
            this.gpFont.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpFont.StyleMouseOver.Class = "";
            this.gpFont.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFont.TabIndex = 8;
            this.gpFont.Text = "Font";
            // 
            // txtAltezzaRibbon
            // 
            // 
            // 
            // 
            this.txtAltezzaRibbon.Border.Class = "TextBoxBorder";
            this.txtAltezzaRibbon.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtAltezzaRibbon.Location = new System.Drawing.Point(451, 43);
            this.txtAltezzaRibbon.Name = "txtAltezzaRibbon";
            this.txtAltezzaRibbon.Size = new System.Drawing.Size(75, 20);
            this.txtAltezzaRibbon.TabIndex = 24;
            this.txtAltezzaRibbon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtAltezzaBarraMessaggi
            // 
            // 
            // 
            // 
            this.txtAltezzaBarraMessaggi.Border.Class = "TextBoxBorder";
            this.txtAltezzaBarraMessaggi.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtAltezzaBarraMessaggi.Location = new System.Drawing.Point(171, 43);
            this.txtAltezzaBarraMessaggi.Name = "txtAltezzaBarraMessaggi";
            this.txtAltezzaBarraMessaggi.Size = new System.Drawing.Size(75, 20);
            this.txtAltezzaBarraMessaggi.TabIndex = 23;
            this.txtAltezzaBarraMessaggi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAltezzaRibbon
            // 
            this.lblAltezzaRibbon.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAltezzaRibbon.BackgroundStyle.Class = "";
            this.lblAltezzaRibbon.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAltezzaRibbon.Location = new System.Drawing.Point(276, 43);
            this.lblAltezzaRibbon.Name = "lblAltezzaRibbon";
            this.lblAltezzaRibbon.Size = new System.Drawing.Size(162, 25);
            this.lblAltezzaRibbon.TabIndex = 22;
            this.lblAltezzaRibbon.Text = "Altezza ribbon";
            // 
            // lblAltezzaBarraMessaggi
            // 
            this.lblAltezzaBarraMessaggi.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAltezzaBarraMessaggi.BackgroundStyle.Class = "";
            this.lblAltezzaBarraMessaggi.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAltezzaBarraMessaggi.Location = new System.Drawing.Point(3, 43);
            this.lblAltezzaBarraMessaggi.Name = "lblAltezzaBarraMessaggi";
            this.lblAltezzaBarraMessaggi.Size = new System.Drawing.Size(162, 25);
            this.lblAltezzaBarraMessaggi.TabIndex = 19;
            this.lblAltezzaBarraMessaggi.Text = "Altezza riga griglia";
            // 
            // btnFontFamigliaAlt
            // 
            this.btnFontFamigliaAlt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFontFamigliaAlt.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnFontFamigliaAlt.Location = new System.Drawing.Point(451, 12);
            this.btnFontFamigliaAlt.Name = "btnFontFamigliaAlt";
            this.btnFontFamigliaAlt.Size = new System.Drawing.Size(75, 23);
            this.btnFontFamigliaAlt.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnFontFamigliaAlt.TabIndex = 13;
            this.btnFontFamigliaAlt.Text = "Sfoglia ....";
            this.btnFontFamigliaAlt.Click += new System.EventHandler(this.btnFontFamigliaAlt_Click);
            // 
            // lblFontFamigliaAlt
            // 
            this.lblFontFamigliaAlt.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblFontFamigliaAlt.BackgroundStyle.Class = "";
            this.lblFontFamigliaAlt.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFontFamigliaAlt.Location = new System.Drawing.Point(3, 12);
            this.lblFontFamigliaAlt.Name = "lblFontFamigliaAlt";
            this.lblFontFamigliaAlt.Size = new System.Drawing.Size(162, 25);
            this.lblFontFamigliaAlt.TabIndex = 6;
            this.lblFontFamigliaAlt.Text = "Font messaggi";
            // 
            // txtFontFamigliaAlt
            // 
            // 
            // 
            // 
            this.txtFontFamigliaAlt.Border.Class = "TextBoxBorder";
            this.txtFontFamigliaAlt.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFontFamigliaAlt.Location = new System.Drawing.Point(171, 12);
            this.txtFontFamigliaAlt.Name = "txtFontFamigliaAlt";
            this.txtFontFamigliaAlt.Size = new System.Drawing.Size(274, 20);
            this.txtFontFamigliaAlt.TabIndex = 5;
            // 
            // superTabControlPanel8
            // 
            this.superTabControlPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel8.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel8.Name = "superTabControlPanel8";
            this.superTabControlPanel8.Size = new System.Drawing.Size(566, 465);
            this.superTabControlPanel8.TabIndex = 0;
            // 
            // tabProduzione
            // 
            this.tabProduzione.GlobalItem = false;
            this.tabProduzione.Name = "tabProduzione";
            this.tabProduzione.Text = "Produzione";
            // 
            // btnElimina
            // 
            this.btnElimina.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnElimina.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnElimina.Location = new System.Drawing.Point(503, 491);
            this.btnElimina.Name = "btnElimina";
            this.btnElimina.Size = new System.Drawing.Size(75, 23);
            this.btnElimina.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnElimina.TabIndex = 4;
            this.btnElimina.Text = "Elimina";
            this.btnElimina.Click += new System.EventHandler(this.btnElimina_Click);
            // 
            // frmInsSolchi
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(590, 530);
            this.Controls.Add(this.btnElimina);
            this.Controls.Add(this.tabConfigurazione);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsSolchi";
            this.Text = "Solchi";
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabConfigurazione)).EndInit();
            this.tabConfigurazione.ResumeLayout(false);
            this.tabPanelGlobali.ResumeLayout(false);
            this.gpInterruzione.ResumeLayout(false);
            this.gpOffset.ResumeLayout(false);
            this.gpDirezione.ResumeLayout(false);
            this.gpDirezione.PerformLayout();
            this.gpParam.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            this.gpFont.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabControl tabConfigurazione;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        private DevComponents.DotNetBar.SuperTabControlPanel tabPanelGlobali;
        private DevComponents.DotNetBar.SuperTabItem tabGlobali;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel8;
        private DevComponents.DotNetBar.Controls.GroupPanel gpParam;
        private DevComponents.DotNetBar.LabelX lblProf;
        private DevComponents.DotNetBar.Controls.TextBoxX txtProf;
        private DevComponents.DotNetBar.LabelX lblLarghezza;
        private DevComponents.DotNetBar.Controls.TextBoxX txtLarghezza;
        private DevComponents.DotNetBar.Controls.GroupPanel gpFont;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaRibbon;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaBarraMessaggi;
        private DevComponents.DotNetBar.LabelX lblAltezzaRibbon;
        private DevComponents.DotNetBar.LabelX lblAltezzaBarraMessaggi;
        private DevComponents.DotNetBar.ButtonX btnFontFamigliaAlt;
        private DevComponents.DotNetBar.LabelX lblFontFamigliaAlt;
        private DevComponents.DotNetBar.Controls.TextBoxX txtFontFamigliaAlt;
        private DevComponents.DotNetBar.Controls.GroupPanel gpDirezione;
        private System.Windows.Forms.RadioButton rbOrizz;
        private DevComponents.DotNetBar.Controls.GroupPanel gpOffset;
        private System.Windows.Forms.RadioButton rbVerticale;
        private DevComponents.DotNetBar.LabelX lblQuota;
        private DevComponents.DotNetBar.Controls.TextBoxX txtQuota;
        private DevComponents.DotNetBar.LabelX lblDistanza;
        private DevComponents.DotNetBar.Controls.TextBoxX txtDistanza;
        private DevComponents.DotNetBar.LabelX lblRipetizioni;
        private DevComponents.DotNetBar.Controls.TextBoxX txtRipetizioni;
        private DevComponents.DotNetBar.ButtonX btnElimina;
        private Tao.Platform.Windows.SimpleOpenGlControl ctrOGLSolchi;
        private DevComponents.DotNetBar.ButtonX btnInserRec;
        private DevComponents.DotNetBar.ButtonX btnEliminaRec;
        private DevComponents.DotNetBar.LabelX lblRec;
        private DevComponents.DotNetBar.ButtonX btnPrec;
        private DevComponents.DotNetBar.ButtonX btnSucc;
        private DevComponents.DotNetBar.Controls.GroupPanel gpInterruzione;
        private DevComponents.DotNetBar.LabelX lblOffsetDx;
        private DevComponents.DotNetBar.Controls.TextBoxX txtOffsetDx;
        private DevComponents.DotNetBar.LabelX lblOffsetSx;
        private DevComponents.DotNetBar.Controls.TextBoxX txtOffsetSx;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkInterr;
        private DevComponents.DotNetBar.LabelX lblCorr;
        private DevComponents.DotNetBar.Controls.TextBoxX txtCorr;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCorrezAutom;
    }
}
