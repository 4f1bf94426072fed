namespace BeamBoard
{
    partial class Manutenzione
    {
        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Il contenuto del metodo va modificato
        /// con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnTastiManR1C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR1C7 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR2C7 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR3C7 = new DevComponents.DotNetBar.ButtonX();
            this.panel = new System.Windows.Forms.Panel();
            this.btnTastiManR4C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR4C7 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C7 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR5C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR6C7 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C2 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C1 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C6 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C3 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C5 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C4 = new DevComponents.DotNetBar.ButtonX();
            this.btnTastiManR7C7 = new DevComponents.DotNetBar.ButtonX();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTastiManR1C1
            // 
            this.btnTastiManR1C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C1.Enabled = false;
            this.btnTastiManR1C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C1.Location = new System.Drawing.Point(20, 25);
            this.btnTastiManR1C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C1.Name = "btnTastiManR1C1";
            this.btnTastiManR1C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C1.TabIndex = 1;
            this.btnTastiManR1C1.Tag = "1";
            this.btnTastiManR1C1.Text = "MAN_R1_C1";
            this.btnTastiManR1C1.Visible = false;
            this.btnTastiManR1C1.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Click_1);
            // 
            // btnTastiManR1C2
            // 
            this.btnTastiManR1C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C2.Enabled = false;
            this.btnTastiManR1C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C2.Location = new System.Drawing.Point(185, 25);
            this.btnTastiManR1C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C2.Name = "btnTastiManR1C2";
            this.btnTastiManR1C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C2.TabIndex = 2;
            this.btnTastiManR1C2.Tag = "2";
            this.btnTastiManR1C2.Text = "MAN_R1_C2";
            this.btnTastiManR1C2.Visible = false;
            this.btnTastiManR1C2.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Click_1);
            // 
            // btnTastiManR1C3
            // 
            this.btnTastiManR1C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C3.Enabled = false;
            this.btnTastiManR1C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C3.Location = new System.Drawing.Point(350, 25);
            this.btnTastiManR1C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C3.Name = "btnTastiManR1C3";
            this.btnTastiManR1C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C3.TabIndex = 3;
            this.btnTastiManR1C3.Tag = "3";
            this.btnTastiManR1C3.Text = "MAN_R1_C3";
            this.btnTastiManR1C3.Visible = false;
            this.btnTastiManR1C3.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Click_1);
            // 
            // btnTastiManR2C1
            // 
            this.btnTastiManR2C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C1.Enabled = false;
            this.btnTastiManR2C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C1.Location = new System.Drawing.Point(20, 100);
            this.btnTastiManR2C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C1.Name = "btnTastiManR2C1";
            this.btnTastiManR2C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C1.TabIndex = 7;
            this.btnTastiManR2C1.Tag = "7";
            this.btnTastiManR2C1.Text = "MAN_R2_C1";
            this.btnTastiManR2C1.Visible = false;
            this.btnTastiManR2C1.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Click_1);
            // 
            // btnTastiManR2C3
            // 
            this.btnTastiManR2C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C3.Enabled = false;
            this.btnTastiManR2C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C3.Location = new System.Drawing.Point(350, 100);
            this.btnTastiManR2C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C3.Name = "btnTastiManR2C3";
            this.btnTastiManR2C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C3.TabIndex = 9;
            this.btnTastiManR2C3.Tag = "9";
            this.btnTastiManR2C3.Text = "MAN_R2_C3";
            this.btnTastiManR2C3.Visible = false;
            this.btnTastiManR2C3.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Click_1);
            // 
            // btnTastiManR2C2
            // 
            this.btnTastiManR2C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C2.Enabled = false;
            this.btnTastiManR2C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C2.Location = new System.Drawing.Point(185, 100);
            this.btnTastiManR2C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C2.Name = "btnTastiManR2C2";
            this.btnTastiManR2C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C2.TabIndex = 8;
            this.btnTastiManR2C2.Tag = "8";
            this.btnTastiManR2C2.Text = "MAN_R2_C2";
            this.btnTastiManR2C2.Visible = false;
            this.btnTastiManR2C2.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Click_1);
            // 
            // btnTastiManR3C3
            // 
            this.btnTastiManR3C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C3.Enabled = false;
            this.btnTastiManR3C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C3.Location = new System.Drawing.Point(350, 175);
            this.btnTastiManR3C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C3.Name = "btnTastiManR3C3";
            this.btnTastiManR3C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C3.TabIndex = 14;
            this.btnTastiManR3C3.Tag = "14";
            this.btnTastiManR3C3.Text = "MAN_R3_C3";
            this.btnTastiManR3C3.Visible = false;
            this.btnTastiManR3C3.Click += new System.EventHandler(this.btnTastiFunP1R1F3_Click_1);
            this.btnTastiManR3C3.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragDrop);
            this.btnTastiManR3C3.DragEnter += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragEnter);
            this.btnTastiManR3C3.DragOver += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragOver);
            this.btnTastiManR3C3.DragLeave += new System.EventHandler(this.btnTastiFunP1R1F3_DragLeave);
            // 
            // btnTastiManR3C1
            // 
            this.btnTastiManR3C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C1.Enabled = false;
            this.btnTastiManR3C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C1.Location = new System.Drawing.Point(20, 175);
            this.btnTastiManR3C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C1.Name = "btnTastiManR3C1";
            this.btnTastiManR3C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C1.TabIndex = 12;
            this.btnTastiManR3C1.Tag = "12";
            this.btnTastiManR3C1.Text = "MAN_R3_C1";
            this.btnTastiManR3C1.Visible = false;
            this.btnTastiManR3C1.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Click_1);
            // 
            // btnTastiManR3C2
            // 
            this.btnTastiManR3C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C2.Enabled = false;
            this.btnTastiManR3C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C2.Location = new System.Drawing.Point(185, 175);
            this.btnTastiManR3C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C2.Name = "btnTastiManR3C2";
            this.btnTastiManR3C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C2.TabIndex = 13;
            this.btnTastiManR3C2.Tag = "13";
            this.btnTastiManR3C2.Text = "MAN_R3_C2";
            this.btnTastiManR3C2.Visible = false;
            this.btnTastiManR3C2.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Click_1);
            // 
            // btnTastiManR1C4
            // 
            this.btnTastiManR1C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C4.Enabled = false;
            this.btnTastiManR1C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C4.Location = new System.Drawing.Point(515, 25);
            this.btnTastiManR1C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C4.Name = "btnTastiManR1C4";
            this.btnTastiManR1C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C4.TabIndex = 4;
            this.btnTastiManR1C4.Tag = "4";
            this.btnTastiManR1C4.Text = "MAN_R1_C4";
            this.btnTastiManR1C4.Visible = false;
            this.btnTastiManR1C4.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Click_1);
            // 
            // btnTastiManR2C4
            // 
            this.btnTastiManR2C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C4.Enabled = false;
            this.btnTastiManR2C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C4.Location = new System.Drawing.Point(515, 100);
            this.btnTastiManR2C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C4.Name = "btnTastiManR2C4";
            this.btnTastiManR2C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C4.TabIndex = 10;
            this.btnTastiManR2C4.Tag = "10";
            this.btnTastiManR2C4.Text = "MAN_R2_C4";
            this.btnTastiManR2C4.Visible = false;
            this.btnTastiManR2C4.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Click_1);
            // 
            // btnTastiManR3C4
            // 
            this.btnTastiManR3C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C4.Enabled = false;
            this.btnTastiManR3C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C4.Location = new System.Drawing.Point(515, 175);
            this.btnTastiManR3C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C4.Name = "btnTastiManR3C4";
            this.btnTastiManR3C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C4.TabIndex = 15;
            this.btnTastiManR3C4.Tag = "15";
            this.btnTastiManR3C4.Text = "MAN_R3_C4";
            this.btnTastiManR3C4.Visible = false;
            this.btnTastiManR3C4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Click_1);
            // 
            // btnTastiManR1C5
            // 
            this.btnTastiManR1C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C5.Enabled = false;
            this.btnTastiManR1C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C5.Location = new System.Drawing.Point(680, 25);
            this.btnTastiManR1C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C5.Name = "btnTastiManR1C5";
            this.btnTastiManR1C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C5.TabIndex = 5;
            this.btnTastiManR1C5.Tag = "5";
            this.btnTastiManR1C5.Text = "MAN_R1_C5";
            this.btnTastiManR1C5.Visible = false;
            this.btnTastiManR1C5.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Click_1);
            // 
            // btnTastiManR2C5
            // 
            this.btnTastiManR2C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C5.Enabled = false;
            this.btnTastiManR2C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C5.Location = new System.Drawing.Point(680, 100);
            this.btnTastiManR2C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C5.Name = "btnTastiManR2C5";
            this.btnTastiManR2C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C5.TabIndex = 11;
            this.btnTastiManR2C5.Tag = "11";
            this.btnTastiManR2C5.Text = "MAN_R2_C5";
            this.btnTastiManR2C5.Visible = false;
            this.btnTastiManR2C5.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Click_1);
            // 
            // btnTastiManR3C5
            // 
            this.btnTastiManR3C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C5.Enabled = false;
            this.btnTastiManR3C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C5.Location = new System.Drawing.Point(680, 175);
            this.btnTastiManR3C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C5.Name = "btnTastiManR3C5";
            this.btnTastiManR3C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C5.TabIndex = 32;
            this.btnTastiManR3C5.Tag = "15";
            this.btnTastiManR3C5.Text = "MAN_R3_C5";
            this.btnTastiManR3C5.Visible = false;
            this.btnTastiManR3C5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Click_1);
            // 
            // btnTastiManR1C6
            // 
            this.btnTastiManR1C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C6.Enabled = false;
            this.btnTastiManR1C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C6.Location = new System.Drawing.Point(845, 25);
            this.btnTastiManR1C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C6.Name = "btnTastiManR1C6";
            this.btnTastiManR1C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C6.TabIndex = 6;
            this.btnTastiManR1C6.Tag = "6";
            this.btnTastiManR1C6.Text = "MAN_R1_C6";
            this.btnTastiManR1C6.Visible = false;
            this.btnTastiManR1C6.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Click_1);
            // 
            // btnTastiManR2C6
            // 
            this.btnTastiManR2C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C6.Enabled = false;
            this.btnTastiManR2C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C6.Location = new System.Drawing.Point(845, 100);
            this.btnTastiManR2C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C6.Name = "btnTastiManR2C6";
            this.btnTastiManR2C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C6.TabIndex = 30;
            this.btnTastiManR2C6.Tag = "15";
            this.btnTastiManR2C6.Text = "MAN_R2_C6";
            this.btnTastiManR2C6.Visible = false;
            this.btnTastiManR2C6.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Click_1);
            // 
            // btnTastiManR3C6
            // 
            this.btnTastiManR3C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C6.Enabled = false;
            this.btnTastiManR3C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C6.Location = new System.Drawing.Point(845, 175);
            this.btnTastiManR3C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C6.Name = "btnTastiManR3C6";
            this.btnTastiManR3C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C6.TabIndex = 33;
            this.btnTastiManR3C6.Tag = "15";
            this.btnTastiManR3C6.Text = "MAN_R3_C6";
            this.btnTastiManR3C6.Visible = false;
            this.btnTastiManR3C6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Click_1);
            // 
            // btnTastiManR1C7
            // 
            this.btnTastiManR1C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR1C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR1C7.Enabled = false;
            this.btnTastiManR1C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR1C7.Location = new System.Drawing.Point(1010, 25);
            this.btnTastiManR1C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR1C7.Name = "btnTastiManR1C7";
            this.btnTastiManR1C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR1C7.TabIndex = 29;
            this.btnTastiManR1C7.Tag = "15";
            this.btnTastiManR1C7.Text = "MAN_R1_C7";
            this.btnTastiManR1C7.Visible = false;
            this.btnTastiManR1C7.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Click_1);
            // 
            // btnTastiManR2C7
            // 
            this.btnTastiManR2C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR2C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR2C7.Enabled = false;
            this.btnTastiManR2C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR2C7.Location = new System.Drawing.Point(1010, 100);
            this.btnTastiManR2C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR2C7.Name = "btnTastiManR2C7";
            this.btnTastiManR2C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR2C7.TabIndex = 31;
            this.btnTastiManR2C7.Tag = "15";
            this.btnTastiManR2C7.Text = "MAN_R2_C7";
            this.btnTastiManR2C7.Visible = false;
            this.btnTastiManR2C7.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Click_1);
            // 
            // btnTastiManR3C7
            // 
            this.btnTastiManR3C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR3C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR3C7.Enabled = false;
            this.btnTastiManR3C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR3C7.Location = new System.Drawing.Point(1010, 175);
            this.btnTastiManR3C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR3C7.Name = "btnTastiManR3C7";
            this.btnTastiManR3C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR3C7.TabIndex = 34;
            this.btnTastiManR3C7.Tag = "15";
            this.btnTastiManR3C7.Text = "MAN_R3_C7";
            this.btnTastiManR3C7.Visible = false;
            this.btnTastiManR3C7.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Click_1);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel.BackgroundImage = global::BeamBoard.Properties.Resources.manutenzione_programmata;
            this.panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel.Controls.Add(this.btnTastiManR7C7);
            this.panel.Controls.Add(this.btnTastiManR7C6);
            this.panel.Controls.Add(this.btnTastiManR7C5);
            this.panel.Controls.Add(this.btnTastiManR7C4);
            this.panel.Controls.Add(this.btnTastiManR7C3);
            this.panel.Controls.Add(this.btnTastiManR7C2);
            this.panel.Controls.Add(this.btnTastiManR7C1);
            this.panel.Controls.Add(this.btnTastiManR6C7);
            this.panel.Controls.Add(this.btnTastiManR6C6);
            this.panel.Controls.Add(this.btnTastiManR6C5);
            this.panel.Controls.Add(this.btnTastiManR6C4);
            this.panel.Controls.Add(this.btnTastiManR6C3);
            this.panel.Controls.Add(this.btnTastiManR6C2);
            this.panel.Controls.Add(this.btnTastiManR6C1);
            this.panel.Controls.Add(this.btnTastiManR5C7);
            this.panel.Controls.Add(this.btnTastiManR3C7);
            this.panel.Controls.Add(this.btnTastiManR3C6);
            this.panel.Controls.Add(this.btnTastiManR3C5);
            this.panel.Controls.Add(this.btnTastiManR2C7);
            this.panel.Controls.Add(this.btnTastiManR2C6);
            this.panel.Controls.Add(this.btnTastiManR1C7);
            this.panel.Controls.Add(this.btnTastiManR3C3);
            this.panel.Controls.Add(this.btnTastiManR2C1);
            this.panel.Controls.Add(this.btnTastiManR1C2);
            this.panel.Controls.Add(this.btnTastiManR1C3);
            this.panel.Controls.Add(this.btnTastiManR2C3);
            this.panel.Controls.Add(this.btnTastiManR1C4);
            this.panel.Controls.Add(this.btnTastiManR1C6);
            this.panel.Controls.Add(this.btnTastiManR1C1);
            this.panel.Controls.Add(this.btnTastiManR2C2);
            this.panel.Controls.Add(this.btnTastiManR1C5);
            this.panel.Controls.Add(this.btnTastiManR3C1);
            this.panel.Controls.Add(this.btnTastiManR4C1);
            this.panel.Controls.Add(this.btnTastiManR4C2);
            this.panel.Controls.Add(this.btnTastiManR4C3);
            this.panel.Controls.Add(this.btnTastiManR4C4);
            this.panel.Controls.Add(this.btnTastiManR3C2);
            this.panel.Controls.Add(this.btnTastiManR4C5);
            this.panel.Controls.Add(this.btnTastiManR3C4);
            this.panel.Controls.Add(this.btnTastiManR4C6);
            this.panel.Controls.Add(this.btnTastiManR5C1);
            this.panel.Controls.Add(this.btnTastiManR5C2);
            this.panel.Controls.Add(this.btnTastiManR4C7);
            this.panel.Controls.Add(this.btnTastiManR2C5);
            this.panel.Controls.Add(this.btnTastiManR2C4);
            this.panel.Controls.Add(this.btnTastiManR5C3);
            this.panel.Controls.Add(this.btnTastiManR5C4);
            this.panel.Controls.Add(this.btnTastiManR5C5);
            this.panel.Controls.Add(this.btnTastiManR5C6);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1204, 496);
            this.panel.TabIndex = 0;
            // 
            // btnTastiManR4C1
            // 
            this.btnTastiManR4C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C1.Enabled = false;
            this.btnTastiManR4C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C1.Location = new System.Drawing.Point(20, 250);
            this.btnTastiManR4C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C1.Name = "btnTastiManR4C1";
            this.btnTastiManR4C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C1.TabIndex = 16;
            this.btnTastiManR4C1.Tag = "16";
            this.btnTastiManR4C1.Text = "MAN_R4_C1";
            this.btnTastiManR4C1.Visible = false;
            this.btnTastiManR4C1.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Click_1);
            // 
            // btnTastiManR4C2
            // 
            this.btnTastiManR4C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C2.Enabled = false;
            this.btnTastiManR4C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C2.Location = new System.Drawing.Point(185, 250);
            this.btnTastiManR4C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C2.Name = "btnTastiManR4C2";
            this.btnTastiManR4C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C2.TabIndex = 17;
            this.btnTastiManR4C2.Tag = "17";
            this.btnTastiManR4C2.Text = "MAN_R4_C2";
            this.btnTastiManR4C2.Visible = false;
            this.btnTastiManR4C2.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Click_1);
            // 
            // btnTastiManR4C3
            // 
            this.btnTastiManR4C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C3.Enabled = false;
            this.btnTastiManR4C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C3.Location = new System.Drawing.Point(350, 250);
            this.btnTastiManR4C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C3.Name = "btnTastiManR4C3";
            this.btnTastiManR4C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C3.TabIndex = 18;
            this.btnTastiManR4C3.Tag = "18";
            this.btnTastiManR4C3.Text = "MAN_R4_C3";
            this.btnTastiManR4C3.Visible = false;
            this.btnTastiManR4C3.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Click_1);
            // 
            // btnTastiManR4C4
            // 
            this.btnTastiManR4C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C4.Enabled = false;
            this.btnTastiManR4C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C4.Location = new System.Drawing.Point(515, 250);
            this.btnTastiManR4C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C4.Name = "btnTastiManR4C4";
            this.btnTastiManR4C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C4.TabIndex = 19;
            this.btnTastiManR4C4.Tag = "19";
            this.btnTastiManR4C4.Text = "MAN_R4_C4";
            this.btnTastiManR4C4.Visible = false;
            this.btnTastiManR4C4.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Click_1);
            // 
            // btnTastiManR4C5
            // 
            this.btnTastiManR4C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C5.Enabled = false;
            this.btnTastiManR4C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C5.Location = new System.Drawing.Point(680, 250);
            this.btnTastiManR4C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C5.Name = "btnTastiManR4C5";
            this.btnTastiManR4C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C5.TabIndex = 20;
            this.btnTastiManR4C5.Tag = "20";
            this.btnTastiManR4C5.Text = "MAN_R4_C5";
            this.btnTastiManR4C5.Visible = false;
            this.btnTastiManR4C5.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Click_1);
            // 
            // btnTastiManR4C6
            // 
            this.btnTastiManR4C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C6.Enabled = false;
            this.btnTastiManR4C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C6.Location = new System.Drawing.Point(845, 250);
            this.btnTastiManR4C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C6.Name = "btnTastiManR4C6";
            this.btnTastiManR4C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C6.TabIndex = 21;
            this.btnTastiManR4C6.Tag = "21";
            this.btnTastiManR4C6.Text = "MAN_R4_C6";
            this.btnTastiManR4C6.Visible = false;
            this.btnTastiManR4C6.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Click_1);
            // 
            // btnTastiManR5C1
            // 
            this.btnTastiManR5C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C1.Enabled = false;
            this.btnTastiManR5C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C1.Location = new System.Drawing.Point(20, 325);
            this.btnTastiManR5C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C1.Name = "btnTastiManR5C1";
            this.btnTastiManR5C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C1.TabIndex = 23;
            this.btnTastiManR5C1.Tag = "23";
            this.btnTastiManR5C1.Text = "MAN_R5_C1";
            this.btnTastiManR5C1.Visible = false;
            this.btnTastiManR5C1.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Click_1);
            // 
            // btnTastiManR5C2
            // 
            this.btnTastiManR5C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C2.Enabled = false;
            this.btnTastiManR5C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C2.Location = new System.Drawing.Point(185, 325);
            this.btnTastiManR5C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C2.Name = "btnTastiManR5C2";
            this.btnTastiManR5C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C2.TabIndex = 24;
            this.btnTastiManR5C2.Tag = "24";
            this.btnTastiManR5C2.Text = "MAN_R5_C2";
            this.btnTastiManR5C2.Visible = false;
            this.btnTastiManR5C2.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Click_1);
            // 
            // btnTastiManR4C7
            // 
            this.btnTastiManR4C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR4C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR4C7.Enabled = false;
            this.btnTastiManR4C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR4C7.Location = new System.Drawing.Point(1010, 250);
            this.btnTastiManR4C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR4C7.Name = "btnTastiManR4C7";
            this.btnTastiManR4C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR4C7.TabIndex = 22;
            this.btnTastiManR4C7.Tag = "22";
            this.btnTastiManR4C7.Text = "MAN_R4_C7";
            this.btnTastiManR4C7.Visible = false;
            this.btnTastiManR4C7.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Click_1);
            // 
            // btnTastiManR5C4
            // 
            this.btnTastiManR5C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C4.Enabled = false;
            this.btnTastiManR5C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C4.Location = new System.Drawing.Point(515, 325);
            this.btnTastiManR5C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C4.Name = "btnTastiManR5C4";
            this.btnTastiManR5C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C4.TabIndex = 26;
            this.btnTastiManR5C4.Tag = "26";
            this.btnTastiManR5C4.Text = "MAN_R5_C4";
            this.btnTastiManR5C4.Visible = false;
            this.btnTastiManR5C4.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Click_1);
            // 
            // btnTastiManR5C5
            // 
            this.btnTastiManR5C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C5.Enabled = false;
            this.btnTastiManR5C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C5.Location = new System.Drawing.Point(680, 325);
            this.btnTastiManR5C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C5.Name = "btnTastiManR5C5";
            this.btnTastiManR5C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C5.TabIndex = 27;
            this.btnTastiManR5C5.Tag = "27";
            this.btnTastiManR5C5.Text = "MAN_R5_C5";
            this.btnTastiManR5C5.Visible = false;
            this.btnTastiManR5C5.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Click_1);
            // 
            // btnTastiManR5C6
            // 
            this.btnTastiManR5C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C6.Enabled = false;
            this.btnTastiManR5C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C6.Location = new System.Drawing.Point(844, 325);
            this.btnTastiManR5C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C6.Name = "btnTastiManR5C6";
            this.btnTastiManR5C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C6.TabIndex = 28;
            this.btnTastiManR5C6.Tag = "28";
            this.btnTastiManR5C6.Text = "MAN_R5_C6";
            this.btnTastiManR5C6.Visible = false;
            this.btnTastiManR5C6.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Click_1);
            // 
            // btnTastiManR5C7
            // 
            this.btnTastiManR5C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C7.Enabled = false;
            this.btnTastiManR5C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C7.Location = new System.Drawing.Point(1010, 325);
            this.btnTastiManR5C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C7.Name = "btnTastiManR5C7";
            this.btnTastiManR5C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C7.TabIndex = 35;
            this.btnTastiManR5C7.Tag = "15";
            this.btnTastiManR5C7.Text = "MAN_R5_C7";
            this.btnTastiManR5C7.Visible = false;
            this.btnTastiManR5C7.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Click_1);
            // 
            // btnTastiManR5C3
            // 
            this.btnTastiManR5C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR5C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR5C3.Enabled = false;
            this.btnTastiManR5C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR5C3.Location = new System.Drawing.Point(350, 325);
            this.btnTastiManR5C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR5C3.Name = "btnTastiManR5C3";
            this.btnTastiManR5C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR5C3.TabIndex = 25;
            this.btnTastiManR5C3.Tag = "25";
            this.btnTastiManR5C3.Text = "MAN_R5_C3";
            this.btnTastiManR5C3.Visible = false;
            this.btnTastiManR5C3.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Click_1);
            // 
            // btnTastiManR6C1
            // 
            this.btnTastiManR6C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C1.Enabled = false;
            this.btnTastiManR6C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C1.Location = new System.Drawing.Point(20, 402);
            this.btnTastiManR6C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C1.Name = "btnTastiManR6C1";
            this.btnTastiManR6C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C1.TabIndex = 36;
            this.btnTastiManR6C1.Tag = "15";
            this.btnTastiManR6C1.Text = "MAN_R6_C1";
            this.btnTastiManR6C1.Visible = false;
            this.btnTastiManR6C1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Click_1);
            this.btnTastiManR6C1.CheckedChanged += new System.EventHandler(this.btnTastiManR6C1_CheckedChanged);
            // 
            // btnTastiManR6C2
            // 
            this.btnTastiManR6C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C2.Enabled = false;
            this.btnTastiManR6C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C2.Location = new System.Drawing.Point(185, 402);
            this.btnTastiManR6C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C2.Name = "btnTastiManR6C2";
            this.btnTastiManR6C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C2.TabIndex = 37;
            this.btnTastiManR6C2.Tag = "15";
            this.btnTastiManR6C2.Text = "MAN_R6_C2";
            this.btnTastiManR6C2.Visible = false;
            this.btnTastiManR6C2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Click_1);
            // 
            // btnTastiManR6C6
            // 
            this.btnTastiManR6C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C6.Enabled = false;
            this.btnTastiManR6C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C6.Location = new System.Drawing.Point(844, 402);
            this.btnTastiManR6C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C6.Name = "btnTastiManR6C6";
            this.btnTastiManR6C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C6.TabIndex = 41;
            this.btnTastiManR6C6.Tag = "15";
            this.btnTastiManR6C6.Text = "MAN_R6_C6";
            this.btnTastiManR6C6.Visible = false;
            this.btnTastiManR6C6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Click_1);
            // 
            // btnTastiManR6C3
            // 
            this.btnTastiManR6C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C3.Enabled = false;
            this.btnTastiManR6C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C3.Location = new System.Drawing.Point(350, 402);
            this.btnTastiManR6C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C3.Name = "btnTastiManR6C3";
            this.btnTastiManR6C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C3.TabIndex = 38;
            this.btnTastiManR6C3.Tag = "15";
            this.btnTastiManR6C3.Text = "MAN_R6_C3";
            this.btnTastiManR6C3.Visible = false;
            this.btnTastiManR6C3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Click_1);
            // 
            // btnTastiManR6C5
            // 
            this.btnTastiManR6C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C5.Enabled = false;
            this.btnTastiManR6C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C5.Location = new System.Drawing.Point(680, 402);
            this.btnTastiManR6C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C5.Name = "btnTastiManR6C5";
            this.btnTastiManR6C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C5.TabIndex = 40;
            this.btnTastiManR6C5.Tag = "15";
            this.btnTastiManR6C5.Text = "MAN_R6_C5";
            this.btnTastiManR6C5.Visible = false;
            this.btnTastiManR6C5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Click_1);
            // 
            // btnTastiManR6C4
            // 
            this.btnTastiManR6C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C4.Enabled = false;
            this.btnTastiManR6C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C4.Location = new System.Drawing.Point(515, 402);
            this.btnTastiManR6C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C4.Name = "btnTastiManR6C4";
            this.btnTastiManR6C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C4.TabIndex = 39;
            this.btnTastiManR6C4.Tag = "15";
            this.btnTastiManR6C4.Text = "MAN_R6_C4";
            this.btnTastiManR6C4.Visible = false;
            this.btnTastiManR6C4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Click_1);
            // 
            // btnTastiManR6C7
            // 
            this.btnTastiManR6C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR6C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR6C7.Enabled = false;
            this.btnTastiManR6C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR6C7.Location = new System.Drawing.Point(1010, 402);
            this.btnTastiManR6C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR6C7.Name = "btnTastiManR6C7";
            this.btnTastiManR6C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR6C7.TabIndex = 42;
            this.btnTastiManR6C7.Tag = "15";
            this.btnTastiManR6C7.Text = "MAN_R6_C7";
            this.btnTastiManR6C7.Visible = false;
            this.btnTastiManR6C7.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Click_1);
            // 
            // btnTastiManR7C2
            // 
            this.btnTastiManR7C2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C2.Enabled = false;
            this.btnTastiManR7C2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C2.Location = new System.Drawing.Point(185, 479);
            this.btnTastiManR7C2.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C2.Name = "btnTastiManR7C2";
            this.btnTastiManR7C2.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C2.TabIndex = 44;
            this.btnTastiManR7C2.Tag = "15";
            this.btnTastiManR7C2.Text = "MAN_R7_C2";
            this.btnTastiManR7C2.Visible = false;
            this.btnTastiManR7C2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Click_1);
            // 
            // btnTastiManR7C1
            // 
            this.btnTastiManR7C1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C1.Enabled = false;
            this.btnTastiManR7C1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C1.Location = new System.Drawing.Point(20, 479);
            this.btnTastiManR7C1.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C1.Name = "btnTastiManR7C1";
            this.btnTastiManR7C1.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C1.TabIndex = 43;
            this.btnTastiManR7C1.Tag = "15";
            this.btnTastiManR7C1.Text = "MAN_R7_C1";
            this.btnTastiManR7C1.Visible = false;
            this.btnTastiManR7C1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Click_1);
            // 
            // btnTastiManR7C6
            // 
            this.btnTastiManR7C6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C6.Enabled = false;
            this.btnTastiManR7C6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C6.Location = new System.Drawing.Point(845, 479);
            this.btnTastiManR7C6.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C6.Name = "btnTastiManR7C6";
            this.btnTastiManR7C6.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C6.TabIndex = 48;
            this.btnTastiManR7C6.Tag = "15";
            this.btnTastiManR7C6.Text = "MAN_R7_C6";
            this.btnTastiManR7C6.Visible = false;
            this.btnTastiManR7C6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Click_1);
            // 
            // btnTastiManR7C3
            // 
            this.btnTastiManR7C3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C3.Enabled = false;
            this.btnTastiManR7C3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C3.Location = new System.Drawing.Point(350, 479);
            this.btnTastiManR7C3.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C3.Name = "btnTastiManR7C3";
            this.btnTastiManR7C3.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C3.TabIndex = 45;
            this.btnTastiManR7C3.Tag = "15";
            this.btnTastiManR7C3.Text = "MAN_R7_C3";
            this.btnTastiManR7C3.Visible = false;
            this.btnTastiManR7C3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Click_1);
            // 
            // btnTastiManR7C5
            // 
            this.btnTastiManR7C5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C5.Enabled = false;
            this.btnTastiManR7C5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C5.Location = new System.Drawing.Point(680, 479);
            this.btnTastiManR7C5.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C5.Name = "btnTastiManR7C5";
            this.btnTastiManR7C5.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C5.TabIndex = 47;
            this.btnTastiManR7C5.Tag = "15";
            this.btnTastiManR7C5.Text = "MAN_R7_C5";
            this.btnTastiManR7C5.Visible = false;
            this.btnTastiManR7C5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Click_1);
            // 
            // btnTastiManR7C4
            // 
            this.btnTastiManR7C4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C4.Enabled = false;
            this.btnTastiManR7C4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C4.Location = new System.Drawing.Point(515, 479);
            this.btnTastiManR7C4.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C4.Name = "btnTastiManR7C4";
            this.btnTastiManR7C4.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C4.TabIndex = 46;
            this.btnTastiManR7C4.Tag = "15";
            this.btnTastiManR7C4.Text = "MAN_R7_C4";
            this.btnTastiManR7C4.Visible = false;
            this.btnTastiManR7C4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Click_1);
            // 
            // btnTastiManR7C7
            // 
            this.btnTastiManR7C7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiManR7C7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTastiManR7C7.Enabled = false;
            this.btnTastiManR7C7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTastiManR7C7.Location = new System.Drawing.Point(1010, 479);
            this.btnTastiManR7C7.Margin = new System.Windows.Forms.Padding(11);
            this.btnTastiManR7C7.Name = "btnTastiManR7C7";
            this.btnTastiManR7C7.Size = new System.Drawing.Size(155, 55);
            this.btnTastiManR7C7.TabIndex = 49;
            this.btnTastiManR7C7.Tag = "15";
            this.btnTastiManR7C7.Text = "MAN_R7_C7";
            this.btnTastiManR7C7.Visible = false;
            this.btnTastiManR7C7.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Click_1);
            // 
            // Manutenzione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.panel);
            this.Name = "Manutenzione";
            this.Size = new System.Drawing.Size(1204, 496);
            this.Load += new System.EventHandler(this.Manutenzione_Load);
            this.Resize += new System.EventHandler(this.Forzature_Resize);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
