namespace BeamBoard
{
    partial class frmInsEtichette
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
        public System.Windows.Forms.DataGridView grdEtichette;
        private Infragistics.Win.UltraDataGridView.UltraCheckEditorColumn Abilita;
        private DevComponents.DotNetBar.ButtonX btnResetta;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Codice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn Quantita;

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsEtichette));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.grdEtichette = new System.Windows.Forms.DataGridView();
            this.Codice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quantita = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnResetta = new DevComponents.DotNetBar.ButtonX();
            this.galleryContainer1 = new DevComponents.DotNetBar.GalleryContainer();
            this.gpTagli.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEtichette)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(199, 306);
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
            this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(291, 306);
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
            this.gpTagli.Controls.Add(this.grdEtichette);
            this.gpTagli.Location = new System.Drawing.Point(17, 12);
            this.gpTagli.Name = "gpTagli";
            this.gpTagli.Size = new System.Drawing.Size(349, 278);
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
            // grdEtichette
            // 
            this.grdEtichette.AllowUserToAddRows = false;
            this.grdEtichette.AllowUserToDeleteRows = false;
            this.grdEtichette.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEtichette.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdEtichette.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdEtichette.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codice,
            this.Id,
            this.Quantita});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdEtichette.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdEtichette.Location = new System.Drawing.Point(18, 16);
            this.grdEtichette.Name = "grdEtichette";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEtichette.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdEtichette.Size = new System.Drawing.Size(305, 227);
            this.grdEtichette.TabIndex = 2;
            this.grdEtichette.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdEtichette_CellDoubleClick);
            // 
            // Codice
            // 
            this.Codice.HeaderText = "Codice";
            this.Codice.Name = "Codice";
            this.Codice.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Codice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Id
            // 
            this.Id.HeaderText = "Id";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Width = 115;
            // 
            // Quantita
            // 
            this.Quantita.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Quantita.HeaderText = "Quantita'";
            this.Quantita.Name = "Quantita";
            this.Quantita.ReadOnly = true;
            // 
            // btnResetta
            // 
            this.btnResetta.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnResetta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetta.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnResetta.Location = new System.Drawing.Point(107, 306);
            this.btnResetta.Name = "btnResetta";
            this.btnResetta.Size = new System.Drawing.Size(75, 23);
            this.btnResetta.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnResetta.TabIndex = 8;
            this.btnResetta.Text = "Resetta";
            this.btnResetta.Click += new System.EventHandler(this.btnResetta_Click);
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.BackgroundStyle.Class = "";
            this.galleryContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.galleryContainer1.EnableGalleryPopup = false;
            this.galleryContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(150, 200);
            this.galleryContainer1.MultiLine = false;
            this.galleryContainer1.Name = "galleryContainer1";
            this.galleryContainer1.PopupUsesStandardScrollbars = false;
            // 
            // frmInsEtichette
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(383, 341);
            this.Controls.Add(this.btnResetta);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsEtichette";
            this.Text = "Etichette";
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            this.gpTagli.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdEtichette)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
