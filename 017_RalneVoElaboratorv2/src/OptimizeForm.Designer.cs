#pragma warning disable 109

namespace RalneVo.Elaborator.v2
{
    using System;
    using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	
	using Infragistics.Win.UltraWinGrid;

    /// <summary>
    /// Summary description for OptimizeForm.
    /// </summary>
    partial class OptimizeForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpFields;
        private System.Windows.Forms.GroupBox grpReport;
        private System.Windows.Forms.Button btnOptimize;
        private System.Windows.Forms.Button btnCancel;
        private Infragistics.Win.UltraWinGrid.UltraGrid grid;
        private System.Windows.Forms.CheckBox chk_S1;
        private System.Windows.Forms.CheckBox chk_S;
        private System.Windows.Forms.CheckBox chk_S12;
        private System.Windows.Forms.CheckBox chk_S2;
        private System.Windows.Forms.CheckBox chk_A1;
        private System.Windows.Forms.CheckBox chk_A;
        private System.Windows.Forms.CheckBox chk_A12;
        private System.Windows.Forms.CheckBox chk_A2;
        private System.Windows.Forms.CheckBox chk_T1;
        private System.Windows.Forms.CheckBox chk_T;
        private System.Windows.Forms.CheckBox chk_T12;
        private System.Windows.Forms.CheckBox chk_T2;
        private System.Windows.Forms.CheckBox chk_R1;
        private System.Windows.Forms.CheckBox chk_R;
        private System.Windows.Forms.CheckBox chk_R2;
        private System.Windows.Forms.CheckBox chk_R12;
        private System.Data.DataSet dsOptRes;
        private System.Data.DataTable dtOptRes;
        private System.Data.DataColumn colField;
        private System.Data.DataColumn colReport;
        private System.Data.DataColumn colTime;
        private System.Windows.Forms.Panel lineSepFields;
        private System.Windows.Forms.Button btnToWsc;

