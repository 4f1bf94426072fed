namespace Optimizer
{
    public partial class OptionsForm : System.Windows.Forms.Form
    {
        #region "Windows Form Designer generated code "

        public OptionsForm() : base()
        {
            InitializeComponent();
        }

        private bool _loading;

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.RadioButton optNormal;
        public System.Windows.Forms.RadioButton optMirror;
        public System.Windows.Forms.ComboBox cmbField;
        private System.Windows.Forms.RadioButton optInch;
        private System.Windows.Forms.RadioButton optMM;
        private System.Windows.Forms.Label lblS;
        private System.Windows.Forms.GroupBox fraDimension;
        public RalneVo.Controls.EditBox txtS;
        public RalneVo.Controls.EditBox txtH;
        public RalneVo.Controls.EditBox txtL;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.Label lblL;
        private System.Windows.Forms.GroupBox fraField;
        private System.Windows.Forms.Label SaveMxPezzoOutTime;
        private System.Windows.Forms.Label lblLoadMxPezzoInTime;
        private System.Windows.Forms.Label lblLoadPieceInfoTime;
        private System.Windows.Forms.Label lblSaveMxPezzoOutTextTime;
        private System.Windows.Forms.Label lblArrangeTime;
        private System.Windows.Forms.Label lblCompileTime;
        private System.Windows.Forms.TextBox txtArrangeTime;
        private System.Windows.Forms.TextBox txtSaveMxPezzoOutTextTime;
        private System.Windows.Forms.Label lblOffsetX;
        private System.Windows.Forms.TextBox txtCompileTime;
        private System.Windows.Forms.TextBox txtSaveMxPezzoOutTime;
        private System.Windows.Forms.GroupBox fraOffset;
        public RalneVo.Controls.EditBox txtOffsetZ;
        public RalneVo.Controls.EditBox txtOffsetY;
        public RalneVo.Controls.EditBox txtOffsetX;
        private System.Windows.Forms.Label lblOffsetY;
        private System.Windows.Forms.Label lblOffsetZ;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.TextBox txtLoadMxPezzoInTime;
        private System.Windows.Forms.TextBox txtLoadPieceInfoTime;
        public System.Windows.Forms.CheckBox chkMirrorY;
        public System.Windows.Forms.CheckBox chkVices;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
                        optInch = new System.Windows.Forms.RadioButton();
            optMM = new System.Windows.Forms.RadioButton();
            lblS = new System.Windows.Forms.Label();
            fraDimension = new System.Windows.Forms.GroupBox();
            txtS = new RalneVo.Controls.EditBox();
            txtH = new RalneVo.Controls.EditBox();
            txtL = new RalneVo.Controls.EditBox();
            lblH = new System.Windows.Forms.Label();
            lblL = new System.Windows.Forms.Label();
            fraField = new System.Windows.Forms.GroupBox();
            optNormal = new System.Windows.Forms.RadioButton();
            optMirror = new System.Windows.Forms.RadioButton();
            cmbField = new System.Windows.Forms.ComboBox();
            SaveMxPezzoOutTime = new System.Windows.Forms.Label();
            lblLoadMxPezzoInTime = new System.Windows.Forms.Label();
            lblLoadPieceInfoTime = new System.Windows.Forms.Label();
            lblSaveMxPezzoOutTextTime = new System.Windows.Forms.Label();
            lblArrangeTime = new System.Windows.Forms.Label();
            lblCompileTime = new System.Windows.Forms.Label();
            txtArrangeTime = new System.Windows.Forms.TextBox();
            txtSaveMxPezzoOutTextTime = new System.Windows.Forms.TextBox();
            lblOffsetX = new System.Windows.Forms.Label();
            txtCompileTime = new System.Windows.Forms.TextBox();
            txtSaveMxPezzoOutTime = new System.Windows.Forms.TextBox();
            fraOffset = new System.Windows.Forms.GroupBox();
            txtOffsetZ = new RalneVo.Controls.EditBox();
            txtOffsetY = new RalneVo.Controls.EditBox();
            txtOffsetX = new RalneVo.Controls.EditBox();
            lblOffsetY = new System.Windows.Forms.Label();
            lblOffsetZ = new System.Windows.Forms.Label();
            cmdOk = new System.Windows.Forms.Button();
            cmdCancel = new System.Windows.Forms.Button();
            txtLoadMxPezzoInTime = new System.Windows.Forms.TextBox();
            txtLoadPieceInfoTime = new System.Windows.Forms.TextBox();
            chkMirrorY = new System.Windows.Forms.CheckBox();
            chkVices = new System.Windows.Forms.CheckBox();
            fraDimension.SuspendLayout();
            fraField.SuspendLayout();
            fraOffset.SuspendLayout();
            SuspendLayout();
            //
            // optInch
            //
            optInch.BackColor = System.Drawing.SystemColors.Control;
            optInch.Cursor = System.Windows.Forms.Cursors.Default;
            optInch.Enabled = false;
            optInch.ForeColor = System.Drawing.SystemColors.ControlText;
            optInch.Location = new System.Drawing.Point(179, 39);
            optInch.Margin = new System.Windows.Forms.Padding(4);
            optInch.Name = "optInch";
            optInch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            optInch.Size = new System.Drawing.Size(87, 21);
            optInch.TabIndex = 40;
            optInch.TabStop = true;
            optInch.Text = "INCH";
            optInch.UseVisualStyleBackColor = false;
            //
            // optMM
            //
            optMM.BackColor = System.Drawing.SystemColors.Control;
            optMM.Checked = true;
            optMM.Cursor = System.Windows.Forms.Cursors.Default;
            optMM.Enabled = false;
            optMM.ForeColor = System.Drawing.SystemColors.ControlText;
            optMM.Location = new System.Drawing.Point(179, 20);
            optMM.Margin = new System.Windows.Forms.Padding(4);
            optMM.Name = "optMM";
            optMM.RightToLeft = System.Windows.Forms.RightToLeft.No;
            optMM.Size = new System.Drawing.Size(87, 21);
            optMM.TabIndex = 39;
            optMM.TabStop = true;
            optMM.Text = "MM";
            optMM.UseVisualStyleBackColor = false;
            //
            // lblS
            //
            lblS.BackColor = System.Drawing.SystemColors.Control;
            lblS.Cursor = System.Windows.Forms.Cursors.Default;
            lblS.ForeColor = System.Drawing.SystemColors.ControlText;
            lblS.Location = new System.Drawing.Point(8, 69);
            lblS.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblS.Name = "lblS";
            lblS.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblS.Size = new System.Drawing.Size(76, 21);
            lblS.TabIndex = 7;
            lblS.Text = "De&pt:";
            //
            // fraDimension
            //
            fraDimension.BackColor = System.Drawing.SystemColors.Control;
            fraDimension.Controls.Add(txtS);
            fraDimension.Controls.Add(txtH);
            fraDimension.Controls.Add(txtL);
            fraDimension.Controls.Add(optInch);
            fraDimension.Controls.Add(optMM);
            fraDimension.Controls.Add(lblS);
            fraDimension.Controls.Add(lblH);
            fraDimension.Controls.Add(lblL);
            fraDimension.ForeColor = System.Drawing.SystemColors.ControlText;
            fraDimension.Location = new System.Drawing.Point(157, 4);
            fraDimension.Margin = new System.Windows.Forms.Padding(4);
            fraDimension.Name = "fraDimension";
            fraDimension.Padding = new System.Windows.Forms.Padding(4);
            fraDimension.RightToLeft = System.Windows.Forms.RightToLeft.No;
            fraDimension.Size = new System.Drawing.Size(268, 100);
            fraDimension.TabIndex = 50;
            fraDimension.TabStop = false;
            fraDimension.Text = "Panel Dimensions";
            //
            // txtS
            //
            txtS.Location = new System.Drawing.Point(64, 69);
            txtS.Margin = new System.Windows.Forms.Padding(4);
            txtS.Name = "txtS";
            txtS.Size = new System.Drawing.Size(105, 20);
            txtS.TabIndex = 43;
            //
            // txtH
            //
            txtH.Location = new System.Drawing.Point(64, 46);
            txtH.Margin = new System.Windows.Forms.Padding(4);
            txtH.Name = "txtH";
            txtH.Size = new System.Drawing.Size(105, 20);

            txtH.TabIndex = 42;
            //
            // txtL
            //
            txtL.Location = new System.Drawing.Point(64, 20);
            txtL.Margin = new System.Windows.Forms.Padding(4);
            txtL.Name = "txtL";
            txtL.Size = new System.Drawing.Size(105, 20);

            txtL.TabIndex = 41;
            //
            // lblH
            //
            lblH.BackColor = System.Drawing.SystemColors.Control;
            lblH.Cursor = System.Windows.Forms.Cursors.Default;
            lblH.ForeColor = System.Drawing.SystemColors.ControlText;
            lblH.Location = new System.Drawing.Point(8, 48);
            lblH.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblH.Name = "lblH";
            lblH.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblH.Size = new System.Drawing.Size(76, 21);
            lblH.TabIndex = 6;
            lblH.Text = "&Height:";
            //
            // lblL
            //
            lblL.BackColor = System.Drawing.SystemColors.Control;
            lblL.Cursor = System.Windows.Forms.Cursors.Default;
            lblL.ForeColor = System.Drawing.SystemColors.ControlText;
            lblL.Location = new System.Drawing.Point(8, 21);
            lblL.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblL.Name = "lblL";
            lblL.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblL.Size = new System.Drawing.Size(76, 21);
            lblL.TabIndex = 5;
            lblL.Text = "&Length:";
            //
            // fraField
            //
            fraField.BackColor = System.Drawing.SystemColors.Control;
            fraField.Controls.Add(optNormal);
            fraField.Controls.Add(optMirror);
            fraField.Controls.Add(cmbField);
            fraField.ForeColor = System.Drawing.SystemColors.ControlText;
            fraField.Location = new System.Drawing.Point(8, 4);
            fraField.Margin = new System.Windows.Forms.Padding(4);
            fraField.Name = "fraField";
            fraField.Padding = new System.Windows.Forms.Padding(4);
            fraField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            fraField.Size = new System.Drawing.Size(140, 100);
            fraField.TabIndex = 49;
            fraField.TabStop = false;
            fraField.Text = "Execution Area";
            //
            // optNormal
            //
            optNormal.BackColor = System.Drawing.SystemColors.Control;
            optNormal.Checked = true;
            optNormal.Cursor = System.Windows.Forms.Cursors.Default;
            optNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            optNormal.Location = new System.Drawing.Point(11, 49);
            optNormal.Margin = new System.Windows.Forms.Padding(4);
            optNormal.Name = "optNormal";
            optNormal.RightToLeft = System.Windows.Forms.RightToLeft.No;
            optNormal.Size = new System.Drawing.Size(97, 21);
            optNormal.TabIndex = 2;
            optNormal.TabStop = true;
            optNormal.Text = "Normal";
            optNormal.UseVisualStyleBackColor = false;
            //
            // optMirror
            //
            optMirror.BackColor = System.Drawing.SystemColors.Control;
            optMirror.Cursor = System.Windows.Forms.Cursors.Default;
            optMirror.ForeColor = System.Drawing.SystemColors.ControlText;
            optMirror.Location = new System.Drawing.Point(11, 69);
            optMirror.Margin = new System.Windows.Forms.Padding(4);
            optMirror.Name = "optMirror";
            optMirror.RightToLeft = System.Windows.Forms.RightToLeft.No;
            optMirror.Size = new System.Drawing.Size(87, 21);
            optMirror.TabIndex = 3;
            optMirror.TabStop = true;
            optMirror.Text = "Mirror";
            optMirror.UseVisualStyleBackColor = false;
            //
            // cmbField
            //
            cmbField.BackColor = System.Drawing.SystemColors.Window;
            cmbField.Cursor = System.Windows.Forms.Cursors.Default;
            cmbField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbField.ForeColor = System.Drawing.SystemColors.WindowText;
            cmbField.Items.AddRange(new object[] { "N", "M", "S", "A", "T", "R", "N1", "M1", "S1", "A1", "T1", "R1", "N/", "M/", "S/", "A/", "T/", "R/", "N1/", "M1/", "S1/", "A1/", "T1/", "R1/", "N/0", "M/0", "S/0", "A/0", "T/0", "R/0", "N/1", "M/1", "S/1", "A/1", "T/1", "R/1" });
            cmbField.Location = new System.Drawing.Point(11, 20);
            cmbField.Margin = new System.Windows.Forms.Padding(4);
            cmbField.Name = "cmbField";
            cmbField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmbField.Size = new System.Drawing.Size(96, 21);
            cmbField.TabIndex = 1;
            cmbField.SelectedIndexChanged += new System.EventHandler(cmbField_SelectedIndexChanged);
            //
            // SaveMxPezzoOutTime
            //
            SaveMxPezzoOutTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            SaveMxPezzoOutTime.BackColor = System.Drawing.SystemColors.Control;
            SaveMxPezzoOutTime.Cursor = System.Windows.Forms.Cursors.Default;
            SaveMxPezzoOutTime.ForeColor = System.Drawing.SystemColors.ControlText;
            SaveMxPezzoOutTime.Location = new System.Drawing.Point(328, 147);
            SaveMxPezzoOutTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            SaveMxPezzoOutTime.Name = "SaveMxPezzoOutTime";
            SaveMxPezzoOutTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            SaveMxPezzoOutTime.Size = new System.Drawing.Size(225, 21);
            SaveMxPezzoOutTime.TabIndex = 64;
            SaveMxPezzoOutTime.Text = "SaveMxPezzoOut Time (ms):";
            //
            // lblLoadMxPezzoInTime
            //
            lblLoadMxPezzoInTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblLoadMxPezzoInTime.BackColor = System.Drawing.SystemColors.Control;
            lblLoadMxPezzoInTime.Cursor = System.Windows.Forms.Cursors.Default;
            lblLoadMxPezzoInTime.ForeColor = System.Drawing.SystemColors.ControlText;
            lblLoadMxPezzoInTime.Location = new System.Drawing.Point(8, 172);
            lblLoadMxPezzoInTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLoadMxPezzoInTime.Name = "lblLoadMxPezzoInTime";
            lblLoadMxPezzoInTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblLoadMxPezzoInTime.Size = new System.Drawing.Size(225, 21);
            lblLoadMxPezzoInTime.TabIndex = 54;
            lblLoadMxPezzoInTime.Text = "LoadMxPezzoIn Time (ms):";
            //
            // lblLoadPieceInfoTime
            //
            lblLoadPieceInfoTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblLoadPieceInfoTime.BackColor = System.Drawing.SystemColors.Control;
            lblLoadPieceInfoTime.Cursor = System.Windows.Forms.Cursors.Default;
            lblLoadPieceInfoTime.ForeColor = System.Drawing.SystemColors.ControlText;
            lblLoadPieceInfoTime.Location = new System.Drawing.Point(8, 147);
            lblLoadPieceInfoTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLoadPieceInfoTime.Name = "lblLoadPieceInfoTime";
            lblLoadPieceInfoTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblLoadPieceInfoTime.Size = new System.Drawing.Size(225, 21);
            lblLoadPieceInfoTime.TabIndex = 52;
            lblLoadPieceInfoTime.Text = "LoadPieceInfo Time (ms):";
            //
            // lblSaveMxPezzoOutTextTime
            //
            lblSaveMxPezzoOutTextTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblSaveMxPezzoOutTextTime.BackColor = System.Drawing.SystemColors.Control;
            lblSaveMxPezzoOutTextTime.Cursor = System.Windows.Forms.Cursors.Default;
            lblSaveMxPezzoOutTextTime.ForeColor = System.Drawing.SystemColors.ControlText;
            lblSaveMxPezzoOutTextTime.Location = new System.Drawing.Point(328, 172);
            lblSaveMxPezzoOutTextTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblSaveMxPezzoOutTextTime.Name = "lblSaveMxPezzoOutTextTime";
            lblSaveMxPezzoOutTextTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblSaveMxPezzoOutTextTime.Size = new System.Drawing.Size(225, 21);
            lblSaveMxPezzoOutTextTime.TabIndex = 70;
            lblSaveMxPezzoOutTextTime.Text = "SaveMxPezzoOutText Time (ms):";
            //
            // lblArrangeTime
            //
            lblArrangeTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblArrangeTime.BackColor = System.Drawing.SystemColors.Control;
            lblArrangeTime.Cursor = System.Windows.Forms.Cursors.Default;
            lblArrangeTime.ForeColor = System.Drawing.SystemColors.ControlText;
            lblArrangeTime.Location = new System.Drawing.Point(8, 196);
            lblArrangeTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblArrangeTime.Name = "lblArrangeTime";
            lblArrangeTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblArrangeTime.Size = new System.Drawing.Size(225, 21);
            lblArrangeTime.TabIndex = 68;
            lblArrangeTime.Text = "Arrange Time (ms):";
            //
            // lblCompileTime
            //
            lblCompileTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblCompileTime.BackColor = System.Drawing.SystemColors.Control;
            lblCompileTime.Cursor = System.Windows.Forms.Cursors.Default;
            lblCompileTime.ForeColor = System.Drawing.SystemColors.ControlText;
            lblCompileTime.Location = new System.Drawing.Point(328, 196);
            lblCompileTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCompileTime.Name = "lblCompileTime";
            lblCompileTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblCompileTime.Size = new System.Drawing.Size(225, 21);
            lblCompileTime.TabIndex = 66;
            lblCompileTime.Text = "Compile Time (ms):";
            //
            // txtArrangeTime
            //
            txtArrangeTime.AcceptsReturn = true;
            txtArrangeTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtArrangeTime.BackColor = System.Drawing.SystemColors.Window;
            txtArrangeTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtArrangeTime.Enabled = false;
            txtArrangeTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtArrangeTime.Location = new System.Drawing.Point(232, 196);
            txtArrangeTime.Margin = new System.Windows.Forms.Padding(4);
            txtArrangeTime.MaxLength = 0;
            txtArrangeTime.Name = "txtArrangeTime";
            txtArrangeTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtArrangeTime.Size = new System.Drawing.Size(85, 20);
            txtArrangeTime.TabIndex = 67;
            txtArrangeTime.Text = "0";
            //
            // txtSaveMxPezzoOutTextTime
            //
            txtSaveMxPezzoOutTextTime.AcceptsReturn = true;
            txtSaveMxPezzoOutTextTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtSaveMxPezzoOutTextTime.BackColor = System.Drawing.SystemColors.Window;
            txtSaveMxPezzoOutTextTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtSaveMxPezzoOutTextTime.Enabled = false;
            txtSaveMxPezzoOutTextTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtSaveMxPezzoOutTextTime.Location = new System.Drawing.Point(552, 172);
            txtSaveMxPezzoOutTextTime.Margin = new System.Windows.Forms.Padding(4);
            txtSaveMxPezzoOutTextTime.MaxLength = 0;
            txtSaveMxPezzoOutTextTime.Name = "txtSaveMxPezzoOutTextTime";
            txtSaveMxPezzoOutTextTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtSaveMxPezzoOutTextTime.Size = new System.Drawing.Size(85, 20);
            txtSaveMxPezzoOutTextTime.TabIndex = 69;
            txtSaveMxPezzoOutTextTime.Text = "0";
            //
            // lblOffsetX
            //
            lblOffsetX.BackColor = System.Drawing.SystemColors.Control;
            lblOffsetX.Cursor = System.Windows.Forms.Cursors.Default;
            lblOffsetX.ForeColor = System.Drawing.SystemColors.ControlText;
            lblOffsetX.Location = new System.Drawing.Point(11, 20);
            lblOffsetX.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblOffsetX.Name = "lblOffsetX";
            lblOffsetX.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblOffsetX.Size = new System.Drawing.Size(76, 21);
            lblOffsetX.TabIndex = 9;
            lblOffsetX.Text = "Offset &X:";
            //
            // txtCompileTime
            //
            txtCompileTime.AcceptsReturn = true;
            txtCompileTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtCompileTime.BackColor = System.Drawing.SystemColors.Window;
            txtCompileTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtCompileTime.Enabled = false;
            txtCompileTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtCompileTime.Location = new System.Drawing.Point(552, 196);
            txtCompileTime.Margin = new System.Windows.Forms.Padding(4);
            txtCompileTime.MaxLength = 0;
            txtCompileTime.Name = "txtCompileTime";
            txtCompileTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtCompileTime.Size = new System.Drawing.Size(85, 20);
            txtCompileTime.TabIndex = 65;
            txtCompileTime.Text = "0";
            //
            // txtSaveMxPezzoOutTime
            //
            txtSaveMxPezzoOutTime.AcceptsReturn = true;
            txtSaveMxPezzoOutTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtSaveMxPezzoOutTime.BackColor = System.Drawing.SystemColors.Window;
            txtSaveMxPezzoOutTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtSaveMxPezzoOutTime.Enabled = false;
            txtSaveMxPezzoOutTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtSaveMxPezzoOutTime.Location = new System.Drawing.Point(552, 147);
            txtSaveMxPezzoOutTime.Margin = new System.Windows.Forms.Padding(4);
            txtSaveMxPezzoOutTime.MaxLength = 0;
            txtSaveMxPezzoOutTime.Name = "txtSaveMxPezzoOutTime";
            txtSaveMxPezzoOutTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtSaveMxPezzoOutTime.Size = new System.Drawing.Size(85, 20);
            txtSaveMxPezzoOutTime.TabIndex = 63;
            txtSaveMxPezzoOutTime.Text = "0";
            //
            // fraOffset
            //
            fraOffset.BackColor = System.Drawing.SystemColors.Control;
            fraOffset.Controls.Add(txtOffsetZ);
            fraOffset.Controls.Add(txtOffsetY);
            fraOffset.Controls.Add(txtOffsetX);
            fraOffset.Controls.Add(lblOffsetX);
            fraOffset.Controls.Add(lblOffsetY);
            fraOffset.Controls.Add(lblOffsetZ);
            fraOffset.ForeColor = System.Drawing.SystemColors.ControlText;
            fraOffset.Location = new System.Drawing.Point(435, 4);
            fraOffset.Margin = new System.Windows.Forms.Padding(4);
            fraOffset.Name = "fraOffset";
            fraOffset.Padding = new System.Windows.Forms.Padding(4);
            fraOffset.RightToLeft = System.Windows.Forms.RightToLeft.No;
            fraOffset.Size = new System.Drawing.Size(204, 100);
            fraOffset.TabIndex = 51;
            fraOffset.TabStop = false;
            fraOffset.Text = "Panel Offset";
            //
            // txtOffsetZ
            //
            txtOffsetZ.Location = new System.Drawing.Point(72, 64);
            txtOffsetZ.Margin = new System.Windows.Forms.Padding(4);
            txtOffsetZ.Name = "txtOffsetZ";
            txtOffsetZ.Size = new System.Drawing.Size(105, 20);
            txtOffsetZ.TabIndex = 44;
            //
            // txtOffsetY
            //
            txtOffsetY.Location = new System.Drawing.Point(72, 38);
            txtOffsetY.Margin = new System.Windows.Forms.Padding(4);
            txtOffsetY.Name = "txtOffsetY";
            txtOffsetY.Size = new System.Drawing.Size(105, 20);
            txtOffsetY.TabIndex = 43;
            //
            // txtOffsetX
            //
            txtOffsetX.Location = new System.Drawing.Point(72, 16);
            txtOffsetX.Margin = new System.Windows.Forms.Padding(4);
            txtOffsetX.Name = "txtOffsetX";
            txtOffsetX.Size = new System.Drawing.Size(105, 20);
            txtOffsetX.TabIndex = 42;
            //
            // lblOffsetY
            //
            lblOffsetY.BackColor = System.Drawing.SystemColors.Control;
            lblOffsetY.Cursor = System.Windows.Forms.Cursors.Default;
            lblOffsetY.ForeColor = System.Drawing.SystemColors.ControlText;
            lblOffsetY.Location = new System.Drawing.Point(11, 44);
            lblOffsetY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblOffsetY.Name = "lblOffsetY";
            lblOffsetY.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblOffsetY.Size = new System.Drawing.Size(76, 21);
            lblOffsetY.TabIndex = 10;
            lblOffsetY.Text = "Offset &Y:";
            //
            // lblOffsetZ
            //
            lblOffsetZ.BackColor = System.Drawing.SystemColors.Control;
            lblOffsetZ.Cursor = System.Windows.Forms.Cursors.Default;
            lblOffsetZ.ForeColor = System.Drawing.SystemColors.ControlText;
            lblOffsetZ.Location = new System.Drawing.Point(11, 66);
            lblOffsetZ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblOffsetZ.Name = "lblOffsetZ";
            lblOffsetZ.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblOffsetZ.Size = new System.Drawing.Size(76, 21);
            lblOffsetZ.TabIndex = 11;
            lblOffsetZ.Text = "Offset &Z:";
            //
            // cmdOk
            //
            cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cmdOk.BackColor = System.Drawing.SystemColors.Control;
            cmdOk.Cursor = System.Windows.Forms.Cursors.Default;
            cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdOk.Location = new System.Drawing.Point(415, 224);
            cmdOk.Margin = new System.Windows.Forms.Padding(4);
            cmdOk.Name = "cmdOk";
            cmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdOk.Size = new System.Drawing.Size(108, 31);
            cmdOk.TabIndex = 61;
            cmdOk.Text = "&OK";
            cmdOk.UseVisualStyleBackColor = false;
            cmdOk.Click += new System.EventHandler(cmdOk_Click);
            //
            // cmdCancel
            //
            cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdCancel.Location = new System.Drawing.Point(531, 224);
            cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdCancel.Size = new System.Drawing.Size(108, 31);
            cmdCancel.TabIndex = 62;
            cmdCancel.Text = "&Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            //
            // txtLoadMxPezzoInTime
            //
            txtLoadMxPezzoInTime.AcceptsReturn = true;
            txtLoadMxPezzoInTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtLoadMxPezzoInTime.BackColor = System.Drawing.SystemColors.Window;
            txtLoadMxPezzoInTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtLoadMxPezzoInTime.Enabled = false;
            txtLoadMxPezzoInTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtLoadMxPezzoInTime.Location = new System.Drawing.Point(232, 172);
            txtLoadMxPezzoInTime.Margin = new System.Windows.Forms.Padding(4);
            txtLoadMxPezzoInTime.MaxLength = 0;
            txtLoadMxPezzoInTime.Name = "txtLoadMxPezzoInTime";
            txtLoadMxPezzoInTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtLoadMxPezzoInTime.Size = new System.Drawing.Size(85, 20);
            txtLoadMxPezzoInTime.TabIndex = 55;
            txtLoadMxPezzoInTime.Text = "0";
            //
            // txtLoadPieceInfoTime
            //
            txtLoadPieceInfoTime.AcceptsReturn = true;
            txtLoadPieceInfoTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtLoadPieceInfoTime.BackColor = System.Drawing.SystemColors.Window;
            txtLoadPieceInfoTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtLoadPieceInfoTime.Enabled = false;
            txtLoadPieceInfoTime.ForeColor = System.Drawing.SystemColors.WindowText;
            txtLoadPieceInfoTime.Location = new System.Drawing.Point(232, 147);
            txtLoadPieceInfoTime.Margin = new System.Windows.Forms.Padding(4);
            txtLoadPieceInfoTime.MaxLength = 0;
            txtLoadPieceInfoTime.Name = "txtLoadPieceInfoTime";
            txtLoadPieceInfoTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtLoadPieceInfoTime.Size = new System.Drawing.Size(85, 20);
            txtLoadPieceInfoTime.TabIndex = 53;
            txtLoadPieceInfoTime.Text = "0";
            //
            // chkMirrorY
            //
            chkMirrorY.AutoSize = true;
            chkMirrorY.Location = new System.Drawing.Point(18, 111);
            chkMirrorY.Name = "chkMirrorY";
            chkMirrorY.Size = new System.Drawing.Size(98, 17);
            chkMirrorY.TabIndex = 71;
            chkMirrorY.Text = "Enable Mirror Y";
            chkMirrorY.UseVisualStyleBackColor = true;
            //
            // chkVices
            //
            chkVices.AutoSize = true;
            chkVices.Location = new System.Drawing.Point(168, 111);
            chkVices.Name = "chkVices";
            chkVices.Size = new System.Drawing.Size(90, 17);
            chkVices.TabIndex = 72;
            chkVices.Text = "Vices (Locks)";
            chkVices.UseVisualStyleBackColor = true;
            //
            // OptionsForm
            //
            AcceptButton = cmdOk;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(641, 258);
            ControlBox = false;
            Controls.Add(chkVices);
            Controls.Add(chkMirrorY);
            Controls.Add(fraDimension);
            Controls.Add(fraField);
            Controls.Add(SaveMxPezzoOutTime);
            Controls.Add(lblLoadMxPezzoInTime);
            Controls.Add(lblLoadPieceInfoTime);
            Controls.Add(lblSaveMxPezzoOutTextTime);
            Controls.Add(lblArrangeTime);
            Controls.Add(lblCompileTime);
            Controls.Add(txtArrangeTime);
            Controls.Add(txtSaveMxPezzoOutTextTime);
            Controls.Add(txtCompileTime);
            Controls.Add(txtSaveMxPezzoOutTime);
            Controls.Add(fraOffset);
            Controls.Add(cmdOk);
            Controls.Add(cmdCancel);
            Controls.Add(txtLoadMxPezzoInTime);
            Controls.Add(txtLoadPieceInfoTime);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Margin = new System.Windows.Forms.Padding(4);
            Name = "OptionsForm";
            Text = "Options";
            Load += new System.EventHandler(OptionsForm_Load);
            fraDimension.ResumeLayout(false);
            fraDimension.PerformLayout();
            fraField.ResumeLayout(false);
            fraOffset.ResumeLayout(false);
            fraOffset.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
