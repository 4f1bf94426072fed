using System.Windows.Forms;
namespace BeamBoard
{
    partial class Editor
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdTagli = new System.Windows.Forms.DataGridView();
            this.Tipo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Quota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Ripetizioni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEtichette = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolchi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFinestre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gpDimensioni = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkRifiloCoda = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblLung = new DevComponents.DotNetBar.LabelX();
            this.txtLung = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblSpes = new DevComponents.DotNetBar.LabelX();
            this.txtSpes = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblLarg = new DevComponents.DotNetBar.LabelX();
            this.txtLarg = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gpRifili = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblRifiloLong = new DevComponents.DotNetBar.LabelX();
            this.txtRifiloLong = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblRifiloPretaglio = new DevComponents.DotNetBar.LabelX();
            this.txtRifiloPretaglio = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblRifiloTrasversale = new DevComponents.DotNetBar.LabelX();
            this.txtRifiloTrasversale = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblRifiloZeta = new DevComponents.DotNetBar.LabelX();
            this.txtRifiloZeta = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gpVarie = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkSovrapEscl = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkInvCarico = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblVelTaglio = new DevComponents.DotNetBar.LabelX();
            this.txtVelTaglio = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblNumPann = new DevComponents.DotNetBar.LabelX();
            this.txtNumPann = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblSimulazione = new DevComponents.DotNetBar.LabelX();
            this.lblSimulOper = new DevComponents.DotNetBar.LabelX();
            this.lblSimulDim = new DevComponents.DotNetBar.LabelX();
            this.lblSimulPezzo = new DevComponents.DotNetBar.LabelX();
            this.lblSimulPannelli = new DevComponents.DotNetBar.LabelX();