        #region Dispose Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            UltraGridBand ultraGridBand1 = new UltraGridBand("OptimizeResultsTable", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("!301Field");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("!302Report");
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("!303Time");
            this.grpFields = new System.Windows.Forms.GroupBox();
            this.lineSepFields = new System.Windows.Forms.Panel();
            this.chk_S1 = new System.Windows.Forms.CheckBox();
            this.chk_S = new System.Windows.Forms.CheckBox();
            this.chk_S12 = new System.Windows.Forms.CheckBox();
            this.chk_S2 = new System.Windows.Forms.CheckBox();
            this.chk_A1 = new System.Windows.Forms.CheckBox();
            this.chk_A = new System.Windows.Forms.CheckBox();
            this.chk_A12 = new System.Windows.Forms.CheckBox();
            this.chk_A2 = new System.Windows.Forms.CheckBox();
            this.chk_T1 = new System.Windows.Forms.CheckBox();
            this.chk_T = new System.Windows.Forms.CheckBox();
            this.chk_T12 = new System.Windows.Forms.CheckBox();
            this.chk_T2 = new System.Windows.Forms.CheckBox();
            this.chk_R1 = new System.Windows.Forms.CheckBox();
            this.chk_R = new System.Windows.Forms.CheckBox();
            this.chk_R2 = new System.Windows.Forms.CheckBox();
            this.chk_R12 = new System.Windows.Forms.CheckBox();
            this.grpReport = new System.Windows.Forms.GroupBox();
            this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dtOptRes = new System.Data.DataTable();
            this.colField = new System.Data.DataColumn();
            this.colReport = new System.Data.DataColumn();
            this.colTime = new System.Data.DataColumn();
            this.btnOptimize = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dsOptRes = new System.Data.DataSet();
            this.btnToWsc = new System.Windows.Forms.Button();
            this.grpFields.SuspendLayout();
            this.grpReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtOptRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOptRes)).BeginInit();
            this.SuspendLayout();
            // 
            // grpFields
            // 
            this.grpFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFields.Controls.Add(this.lineSepFields);
            this.grpFields.Controls.Add(this.chk_S1);
            this.grpFields.Controls.Add(this.chk_S);
            this.grpFields.Controls.Add(this.chk_S12);
            this.grpFields.Controls.Add(this.chk_S2);
            this.grpFields.Controls.Add(this.chk_A1);
            this.grpFields.Controls.Add(this.chk_A);
            this.grpFields.Controls.Add(this.chk_A12);
            this.grpFields.Controls.Add(this.chk_A2);
            this.grpFields.Controls.Add(this.chk_T1);
            this.grpFields.Controls.Add(this.chk_T);
            this.grpFields.Controls.Add(this.chk_T12);
            this.grpFields.Controls.Add(this.chk_T2);
            this.grpFields.Controls.Add(this.chk_R1);
            this.grpFields.Controls.Add(this.chk_R);
            this.grpFields.Controls.Add(this.chk_R2);
            this.grpFields.Controls.Add(this.chk_R12);
            this.grpFields.Location = new System.Drawing.Point(4, 4);
            this.grpFields.Name = "grpFields";
            this.grpFields.Size = new System.Drawing.Size(600, 68);
            this.grpFields.TabIndex = 0;
            this.grpFields.TabStop = false;
            this.grpFields.Text = "!301Executable Fields";
            // 
            // lineSepFields
            // 
            this.lineSepFields.BackColor = System.Drawing.Color.Black;
            this.lineSepFields.Location = new System.Drawing.Point(10, 62);
            this.lineSepFields.Name = "lineSepFields";
            this.lineSepFields.Size = new System.Drawing.Size(583, 2);
            this.lineSepFields.TabIndex = 16;
            this.lineSepFields.Visible = false;
            // 
            // chk_S1
            // 
            this.chk_S1.Location = new System.Drawing.Point(12, 40);
            this.chk_S1.Name = "chk_S1";
            this.chk_S1.Size = new System.Drawing.Size(44, 24);
            this.chk_S1.TabIndex = 1;
            this.chk_S1.Text = "S1";
            // 
            // chk_S
            // 
            this.chk_S.Location = new System.Drawing.Point(12, 16);
            this.chk_S.Name = "chk_S";
            this.chk_S.Size = new System.Drawing.Size(44, 24);
            this.chk_S.TabIndex = 0;
            this.chk_S.Text = "S";
            // 
            // chk_S12
            // 
            this.chk_S12.Location = new System.Drawing.Point(64, 40);
            this.chk_S12.Name = "chk_S12";
            this.chk_S12.Size = new System.Drawing.Size(44, 24);
            this.chk_S12.TabIndex = 3;
            this.chk_S12.Text = "S1\"";
            // 
            // chk_S2
            // 
            this.chk_S2.Location = new System.Drawing.Point(64, 16);
            this.chk_S2.Name = "chk_S2";
            this.chk_S2.Size = new System.Drawing.Size(44, 24);
            this.chk_S2.TabIndex = 2;
            this.chk_S2.Text = "S\"";
            // 
            // chk_A1
            // 
            this.chk_A1.Location = new System.Drawing.Point(224, 40);
            this.chk_A1.Name = "chk_A1";
            this.chk_A1.Size = new System.Drawing.Size(44, 24);
            this.chk_A1.TabIndex = 7;
            this.chk_A1.Text = "A1";
            // 
            // chk_A
            // 
            this.chk_A.Location = new System.Drawing.Point(224, 16);
            this.chk_A.Name = "chk_A";
            this.chk_A.Size = new System.Drawing.Size(44, 24);
            this.chk_A.TabIndex = 6;
            this.chk_A.Text = "A";
            // 
            // chk_A12
            // 
            this.chk_A12.Location = new System.Drawing.Point(172, 40);
            this.chk_A12.Name = "chk_A12";
            this.chk_A12.Size = new System.Drawing.Size(44, 24);
            this.chk_A12.TabIndex = 5;
            this.chk_A12.Text = "A1\"";
            // 
            // chk_A2
            // 
            this.chk_A2.Location = new System.Drawing.Point(172, 16);
            this.chk_A2.Name = "chk_A2";
            this.chk_A2.Size = new System.Drawing.Size(44, 24);
            this.chk_A2.TabIndex = 4;
            this.chk_A2.Text = "A\"";
            // 
            // chk_T1
            // 
            this.chk_T1.Location = new System.Drawing.Point(336, 40);
            this.chk_T1.Name = "chk_T1";
            this.chk_T1.Size = new System.Drawing.Size(44, 24);
            this.chk_T1.TabIndex = 9;
            this.chk_T1.Text = "T1";
            // 
            // chk_T
            // 
            this.chk_T.Location = new System.Drawing.Point(336, 16);
            this.chk_T.Name = "chk_T";
            this.chk_T.Size = new System.Drawing.Size(44, 24);
            this.chk_T.TabIndex = 8;
            this.chk_T.Text = "T";
            // 
            // chk_T12
            // 
            this.chk_T12.Location = new System.Drawing.Point(388, 40);
            this.chk_T12.Name = "chk_T12";
            this.chk_T12.Size = new System.Drawing.Size(44, 24);
            this.chk_T12.TabIndex = 11;
            this.chk_T12.Text = "T1\"";
            // 
            // chk_T2
            // 
            this.chk_T2.Location = new System.Drawing.Point(388, 16);
            this.chk_T2.Name = "chk_T2";
            this.chk_T2.Size = new System.Drawing.Size(44, 24);
            this.chk_T2.TabIndex = 10;
            this.chk_T2.Text = "T\"";
            // 
            // chk_R1
            // 
            this.chk_R1.Location = new System.Drawing.Point(548, 40);
            this.chk_R1.Name = "chk_R1";
            this.chk_R1.Size = new System.Drawing.Size(44, 24);
            this.chk_R1.TabIndex = 15;
            this.chk_R1.Text = "R1";
            // 
            // chk_R
            // 
            this.chk_R.Location = new System.Drawing.Point(548, 16);
            this.chk_R.Name = "chk_R";
            this.chk_R.Size = new System.Drawing.Size(44, 24);
            this.chk_R.TabIndex = 14;
            this.chk_R.Text = "R";
            // 
            // chk_R2
            // 
            this.chk_R2.Location = new System.Drawing.Point(496, 16);
            this.chk_R2.Name = "chk_R2";
            this.chk_R2.Size = new System.Drawing.Size(44, 24);
            this.chk_R2.TabIndex = 12;
            this.chk_R2.Text = "R\"";
            // 
            // chk_R12
            // 
            this.chk_R12.Location = new System.Drawing.Point(496, 40);
            this.chk_R12.Name = "chk_R12";
            this.chk_R12.Size = new System.Drawing.Size(44, 24);
            this.chk_R12.TabIndex = 13;
            this.chk_R12.Text = "R1\"";
            // 
            // grpReport
            // 
            this.grpReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpReport.Controls.Add(this.grid);
            this.grpReport.Location = new System.Drawing.Point(4, 76);
            this.grpReport.Name = "grpReport";
            this.grpReport.Size = new System.Drawing.Size(600, 368);
            this.grpReport.TabIndex = 1;
            this.grpReport.TabStop = false;
            this.grpReport.Text = "!302Report";
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.DataSource = this.dtOptRes;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 111;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 368;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grid.DisplayLayout.MaxColScrollRegions = 1;
            this.grid.DisplayLayout.MaxRowScrollRegions = 1;
            this.grid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.grid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.grid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grid.Location = new System.Drawing.Point(8, 20);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(584, 340);
            this.grid.TabIndex = 0;
            // 
            // dtOptRes
            // 
            this.dtOptRes.Columns.AddRange(new System.Data.DataColumn[] {
            this.colField,
            this.colReport,
            this.colTime});
            this.dtOptRes.TableName = "OptimizeResultsTable";
            // 
            // colField
            // 
            this.colField.ColumnName = "!301Field";
            // 
            // colReport
            // 
            this.colReport.ColumnName = "!302Report";
            // 
            // colTime
            // 
            this.colTime.ColumnName = "!303Time";
            // 
            // btnOptimize
            // 
            this.btnOptimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOptimize.Location = new System.Drawing.Point(436, 452);
            this.btnOptimize.Name = "btnOptimize";
            this.btnOptimize.Size = new System.Drawing.Size(80, 24);
            this.btnOptimize.TabIndex = 2;
            this.btnOptimize.Text = "!304Optimize";
            this.btnOptimize.Click += new System.EventHandler(this.btnOptimize_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(524, 452);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "!305Cancel";
            // 
            // dsOptRes
            // 
            this.dsOptRes.DataSetName = "NewDataSet";
            this.dsOptRes.Locale = new System.Globalization.CultureInfo("it-IT");
            this.dsOptRes.Tables.AddRange(new System.Data.DataTable[] {
            this.dtOptRes});
            // 
            // btnToWsc
            // 
            this.btnToWsc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnToWsc.Location = new System.Drawing.Point(12, 452);
            this.btnToWsc.Name = "btnToWsc";
            this.btnToWsc.Size = new System.Drawing.Size(135, 24);
            this.btnToWsc.TabIndex = 4;
            this.btnToWsc.Text = "!307AddOnWsc";
            this.btnToWsc.Click += new System.EventHandler(this.btnToWsc_Click);
            // 
            // OptimizeForm
            // 
            this.AcceptButton = this.btnOptimize;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(610, 482);
            this.Controls.Add(this.btnToWsc);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOptimize);
            this.Controls.Add(this.grpReport);
            this.Controls.Add(this.grpFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OptimizeForm";
            this.ShowInTaskbar = false;
            this.Text = "!304Optimize";
            this.Closed += new System.EventHandler(this.OptimizeForm_Closed);
            this.VisibleChanged += new System.EventHandler(this.OptimizeForm_VisibleChanged);
            this.grpFields.ResumeLayout(false);
            this.grpReport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtOptRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOptRes)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

#pragma warning restore 109