            this.prev  = new MainPreview(BeamMainForm1);
            ((System.ComponentModel.ISupportInitialize)(this.grdTagli)).BeginInit();
            this.gpDimensioni.SuspendLayout();
            this.gpRifili.SuspendLayout();
            this.gpVarie.SuspendLayout();
            this.lblSimulazione.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdTagli
            // 
            this.grdTagli.AllowUserToDeleteRows = false;
            this.grdTagli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdTagli.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grdTagli.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdTagli.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Tipo,
            this.Quota,
            this.Ripetizioni,
            this.colEtichette,
            this.colSolchi,
            this.colFinestre});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdTagli.DefaultCellStyle = dataGridViewCellStyle5;
            this.grdTagli.Location = new System.Drawing.Point(0, 3);
            this.grdTagli.Name = "grdTagli";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdTagli.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.grdTagli.Size = new System.Drawing.Size(478, 262);
            this.grdTagli.TabIndex = 1;
            this.grdTagli.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
            this.grdTagli.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.grdTagli_CellStateChanged);
            this.grdTagli.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grdTagli_CellValidating);
            this.grdTagli.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdTagli_KeyUp);
            // 
            // Tipo
            // 
            this.Tipo.DisplayStyleForCurrentCellOnly = true;
            this.Tipo.HeaderText = "Tipo";
            this.Tipo.Name = "Tipo";
            this.Tipo.Width = 205;
            // 
            // Quota
            // 
            this.Quota.HeaderText = "Quota";
            this.Quota.Name = "Quota";
            this.Quota.Width = 125;
            // 
            // Ripetizioni
            // 
            this.Ripetizioni.HeaderText = "Ripetizioni";
            this.Ripetizioni.Name = "Ripetizioni";
            this.Ripetizioni.Width = 125;
            // 
            // colEtichette
            // 
            this.colEtichette.HeaderText = "Etichette";
            this.colEtichette.Name = "colEtichette";
            this.colEtichette.Visible = false;
            // 
            // colSolchi
            // 
            this.colSolchi.HeaderText = "Solchi";
            this.colSolchi.Name = "colSolchi";
            this.colSolchi.Visible = false;
            // 
            // colFinestre
            // 
            this.colFinestre.HeaderText = "Finestre";
            this.colFinestre.Name = "colFinestre";
            this.colFinestre.Visible = false;
            this.colFinestre.Width = 205;
            // 
            // gpDimensioni
            // 
            this.gpDimensioni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gpDimensioni.BackColor = System.Drawing.Color.Transparent;
            this.gpDimensioni.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpDimensioni.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpDimensioni.Controls.Add(this.chkRifiloCoda);
            this.gpDimensioni.Controls.Add(this.lblLung);
            this.gpDimensioni.Controls.Add(this.txtLung);
            this.gpDimensioni.Controls.Add(this.lblSpes);
            this.gpDimensioni.Controls.Add(this.txtSpes);
            this.gpDimensioni.Controls.Add(this.lblLarg);
            this.gpDimensioni.Controls.Add(this.txtLarg);
            this.gpDimensioni.Location = new System.Drawing.Point(13, 337);
            this.gpDimensioni.Name = "gpDimensioni";
            this.gpDimensioni.Size = new System.Drawing.Size(236, 127);
            // 
            // 
            // 
            this.gpDimensioni.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpDimensioni.Style.BackColorGradientAngle = 90;
            this.gpDimensioni.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpDimensioni.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDimensioni.Style.BorderBottomWidth = 1;
            this.gpDimensioni.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpDimensioni.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDimensioni.Style.BorderLeftWidth = 1;
            this.gpDimensioni.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDimensioni.Style.BorderRightWidth = 1;
            this.gpDimensioni.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDimensioni.Style.BorderTopWidth = 1;
            this.gpDimensioni.Style.Class = "";
            this.gpDimensioni.Style.CornerDiameter = 4;
            this.gpDimensioni.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpDimensioni.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpDimensioni.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpDimensioni.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpDimensioni.StyleMouseDown.Class = "";
            this.gpDimensioni.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpDimensioni.StyleMouseOver.Class = "";
            this.gpDimensioni.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpDimensioni.TabIndex = 2;
            this.gpDimensioni.Text = "Dimensioni";
            // 
            // chkRifiloCoda
            // 
            this.chkRifiloCoda.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkRifiloCoda.BackgroundStyle.Class = "";
            this.chkRifiloCoda.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkRifiloCoda.Location = new System.Drawing.Point(3, 80);
            this.chkRifiloCoda.Name = "chkRifiloCoda";
            this.chkRifiloCoda.Size = new System.Drawing.Size(211, 23);
            this.chkRifiloCoda.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkRifiloCoda.TabIndex = 96;
            this.chkRifiloCoda.Text = "Rifilo coda";
            this.chkRifiloCoda.CheckedChanged += new System.EventHandler(this.chkRifiloCoda_CheckedChanged);
            // 
            // lblLung
            // 
            this.lblLung.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblLung.BackgroundStyle.Class = "";
            this.lblLung.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblLung.Location = new System.Drawing.Point(7, 25);
            this.lblLung.Name = "lblLung";
            this.lblLung.Size = new System.Drawing.Size(124, 25);
            this.lblLung.TabIndex = 95;
            this.lblLung.Text = "Altezza";
            // 
            // txtLung
            // 
            // 
            // 
            // 
            this.txtLung.Border.Class = "TextBoxBorder";
            this.txtLung.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtLung.Location = new System.Drawing.Point(142, 29);
            this.txtLung.Name = "txtLung";
            this.txtLung.Size = new System.Drawing.Size(75, 20);
            this.txtLung.TabIndex = 4;
            this.txtLung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLung.Validating += new System.ComponentModel.CancelEventHandler(this.txtLung_Validating);
            this.txtLung.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLung_KeyUp);
            // 
            // lblSpes
            // 
            this.lblSpes.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSpes.BackgroundStyle.Class = "";
            this.lblSpes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSpes.Location = new System.Drawing.Point(7, 52);
            this.lblSpes.Name = "lblSpes";
            this.lblSpes.Size = new System.Drawing.Size(124, 25);
            this.lblSpes.TabIndex = 75;
            this.lblSpes.Text = "Spessore";
            // 
            // txtSpes
            // 
            // 
            // 
            // 
            this.txtSpes.Border.Class = "TextBoxBorder";
            this.txtSpes.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtSpes.Location = new System.Drawing.Point(142, 56);
            this.txtSpes.Name = "txtSpes";
            this.txtSpes.Size = new System.Drawing.Size(75, 20);
            this.txtSpes.TabIndex = 5;
            this.txtSpes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSpes.Validating += new System.ComponentModel.CancelEventHandler(this.txtSpes_Validating);
            this.txtSpes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSpes_KeyUp);
            // 
            // lblLarg
            // 
            this.lblLarg.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblLarg.BackgroundStyle.Class = "";
            this.lblLarg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblLarg.Location = new System.Drawing.Point(7, -1);
            this.lblLarg.Name = "lblLarg";
            this.lblLarg.Size = new System.Drawing.Size(124, 25);
            this.lblLarg.TabIndex = 73;
            this.lblLarg.Text = "Larghezza";
            // 
            // txtLarg
            // 
            // 
            // 
            // 
            this.txtLarg.Border.Class = "TextBoxBorder";
            this.txtLarg.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtLarg.Location = new System.Drawing.Point(142, 3);
            this.txtLarg.Name = "txtLarg";
            this.txtLarg.Size = new System.Drawing.Size(75, 20);
            this.txtLarg.TabIndex = 3;
            this.txtLarg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLarg.Validating += new System.ComponentModel.CancelEventHandler(this.txtLarg_Validating);
            this.txtLarg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLarg_KeyUp);
            // 
            // gpRifili
            // 
            this.gpRifili.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gpRifili.BackColor = System.Drawing.Color.Transparent;
            this.gpRifili.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpRifili.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpRifili.Controls.Add(this.lblRifiloLong);
            this.gpRifili.Controls.Add(this.txtRifiloLong);
            this.gpRifili.Controls.Add(this.lblRifiloPretaglio);
            this.gpRifili.Controls.Add(this.txtRifiloPretaglio);
            this.gpRifili.Controls.Add(this.lblRifiloTrasversale);
            this.gpRifili.Controls.Add(this.txtRifiloTrasversale);
            this.gpRifili.Controls.Add(this.lblRifiloZeta);
            this.gpRifili.Controls.Add(this.txtRifiloZeta);
            this.gpRifili.Location = new System.Drawing.Point(13, 468);
            this.gpRifili.Name = "gpRifili";
            this.gpRifili.Size = new System.Drawing.Size(475, 76);
            // 
            // 
            // 
            this.gpRifili.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpRifili.Style.BackColorGradientAngle = 90;
            this.gpRifili.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpRifili.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpRifili.Style.BorderBottomWidth = 1;
            this.gpRifili.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpRifili.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpRifili.Style.BorderLeftWidth = 1;
            this.gpRifili.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpRifili.Style.BorderRightWidth = 1;
            this.gpRifili.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpRifili.Style.BorderTopWidth = 1;
            this.gpRifili.Style.Class = "";
            this.gpRifili.Style.CornerDiameter = 4;
            this.gpRifili.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpRifili.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpRifili.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpRifili.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpRifili.StyleMouseDown.Class = "";
            this.gpRifili.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpRifili.StyleMouseOver.Class = "";
            this.gpRifili.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpRifili.TabIndex = 10;
            this.gpRifili.Text = "Rifili";
            // 
            // lblRifiloLong
            // 
            this.lblRifiloLong.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRifiloLong.BackgroundStyle.Class = "";
            this.lblRifiloLong.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRifiloLong.Location = new System.Drawing.Point(255, 3);
            this.lblRifiloLong.Name = "lblRifiloLong";
            this.lblRifiloLong.Size = new System.Drawing.Size(123, 25);
            this.lblRifiloLong.TabIndex = 85;
            this.lblRifiloLong.Text = "Longitudinale";
            // 
            // txtRifiloLong
            // 
            // 
            // 
            // 
            this.txtRifiloLong.Border.Class = "TextBoxBorder";
            this.txtRifiloLong.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRifiloLong.Location = new System.Drawing.Point(386, 3);
            this.txtRifiloLong.Name = "txtRifiloLong";
            this.txtRifiloLong.Size = new System.Drawing.Size(75, 20);
            this.txtRifiloLong.TabIndex = 12;
            this.txtRifiloLong.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRifiloLong.Validating += new System.ComponentModel.CancelEventHandler(this.txtRifiloLong_Validating);
            this.txtRifiloLong.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRifiloLong_KeyUp);
            // 
            // lblRifiloPretaglio
            // 
            this.lblRifiloPretaglio.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRifiloPretaglio.BackgroundStyle.Class = "";
            this.lblRifiloPretaglio.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRifiloPretaglio.Location = new System.Drawing.Point(7, 3);
            this.lblRifiloPretaglio.Name = "lblRifiloPretaglio";
            this.lblRifiloPretaglio.Size = new System.Drawing.Size(120, 25);
            this.lblRifiloPretaglio.TabIndex = 83;
            this.lblRifiloPretaglio.Text = "Pretaglio";
            // 
            // txtRifiloPretaglio
            // 
            // 
            // 
            // 
            this.txtRifiloPretaglio.Border.Class = "TextBoxBorder";
            this.txtRifiloPretaglio.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRifiloPretaglio.Location = new System.Drawing.Point(142, 3);
            this.txtRifiloPretaglio.Name = "txtRifiloPretaglio";
            this.txtRifiloPretaglio.Size = new System.Drawing.Size(75, 20);
            this.txtRifiloPretaglio.TabIndex = 11;
            this.txtRifiloPretaglio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRifiloPretaglio.Validating += new System.ComponentModel.CancelEventHandler(this.txtRifiloPretaglio_Validating);
            this.txtRifiloPretaglio.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRifiloPretaglio_KeyUp);
            // 
            // lblRifiloTrasversale
            // 
            this.lblRifiloTrasversale.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRifiloTrasversale.BackgroundStyle.Class = "";
            this.lblRifiloTrasversale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRifiloTrasversale.Location = new System.Drawing.Point(7, 29);
            this.lblRifiloTrasversale.Name = "lblRifiloTrasversale";
            this.lblRifiloTrasversale.Size = new System.Drawing.Size(129, 25);
            this.lblRifiloTrasversale.TabIndex = 81;
            this.lblRifiloTrasversale.Text = "Trasversale";
            // 
            // txtRifiloTrasversale
            // 
            // 
            // 
            // 
            this.txtRifiloTrasversale.Border.Class = "TextBoxBorder";
            this.txtRifiloTrasversale.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRifiloTrasversale.Location = new System.Drawing.Point(142, 29);
            this.txtRifiloTrasversale.Name = "txtRifiloTrasversale";
            this.txtRifiloTrasversale.Size = new System.Drawing.Size(75, 20);
            this.txtRifiloTrasversale.TabIndex = 13;
            this.txtRifiloTrasversale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRifiloTrasversale.Validating += new System.ComponentModel.CancelEventHandler(this.txtRifiloTrasversale_Validating);
            this.txtRifiloTrasversale.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRifiloTrasversale_KeyUp);
            // 
            // lblRifiloZeta
            // 
            this.lblRifiloZeta.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblRifiloZeta.BackgroundStyle.Class = "";
            this.lblRifiloZeta.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRifiloZeta.Location = new System.Drawing.Point(255, 29);
            this.lblRifiloZeta.Name = "lblRifiloZeta";
            this.lblRifiloZeta.Size = new System.Drawing.Size(123, 25);
            this.lblRifiloZeta.TabIndex = 79;
            this.lblRifiloZeta.Text = "Zeta";
            // 
            // txtRifiloZeta
            // 
            // 
            // 
            // 
            this.txtRifiloZeta.Border.Class = "TextBoxBorder";
            this.txtRifiloZeta.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRifiloZeta.Location = new System.Drawing.Point(386, 29);
            this.txtRifiloZeta.Name = "txtRifiloZeta";
            this.txtRifiloZeta.Size = new System.Drawing.Size(75, 20);
            this.txtRifiloZeta.TabIndex = 14;
            this.txtRifiloZeta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRifiloZeta.Validating += new System.ComponentModel.CancelEventHandler(this.txtRifiloZeta_Validating);
            this.txtRifiloZeta.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRifiloZeta_KeyUp);
            // 
            // gpVarie
            // 
            this.gpVarie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gpVarie.BackColor = System.Drawing.Color.Transparent;
            this.gpVarie.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpVarie.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpVarie.Controls.Add(this.chkSovrapEscl);
            this.gpVarie.Controls.Add(this.chkInvCarico);
            this.gpVarie.Controls.Add(this.lblVelTaglio);
            this.gpVarie.Controls.Add(this.txtVelTaglio);
            this.gpVarie.Controls.Add(this.lblNumPann);
            this.gpVarie.Controls.Add(this.txtNumPann);
            this.gpVarie.Location = new System.Drawing.Point(255, 337);
            this.gpVarie.Name = "gpVarie";
            this.gpVarie.Size = new System.Drawing.Size(233, 127);
            // 
            // 
            // 
            this.gpVarie.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpVarie.Style.BackColorGradientAngle = 90;
            this.gpVarie.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpVarie.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpVarie.Style.BorderBottomWidth = 1;
            this.gpVarie.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpVarie.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpVarie.Style.BorderLeftWidth = 1;
            this.gpVarie.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpVarie.Style.BorderRightWidth = 1;
            this.gpVarie.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpVarie.Style.BorderTopWidth = 1;
            this.gpVarie.Style.Class = "";
            this.gpVarie.Style.CornerDiameter = 4;
            this.gpVarie.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpVarie.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpVarie.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpVarie.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpVarie.StyleMouseDown.Class = "";
            this.gpVarie.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpVarie.StyleMouseOver.Class = "";
            this.gpVarie.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpVarie.TabIndex = 6;
            this.gpVarie.Text = "Varie";
            // 
            // chkSovrapEscl
            // 
            this.chkSovrapEscl.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkSovrapEscl.BackgroundStyle.Class = "";
            this.chkSovrapEscl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSovrapEscl.Location = new System.Drawing.Point(8, 77);
            this.chkSovrapEscl.Name = "chkSovrapEscl";
            this.chkSovrapEscl.Size = new System.Drawing.Size(211, 23);
            this.chkSovrapEscl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSovrapEscl.TabIndex = 86;
            this.chkSovrapEscl.Text = "Sovrapposizione esclusa";
            this.chkSovrapEscl.CheckedChanged += new System.EventHandler(this.chkSovrapEscl_CheckedChanged);
            // 
            // chkInvCarico
            // 
            this.chkInvCarico.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkInvCarico.BackgroundStyle.Class = "";
            this.chkInvCarico.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkInvCarico.Location = new System.Drawing.Point(8, 56);
            this.chkInvCarico.Name = "chkInvCarico";
            this.chkInvCarico.Size = new System.Drawing.Size(211, 23);
            this.chkInvCarico.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkInvCarico.TabIndex = 9;
            this.chkInvCarico.Text = "Inversione carico";
            this.chkInvCarico.CheckedChanged += new System.EventHandler(this.chkInvCarico_CheckedChanged);
            // 
            // lblVelTaglio
            // 
            this.lblVelTaglio.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblVelTaglio.BackgroundStyle.Class = "";
            this.lblVelTaglio.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblVelTaglio.Location = new System.Drawing.Point(13, 30);
            this.lblVelTaglio.Name = "lblVelTaglio";
            this.lblVelTaglio.Size = new System.Drawing.Size(123, 25);
            this.lblVelTaglio.TabIndex = 85;
            this.lblVelTaglio.Text = "Vel. taglio";
            // 
            // txtVelTaglio
            // 
            // 
            // 
            // 
            this.txtVelTaglio.Border.Class = "TextBoxBorder";
            this.txtVelTaglio.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtVelTaglio.Location = new System.Drawing.Point(144, 30);
            this.txtVelTaglio.Name = "txtVelTaglio";
            this.txtVelTaglio.Size = new System.Drawing.Size(75, 20);
            this.txtVelTaglio.TabIndex = 8;
            this.txtVelTaglio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVelTaglio.Validating += new System.ComponentModel.CancelEventHandler(this.txtVelTaglio_Validating);
            this.txtVelTaglio.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtVelTaglio_KeyUp);
            // 
            // lblNumPann
            // 
            this.lblNumPann.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblNumPann.BackgroundStyle.Class = "";
            this.lblNumPann.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblNumPann.Location = new System.Drawing.Point(13, 4);
            this.lblNumPann.Name = "lblNumPann";
            this.lblNumPann.Size = new System.Drawing.Size(123, 25);
            this.lblNumPann.TabIndex = 77;
            this.lblNumPann.Text = "Numero pannelli";
            // 
            // txtNumPann
            // 
            // 
            // 
            // 
            this.txtNumPann.Border.Class = "TextBoxBorder";
            this.txtNumPann.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtNumPann.Location = new System.Drawing.Point(144, 4);
            this.txtNumPann.Name = "txtNumPann";
            this.txtNumPann.Size = new System.Drawing.Size(75, 20);
            this.txtNumPann.TabIndex = 7;
            this.txtNumPann.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNumPann.Validating += new System.ComponentModel.CancelEventHandler(this.txtNumPann_Validating);
            this.txtNumPann.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNumPann_KeyUp);
            // 
            // lblSimulazione
            // 
            this.lblSimulazione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSimulazione.BackColor = System.Drawing.SystemColors.ControlLight;
            // 
            // 
            // 
            this.lblSimulazione.BackgroundStyle.Class = "";
            this.lblSimulazione.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSimulazione.Controls.Add(this.lblSimulOper);
            this.lblSimulazione.Controls.Add(this.lblSimulDim);
            this.lblSimulazione.Controls.Add(this.lblSimulPezzo);
            this.lblSimulazione.Controls.Add(this.lblSimulPannelli);
            this.lblSimulazione.Location = new System.Drawing.Point(547, 0);
            this.lblSimulazione.Name = "lblSimulazione";
            this.lblSimulazione.Size = new System.Drawing.Size(2000, 128);
            this.lblSimulazione.TabIndex = 78;
            this.lblSimulazione.Visible = false;
            this.lblSimulazione.Click += new System.EventHandler(this.lblSimulazione_Click);
            // 
            // lblSimulOper
            // 
            this.lblSimulOper.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSimulOper.BackgroundStyle.Class = "";
            this.lblSimulOper.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSimulOper.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSimulOper.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblSimulOper.Location = new System.Drawing.Point(25, 14);
            this.lblSimulOper.Name = "lblSimulOper";
            this.lblSimulOper.Size = new System.Drawing.Size(400, 32);
            this.lblSimulOper.TabIndex = 79;
            this.lblSimulOper.Text = "Operazione";
            this.lblSimulOper.Visible = false;
            // 
            // lblSimulDim
            // 
            this.lblSimulDim.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSimulDim.BackgroundStyle.Class = "";
            this.lblSimulDim.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSimulDim.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSimulDim.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblSimulDim.Location = new System.Drawing.Point(500, 14);
            this.lblSimulDim.Name = "lblSimulDim";
            this.lblSimulDim.Size = new System.Drawing.Size(750, 32);
            this.lblSimulDim.TabIndex = 81;
            this.lblSimulDim.Text = "Dim";
            this.lblSimulDim.Visible = false;
            // 
            // lblSimulPezzo
            // 
            this.lblSimulPezzo.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSimulPezzo.BackgroundStyle.Class = "";
            this.lblSimulPezzo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSimulPezzo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSimulPezzo.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblSimulPezzo.Location = new System.Drawing.Point(25, 86);
            this.lblSimulPezzo.Name = "lblSimulPezzo";
            this.lblSimulPezzo.Size = new System.Drawing.Size(750, 32);
            this.lblSimulPezzo.TabIndex = 80;
            this.lblSimulPezzo.Text = "Pezzo";
            this.lblSimulPezzo.Visible = false;
            // 
            // lblSimulPannelli
            // 
            this.lblSimulPannelli.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSimulPannelli.BackgroundStyle.Class = "";
            this.lblSimulPannelli.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSimulPannelli.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSimulPannelli.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblSimulPannelli.Location = new System.Drawing.Point(25, 50);
            this.lblSimulPannelli.Name = "lblSimulPannelli";
            this.lblSimulPannelli.Size = new System.Drawing.Size(1050, 32);
            this.lblSimulPannelli.TabIndex = 82;
            this.lblSimulPannelli.Text = "Pannelli";
            this.lblSimulPannelli.Visible = false;
            // 
            // prev
            // 
            this.prev.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prev.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.prev.Location = new System.Drawing.Point(547, 0);
            this.prev.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.prev.Name = "prev";
            this.prev.PieceDumpColor = System.Drawing.Color.Gold;
            this.prev.PieceDumpEdgeColor = System.Drawing.Color.Black;
            this.prev.PieceDumpFontColor = System.Drawing.Color.Black;
            this.prev.PieceDumpHighlitColor = System.Drawing.Color.LightBlue;
            this.prev.PieceDumpTexturePathFile = "C:\\Albatros\\System\\TEXTURE\\Woods1_Orizz.jpg";
            this.prev.PieceOkColor = System.Drawing.Color.DarkOrange;
            this.prev.PieceOkEdgeColor = System.Drawing.Color.Black;
            this.prev.PieceOkFontColor = System.Drawing.Color.Black;
            this.prev.PieceOkHighlitColor = System.Drawing.Color.CornflowerBlue;
            this.prev.PieceOkTexturePathFile = "C:\\Albatros\\System\\TEXTURE\\Woods2_Orizz.jpg";
            this.prev.Size = new System.Drawing.Size(649, 552);
            this.prev.TabIndex = 3;
            // 
            // Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.lblSimulazione);
            this.Controls.Add(this.gpVarie);
            this.Controls.Add(this.gpRifili);
            this.Controls.Add(this.gpDimensioni);
            this.Controls.Add(this.grdTagli);
            this.Controls.Add(this.prev);
            this.Name = "Editor";
            this.Size = new System.Drawing.Size(1196, 552);
            this.Load += new System.EventHandler(this.Editor_Load);
            this.Resize += new System.EventHandler(this.Editor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.grdTagli)).EndInit();
            this.gpDimensioni.ResumeLayout(false);
            this.gpRifili.ResumeLayout(false);
            this.gpVarie.ResumeLayout(false);
            this.lblSimulazione.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
