using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class Forzature : System.Windows.Forms.UserControl
	{
		#region Component Designer generated code
		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.btnTastiFunNewP1R7F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R7F1 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R6F1 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R5F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R3F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R3F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R3F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R2F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R2F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R1F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F8 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R1F9 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F8 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R2F9 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R3F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R3F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R3F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R3F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunNewP1R3F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F5 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F6 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP1R4F7 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP2R1F2 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP2R1F3 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP2R1F4 = new DevComponents.DotNetBar.ButtonX();
			this.btnTastiFunP2R1F5 = new DevComponents.DotNetBar.ButtonX();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F7);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F6);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F5);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F4);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F3);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F2);
			this.panel.Controls.Add(this.btnTastiFunNewP1R7F1);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F7);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F6);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F5);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F4);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F3);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F2);
			this.panel.Controls.Add(this.btnTastiFunNewP1R6F1);
			this.panel.Controls.Add(this.btnTastiFunNewP1R5F7);
			this.panel.Controls.Add(this.btnTastiFunNewP1R3F7);
			this.panel.Controls.Add(this.btnTastiFunNewP1R3F6);
			this.panel.Controls.Add(this.btnTastiFunNewP1R3F5);
			this.panel.Controls.Add(this.btnTastiFunNewP1R2F7);
			this.panel.Controls.Add(this.btnTastiFunNewP1R2F6);
			this.panel.Controls.Add(this.btnTastiFunNewP1R1F7);
			this.panel.Controls.Add(this.btnTastiFunP1R1F3);
			this.panel.Controls.Add(this.btnTastiFunP1R1F5);
			this.panel.Controls.Add(this.btnTastiFunP1R1F6);
			this.panel.Controls.Add(this.btnTastiFunP1R1F7);
			this.panel.Controls.Add(this.btnTastiFunP1R1F8);
			this.panel.Controls.Add(this.btnTastiFunP1R1F9);
			this.panel.Controls.Add(this.btnTastiFunP1R2F2);
			this.panel.Controls.Add(this.btnTastiFunP1R2F3);
			this.panel.Controls.Add(this.btnTastiFunP1R2F4);
			this.panel.Controls.Add(this.btnTastiFunP1R2F5);
			this.panel.Controls.Add(this.btnTastiFunP1R2F6);
			this.panel.Controls.Add(this.btnTastiFunP1R2F8);
			this.panel.Controls.Add(this.btnTastiFunP1R2F9);
			this.panel.Controls.Add(this.btnTastiFunP1R3F2);
			this.panel.Controls.Add(this.btnTastiFunP1R3F3);
			this.panel.Controls.Add(this.btnTastiFunP1R3F4);
			this.panel.Controls.Add(this.btnTastiFunP1R3F5);
			this.panel.Controls.Add(this.btnTastiFunNewP1R3F4);
			this.panel.Controls.Add(this.btnTastiFunP1R4F2);
			this.panel.Controls.Add(this.btnTastiFunP1R4F3);
			this.panel.Controls.Add(this.btnTastiFunP1R4F4);
			this.panel.Controls.Add(this.btnTastiFunP1R4F5);
			this.panel.Controls.Add(this.btnTastiFunP1R4F6);
			this.panel.Controls.Add(this.btnTastiFunP1R4F7);
			this.panel.Controls.Add(this.btnTastiFunP2R1F2);
			this.panel.Controls.Add(this.btnTastiFunP2R1F3);
			this.panel.Controls.Add(this.btnTastiFunP2R1F4);
			this.panel.Controls.Add(this.btnTastiFunP2R1F5);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(1204, 496);
			this.panel.TabIndex = 0;
			// 
			// btnTastiFunNewP1R7F7
			// 
			this.btnTastiFunNewP1R7F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F7.Location = new System.Drawing.Point(1010, 479);
			this.btnTastiFunNewP1R7F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F7.Name = "btnTastiFunNewP1R7F7";
			this.btnTastiFunNewP1R7F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F7.TabIndex = 49;
			this.btnTastiFunNewP1R7F7.Tag = "15";
			this.btnTastiFunNewP1R7F7.Text = "NEW";
			this.btnTastiFunNewP1R7F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F7.Visible = false;
			this.btnTastiFunNewP1R7F7.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Click_1);
			// 
			// btnTastiFunNewP1R7F6
			// 
			this.btnTastiFunNewP1R7F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F6.Enabled = false;
			this.btnTastiFunNewP1R7F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F6.Location = new System.Drawing.Point(845, 479);
			this.btnTastiFunNewP1R7F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F6.Name = "btnTastiFunNewP1R7F6";
			this.btnTastiFunNewP1R7F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F6.TabIndex = 48;
			this.btnTastiFunNewP1R7F6.Tag = "15";
			this.btnTastiFunNewP1R7F6.Text = "NEW";
			this.btnTastiFunNewP1R7F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F6.Visible = false;
			this.btnTastiFunNewP1R7F6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Click_1);
			// 
			// btnTastiFunNewP1R7F5
			// 
			this.btnTastiFunNewP1R7F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F5.Location = new System.Drawing.Point(680, 479);
			this.btnTastiFunNewP1R7F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F5.Name = "btnTastiFunNewP1R7F5";
			this.btnTastiFunNewP1R7F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F5.TabIndex = 47;
			this.btnTastiFunNewP1R7F5.Tag = "15";
			this.btnTastiFunNewP1R7F5.Text = "NEW";
			this.btnTastiFunNewP1R7F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F5.Visible = false;
			this.btnTastiFunNewP1R7F5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Click_1);
			// 
			// btnTastiFunNewP1R7F4
			// 
			this.btnTastiFunNewP1R7F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F4.Location = new System.Drawing.Point(515, 479);
			this.btnTastiFunNewP1R7F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F4.Name = "btnTastiFunNewP1R7F4";
			this.btnTastiFunNewP1R7F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F4.TabIndex = 46;
			this.btnTastiFunNewP1R7F4.Tag = "15";
			this.btnTastiFunNewP1R7F4.Text = "NEW";
			this.btnTastiFunNewP1R7F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F4.Visible = false;
			this.btnTastiFunNewP1R7F4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Click_1);
			// 
			// btnTastiFunNewP1R7F3
			// 
			this.btnTastiFunNewP1R7F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F3.Location = new System.Drawing.Point(350, 479);
			this.btnTastiFunNewP1R7F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F3.Name = "btnTastiFunNewP1R7F3";
			this.btnTastiFunNewP1R7F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F3.TabIndex = 45;
			this.btnTastiFunNewP1R7F3.Tag = "15";
			this.btnTastiFunNewP1R7F3.Text = "NEW";
			this.btnTastiFunNewP1R7F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F3.Visible = false;
			this.btnTastiFunNewP1R7F3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Click_1);
			// 
			// btnTastiFunNewP1R7F2
			// 
			this.btnTastiFunNewP1R7F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F2.Location = new System.Drawing.Point(185, 479);
			this.btnTastiFunNewP1R7F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F2.Name = "btnTastiFunNewP1R7F2";
			this.btnTastiFunNewP1R7F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F2.TabIndex = 44;
			this.btnTastiFunNewP1R7F2.Tag = "15";
			this.btnTastiFunNewP1R7F2.Text = "NEW";
			this.btnTastiFunNewP1R7F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F2.Visible = false;
			this.btnTastiFunNewP1R7F2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Click_1);
			// 
			// btnTastiFunNewP1R7F1
			// 
			this.btnTastiFunNewP1R7F1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R7F1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R7F1.Location = new System.Drawing.Point(20, 479);
			this.btnTastiFunNewP1R7F1.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R7F1.Name = "btnTastiFunNewP1R7F1";
			this.btnTastiFunNewP1R7F1.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R7F1.TabIndex = 43;
			this.btnTastiFunNewP1R7F1.Tag = "15";
			this.btnTastiFunNewP1R7F1.Text = "NEW";
			this.btnTastiFunNewP1R7F1.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R7F1.Visible = false;
			this.btnTastiFunNewP1R7F1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Click_1);
			// 
			// btnTastiFunNewP1R6F7
			// 
			this.btnTastiFunNewP1R6F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F7.Location = new System.Drawing.Point(1010, 402);
			this.btnTastiFunNewP1R6F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F7.Name = "btnTastiFunNewP1R6F7";
			this.btnTastiFunNewP1R6F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F7.TabIndex = 42;
			this.btnTastiFunNewP1R6F7.Tag = "15";
			this.btnTastiFunNewP1R6F7.Text = "NEW";
			this.btnTastiFunNewP1R6F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F7.Visible = false;
			this.btnTastiFunNewP1R6F7.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Click_1);
			// 
			// btnTastiFunNewP1R6F6
			// 
			this.btnTastiFunNewP1R6F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F6.Location = new System.Drawing.Point(844, 402);
			this.btnTastiFunNewP1R6F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F6.Name = "btnTastiFunNewP1R6F6";
			this.btnTastiFunNewP1R6F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F6.TabIndex = 41;
			this.btnTastiFunNewP1R6F6.Tag = "15";
			this.btnTastiFunNewP1R6F6.Text = "NEW";
			this.btnTastiFunNewP1R6F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F6.Visible = false;
			this.btnTastiFunNewP1R6F6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Click_1);
			// 
			// btnTastiFunNewP1R6F5
			// 
			this.btnTastiFunNewP1R6F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F5.Location = new System.Drawing.Point(680, 402);
			this.btnTastiFunNewP1R6F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F5.Name = "btnTastiFunNewP1R6F5";
			this.btnTastiFunNewP1R6F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F5.TabIndex = 40;
			this.btnTastiFunNewP1R6F5.Tag = "15";
			this.btnTastiFunNewP1R6F5.Text = "NEW";
			this.btnTastiFunNewP1R6F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F5.Visible = false;
			this.btnTastiFunNewP1R6F5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Click_1);
			// 
			// btnTastiFunNewP1R6F4
			// 
			this.btnTastiFunNewP1R6F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F4.Location = new System.Drawing.Point(515, 402);
			this.btnTastiFunNewP1R6F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F4.Name = "btnTastiFunNewP1R6F4";
			this.btnTastiFunNewP1R6F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F4.TabIndex = 39;
			this.btnTastiFunNewP1R6F4.Tag = "15";
			this.btnTastiFunNewP1R6F4.Text = "NEW";
			this.btnTastiFunNewP1R6F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F4.Visible = false;
			this.btnTastiFunNewP1R6F4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Click_1);
			// 
			// btnTastiFunNewP1R6F3
			// 
			this.btnTastiFunNewP1R6F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F3.Location = new System.Drawing.Point(350, 402);
			this.btnTastiFunNewP1R6F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F3.Name = "btnTastiFunNewP1R6F3";
			this.btnTastiFunNewP1R6F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F3.TabIndex = 38;
			this.btnTastiFunNewP1R6F3.Tag = "15";
			this.btnTastiFunNewP1R6F3.Text = "NEW";
			this.btnTastiFunNewP1R6F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F3.Visible = false;
			this.btnTastiFunNewP1R6F3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Click_1);
			// 
			// btnTastiFunNewP1R6F2
			// 
			this.btnTastiFunNewP1R6F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F2.Location = new System.Drawing.Point(185, 402);
			this.btnTastiFunNewP1R6F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F2.Name = "btnTastiFunNewP1R6F2";
			this.btnTastiFunNewP1R6F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F2.TabIndex = 37;
			this.btnTastiFunNewP1R6F2.Tag = "15";
			this.btnTastiFunNewP1R6F2.Text = "NEW";
			this.btnTastiFunNewP1R6F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F2.Visible = false;
			this.btnTastiFunNewP1R6F2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Click_1);
			// 
			// btnTastiFunNewP1R6F1
			// 
			this.btnTastiFunNewP1R6F1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R6F1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R6F1.Location = new System.Drawing.Point(20, 402);
			this.btnTastiFunNewP1R6F1.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R6F1.Name = "btnTastiFunNewP1R6F1";
			this.btnTastiFunNewP1R6F1.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R6F1.TabIndex = 36;
			this.btnTastiFunNewP1R6F1.Tag = "15";
			this.btnTastiFunNewP1R6F1.Text = "NEW";
			this.btnTastiFunNewP1R6F1.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R6F1.Visible = false;
			this.btnTastiFunNewP1R6F1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Click_1);
			this.btnTastiFunNewP1R6F1.CheckedChanged += new System.EventHandler(this.btnTastiFunNewP1R6F1_CheckedChanged);
			// 
			// btnTastiFunNewP1R5F7
			// 
			this.btnTastiFunNewP1R5F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R5F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R5F7.Location = new System.Drawing.Point(1010, 325);
			this.btnTastiFunNewP1R5F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R5F7.Name = "btnTastiFunNewP1R5F7";
			this.btnTastiFunNewP1R5F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R5F7.TabIndex = 35;
			this.btnTastiFunNewP1R5F7.Tag = "15";
			this.btnTastiFunNewP1R5F7.Text = "NEW";
			this.btnTastiFunNewP1R5F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R5F7.Visible = false;
			this.btnTastiFunNewP1R5F7.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Click_1);
			// 
			// btnTastiFunNewP1R3F7
			// 
			this.btnTastiFunNewP1R3F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R3F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R3F7.Location = new System.Drawing.Point(1010, 175);
			this.btnTastiFunNewP1R3F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R3F7.Name = "btnTastiFunNewP1R3F7";
			this.btnTastiFunNewP1R3F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R3F7.TabIndex = 34;
			this.btnTastiFunNewP1R3F7.Tag = "15";
			this.btnTastiFunNewP1R3F7.Text = "NEW";
			this.btnTastiFunNewP1R3F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R3F7.Visible = false;
			this.btnTastiFunNewP1R3F7.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Click_1);
			// 
			// btnTastiFunNewP1R3F6
			// 
			this.btnTastiFunNewP1R3F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R3F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R3F6.Location = new System.Drawing.Point(845, 175);
			this.btnTastiFunNewP1R3F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R3F6.Name = "btnTastiFunNewP1R3F6";
			this.btnTastiFunNewP1R3F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R3F6.TabIndex = 33;
			this.btnTastiFunNewP1R3F6.Tag = "15";
			this.btnTastiFunNewP1R3F6.Text = "NEW";
			this.btnTastiFunNewP1R3F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R3F6.Visible = false;
			this.btnTastiFunNewP1R3F6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Click_1);
			// 
			// btnTastiFunNewP1R3F5
			// 
			this.btnTastiFunNewP1R3F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R3F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R3F5.Location = new System.Drawing.Point(680, 175);
			this.btnTastiFunNewP1R3F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R3F5.Name = "btnTastiFunNewP1R3F5";
			this.btnTastiFunNewP1R3F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R3F5.TabIndex = 32;
			this.btnTastiFunNewP1R3F5.Tag = "15";
			this.btnTastiFunNewP1R3F5.Text = "NEW";
			this.btnTastiFunNewP1R3F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R3F5.Visible = false;
			this.btnTastiFunNewP1R3F5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Click_1);
			// 
			// btnTastiFunNewP1R2F7
			// 
			this.btnTastiFunNewP1R2F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R2F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R2F7.Location = new System.Drawing.Point(1010, 100);
			this.btnTastiFunNewP1R2F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R2F7.Name = "btnTastiFunNewP1R2F7";
			this.btnTastiFunNewP1R2F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R2F7.TabIndex = 31;
			this.btnTastiFunNewP1R2F7.Tag = "15";
			this.btnTastiFunNewP1R2F7.Text = "NEW";
			this.btnTastiFunNewP1R2F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R2F7.Visible = false;
			this.btnTastiFunNewP1R2F7.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Click_1);
			// 
			// btnTastiFunNewP1R2F6
			// 
			this.btnTastiFunNewP1R2F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R2F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R2F6.Location = new System.Drawing.Point(845, 100);
			this.btnTastiFunNewP1R2F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R2F6.Name = "btnTastiFunNewP1R2F6";
			this.btnTastiFunNewP1R2F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R2F6.TabIndex = 30;
			this.btnTastiFunNewP1R2F6.Tag = "15";
			this.btnTastiFunNewP1R2F6.Text = "NEW";
			this.btnTastiFunNewP1R2F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R2F6.Visible = false;
			this.btnTastiFunNewP1R2F6.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Click_1);
			// 
			// btnTastiFunNewP1R1F7
			// 
			this.btnTastiFunNewP1R1F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R1F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R1F7.Location = new System.Drawing.Point(1010, 25);
			this.btnTastiFunNewP1R1F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R1F7.Name = "btnTastiFunNewP1R1F7";
			this.btnTastiFunNewP1R1F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R1F7.TabIndex = 29;
			this.btnTastiFunNewP1R1F7.Tag = "15";
			this.btnTastiFunNewP1R1F7.Text = "NEW";
			this.btnTastiFunNewP1R1F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R1F7.Visible = false;
			this.btnTastiFunNewP1R1F7.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Click_1);
			// 
			// btnTastiFunP1R1F3
			// 
			this.btnTastiFunP1R1F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F3.Location = new System.Drawing.Point(350, 175);
			this.btnTastiFunP1R1F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F3.Name = "btnTastiFunP1R1F3";
			this.btnTastiFunP1R1F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F3.TabIndex = 14;
			this.btnTastiFunP1R1F3.Tag = "14";
			this.btnTastiFunP1R1F3.Text = "STEP BY STEP";
			this.btnTastiFunP1R1F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F3.Visible = false;
			this.btnTastiFunP1R1F3.DragOver += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragOver);
			this.btnTastiFunP1R1F3.Click += new System.EventHandler(this.btnTastiFunP1R1F3_Click_1);
			this.btnTastiFunP1R1F3.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragDrop);
			this.btnTastiFunP1R1F3.DragLeave += new System.EventHandler(this.btnTastiFunP1R1F3_DragLeave);
			this.btnTastiFunP1R1F3.DragEnter += new System.Windows.Forms.DragEventHandler(this.btnTastiFunP1R1F3_DragEnter);
			// 
			// btnTastiFunP1R1F5
			// 
			this.btnTastiFunP1R1F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F5.Location = new System.Drawing.Point(20, 100);
			this.btnTastiFunP1R1F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F5.Name = "btnTastiFunP1R1F5";
			this.btnTastiFunP1R1F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F5.TabIndex = 7;
			this.btnTastiFunP1R1F5.Tag = "7";
			this.btnTastiFunP1R1F5.Text = "BORDI SPORGENTI";
			this.btnTastiFunP1R1F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F5.Visible = false;
			this.btnTastiFunP1R1F5.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Click_1);
			// 
			// btnTastiFunP1R1F6
			// 
			this.btnTastiFunP1R1F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F6.Location = new System.Drawing.Point(185, 25);
			this.btnTastiFunP1R1F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F6.Name = "btnTastiFunP1R1F6";
			this.btnTastiFunP1R1F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F6.TabIndex = 2;
			this.btnTastiFunP1R1F6.Tag = "2";
			this.btnTastiFunP1R1F6.Text = "SALITA COMPLETA";
			this.btnTastiFunP1R1F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F6.Visible = false;
			this.btnTastiFunP1R1F6.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Click_1);
			// 
			// btnTastiFunP1R1F7
			// 
			this.btnTastiFunP1R1F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F7.Location = new System.Drawing.Point(350, 25);
			this.btnTastiFunP1R1F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F7.Name = "btnTastiFunP1R1F7";
			this.btnTastiFunP1R1F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F7.TabIndex = 3;
			this.btnTastiFunP1R1F7.Tag = "3";
			this.btnTastiFunP1R1F7.Text = "SOLCHI MAN.";
			this.btnTastiFunP1R1F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F7.Visible = false;
			this.btnTastiFunP1R1F7.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Click_1);
			// 
			// btnTastiFunP1R1F8
			// 
			this.btnTastiFunP1R1F8.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F8.Location = new System.Drawing.Point(350, 100);
			this.btnTastiFunP1R1F8.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F8.Name = "btnTastiFunP1R1F8";
			this.btnTastiFunP1R1F8.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F8.TabIndex = 9;
			this.btnTastiFunP1R1F8.Tag = "9";
			this.btnTastiFunP1R1F8.Text = "ALLINEATORE";
			this.btnTastiFunP1R1F8.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F8.Visible = false;
			this.btnTastiFunP1R1F8.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Click_1);
			// 
			// btnTastiFunP1R1F9
			// 
			this.btnTastiFunP1R1F9.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R1F9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R1F9.Location = new System.Drawing.Point(515, 25);
			this.btnTastiFunP1R1F9.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R1F9.Name = "btnTastiFunP1R1F9";
			this.btnTastiFunP1R1F9.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R1F9.TabIndex = 4;
			this.btnTastiFunP1R1F9.Tag = "4";
			this.btnTastiFunP1R1F9.Text = "INCISORE (OFF)";
			this.btnTastiFunP1R1F9.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R1F9.Visible = false;
			this.btnTastiFunP1R1F9.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Click_1);
			// 
			// btnTastiFunP1R2F2
			// 
			this.btnTastiFunP1R2F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F2.Location = new System.Drawing.Point(845, 25);
			this.btnTastiFunP1R2F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F2.Name = "btnTastiFunP1R2F2";
			this.btnTastiFunP1R2F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F2.TabIndex = 6;
			this.btnTastiFunP1R2F2.Tag = "6";
			this.btnTastiFunP1R2F2.Text = "POST FORMING";
			this.btnTastiFunP1R2F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F2.Visible = false;
			this.btnTastiFunP1R2F2.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Click_1);
			// 
			// btnTastiFunP1R2F3
			// 
			this.btnTastiFunP1R2F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F3.Location = new System.Drawing.Point(20, 25);
			this.btnTastiFunP1R2F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F3.Name = "btnTastiFunP1R2F3";
			this.btnTastiFunP1R2F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F3.TabIndex = 1;
			this.btnTastiFunP1R2F3.Tag = "1";
			this.btnTastiFunP1R2F3.Text = "LAMA (OFF)";
			this.btnTastiFunP1R2F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F3.Visible = false;
			this.btnTastiFunP1R2F3.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Click_1);
			// 
			// btnTastiFunP1R2F4
			// 
			this.btnTastiFunP1R2F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F4.Location = new System.Drawing.Point(185, 100);
			this.btnTastiFunP1R2F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F4.Name = "btnTastiFunP1R2F4";
			this.btnTastiFunP1R2F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F4.TabIndex = 8;
			this.btnTastiFunP1R2F4.Tag = "8";
			this.btnTastiFunP1R2F4.Text = "PINZE (CHIUDI)";
			this.btnTastiFunP1R2F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F4.Visible = false;
			this.btnTastiFunP1R2F4.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Click_1);
			// 
			// btnTastiFunP1R2F5
			// 
			this.btnTastiFunP1R2F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F5.Location = new System.Drawing.Point(680, 25);
			this.btnTastiFunP1R2F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F5.Name = "btnTastiFunP1R2F5";
			this.btnTastiFunP1R2F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F5.TabIndex = 5;
			this.btnTastiFunP1R2F5.Tag = "5";
			this.btnTastiFunP1R2F5.Text = "CSTT";
			this.btnTastiFunP1R2F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F5.Visible = false;
			this.btnTastiFunP1R2F5.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Click_1);
			// 
			// btnTastiFunP1R2F6
			// 
			this.btnTastiFunP1R2F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F6.Location = new System.Drawing.Point(20, 175);
			this.btnTastiFunP1R2F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F6.Name = "btnTastiFunP1R2F6";
			this.btnTastiFunP1R2F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F6.TabIndex = 12;
			this.btnTastiFunP1R2F6.Tag = "12";
			this.btnTastiFunP1R2F6.Text = "LASER RECUPERO TEMPO";
			this.btnTastiFunP1R2F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F6.Visible = false;
			this.btnTastiFunP1R2F6.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Click_1);
			// 
			// btnTastiFunP1R2F8
			// 
			this.btnTastiFunP1R2F8.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F8.Location = new System.Drawing.Point(20, 250);
			this.btnTastiFunP1R2F8.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F8.Name = "btnTastiFunP1R2F8";
			this.btnTastiFunP1R2F8.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F8.TabIndex = 16;
			this.btnTastiFunP1R2F8.Tag = "16";
			this.btnTastiFunP1R2F8.Text = "UP LAMA";
			this.btnTastiFunP1R2F8.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F8.Visible = false;
			this.btnTastiFunP1R2F8.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Click_1);
			// 
			// btnTastiFunP1R2F9
			// 
			this.btnTastiFunP1R2F9.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R2F9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R2F9.Location = new System.Drawing.Point(185, 250);
			this.btnTastiFunP1R2F9.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R2F9.Name = "btnTastiFunP1R2F9";
			this.btnTastiFunP1R2F9.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R2F9.TabIndex = 17;
			this.btnTastiFunP1R2F9.Tag = "17";
			this.btnTastiFunP1R2F9.Text = "UP INCISORE";
			this.btnTastiFunP1R2F9.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R2F9.Visible = false;
			this.btnTastiFunP1R2F9.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Click_1);
			// 
			// btnTastiFunP1R3F2
			// 
			this.btnTastiFunP1R3F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R3F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R3F2.Location = new System.Drawing.Point(350, 250);
			this.btnTastiFunP1R3F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R3F2.Name = "btnTastiFunP1R3F2";
			this.btnTastiFunP1R3F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R3F2.TabIndex = 18;
			this.btnTastiFunP1R3F2.Tag = "18";
			this.btnTastiFunP1R3F2.Text = "SALITA IMPACCATORI";
			this.btnTastiFunP1R3F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R3F2.Visible = false;
			this.btnTastiFunP1R3F2.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Click_1);
			// 
			// btnTastiFunP1R3F3
			// 
			this.btnTastiFunP1R3F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R3F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R3F3.Location = new System.Drawing.Point(515, 250);
			this.btnTastiFunP1R3F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R3F3.Name = "btnTastiFunP1R3F3";
			this.btnTastiFunP1R3F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R3F3.TabIndex = 19;
			this.btnTastiFunP1R3F3.Tag = "19";
			this.btnTastiFunP1R3F3.Text = "DW TE";
			this.btnTastiFunP1R3F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R3F3.Visible = false;
			this.btnTastiFunP1R3F3.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Click_1);
			// 
			// btnTastiFunP1R3F4
			// 
			this.btnTastiFunP1R3F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R3F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R3F4.Location = new System.Drawing.Point(185, 175);
			this.btnTastiFunP1R3F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R3F4.Name = "btnTastiFunP1R3F4";
			this.btnTastiFunP1R3F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R3F4.TabIndex = 13;
			this.btnTastiFunP1R3F4.Tag = "13";
			this.btnTastiFunP1R3F4.Text = "CARICO FRONTALE";
			this.btnTastiFunP1R3F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R3F4.Visible = false;
			this.btnTastiFunP1R3F4.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Click_1);
			// 
			// btnTastiFunP1R3F5
			// 
			this.btnTastiFunP1R3F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R3F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R3F5.Location = new System.Drawing.Point(680, 250);
			this.btnTastiFunP1R3F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R3F5.Name = "btnTastiFunP1R3F5";
			this.btnTastiFunP1R3F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R3F5.TabIndex = 20;
			this.btnTastiFunP1R3F5.Tag = "20";
			this.btnTastiFunP1R3F5.Text = "POMPA OLIO";
			this.btnTastiFunP1R3F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R3F5.Visible = false;
			this.btnTastiFunP1R3F5.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Click_1);
			// 
			// btnTastiFunNewP1R3F4
			// 
			this.btnTastiFunNewP1R3F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunNewP1R3F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunNewP1R3F4.Location = new System.Drawing.Point(515, 175);
			this.btnTastiFunNewP1R3F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunNewP1R3F4.Name = "btnTastiFunNewP1R3F4";
			this.btnTastiFunNewP1R3F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunNewP1R3F4.TabIndex = 15;
			this.btnTastiFunNewP1R3F4.Tag = "15";
			this.btnTastiFunNewP1R3F4.Text = "NEW";
			this.btnTastiFunNewP1R3F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunNewP1R3F4.Visible = false;
			this.btnTastiFunNewP1R3F4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Click_1);
			// 
			// btnTastiFunP1R4F2
			// 
			this.btnTastiFunP1R4F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F2.Location = new System.Drawing.Point(845, 250);
			this.btnTastiFunP1R4F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F2.Name = "btnTastiFunP1R4F2";
			this.btnTastiFunP1R4F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F2.TabIndex = 21;
			this.btnTastiFunP1R4F2.Tag = "21";
			this.btnTastiFunP1R4F2.Text = "BW ALLIN FORZ OUT";
			this.btnTastiFunP1R4F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F2.Visible = false;
			this.btnTastiFunP1R4F2.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Click_1);
			// 
			// btnTastiFunP1R4F3
			// 
			this.btnTastiFunP1R4F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F3.Location = new System.Drawing.Point(20, 325);
			this.btnTastiFunP1R4F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F3.Name = "btnTastiFunP1R4F3";
			this.btnTastiFunP1R4F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F3.TabIndex = 23;
			this.btnTastiFunP1R4F3.Tag = "23";
			this.btnTastiFunP1R4F3.Text = "DW ALLIN 1 FORZ OUT";
			this.btnTastiFunP1R4F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F3.Visible = false;
			this.btnTastiFunP1R4F3.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Click_1);
			// 
			// btnTastiFunP1R4F4
			// 
			this.btnTastiFunP1R4F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F4.Location = new System.Drawing.Point(185, 325);
			this.btnTastiFunP1R4F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F4.Name = "btnTastiFunP1R4F4";
			this.btnTastiFunP1R4F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F4.TabIndex = 24;
			this.btnTastiFunP1R4F4.Tag = "24";
			this.btnTastiFunP1R4F4.Text = "DW ALLIN 2 FORZ OUT";
			this.btnTastiFunP1R4F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F4.Visible = false;
			this.btnTastiFunP1R4F4.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Click_1);
			// 
			// btnTastiFunP1R4F5
			// 
			this.btnTastiFunP1R4F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F5.Location = new System.Drawing.Point(1010, 250);
			this.btnTastiFunP1R4F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F5.Name = "btnTastiFunP1R4F5";
			this.btnTastiFunP1R4F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F5.TabIndex = 22;
			this.btnTastiFunP1R4F5.Tag = "22";
			this.btnTastiFunP1R4F5.Text = "FW ALLIN FORZ OUT";
			this.btnTastiFunP1R4F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F5.Visible = false;
			this.btnTastiFunP1R4F5.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Click_1);
			// 
			// btnTastiFunP1R4F6
			// 
			this.btnTastiFunP1R4F6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F6.Location = new System.Drawing.Point(680, 100);
			this.btnTastiFunP1R4F6.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F6.Name = "btnTastiFunP1R4F6";
			this.btnTastiFunP1R4F6.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F6.TabIndex = 11;
			this.btnTastiFunP1R4F6.Tag = "11";
			this.btnTastiFunP1R4F6.Text = "BANDELLE";
			this.btnTastiFunP1R4F6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F6.Visible = false;
			this.btnTastiFunP1R4F6.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Click_1);
			// 
			// btnTastiFunP1R4F7
			// 
			this.btnTastiFunP1R4F7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP1R4F7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP1R4F7.Location = new System.Drawing.Point(515, 100);
			this.btnTastiFunP1R4F7.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP1R4F7.Name = "btnTastiFunP1R4F7";
			this.btnTastiFunP1R4F7.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP1R4F7.TabIndex = 10;
			this.btnTastiFunP1R4F7.Tag = "10";
			this.btnTastiFunP1R4F7.Text = "PRESSORE";
			this.btnTastiFunP1R4F7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP1R4F7.Visible = false;
			this.btnTastiFunP1R4F7.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Click_1);
			// 
			// btnTastiFunP2R1F2
			// 
			this.btnTastiFunP2R1F2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP2R1F2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP2R1F2.Location = new System.Drawing.Point(350, 325);
			this.btnTastiFunP2R1F2.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP2R1F2.Name = "btnTastiFunP2R1F2";
			this.btnTastiFunP2R1F2.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP2R1F2.TabIndex = 25;
			this.btnTastiFunP2R1F2.Tag = "25";
			this.btnTastiFunP2R1F2.Text = "RULLI TE IN";
			this.btnTastiFunP2R1F2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP2R1F2.Visible = false;
			this.btnTastiFunP2R1F2.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Click_1);
			// 
			// btnTastiFunP2R1F3
			// 
			this.btnTastiFunP2R1F3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP2R1F3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP2R1F3.Location = new System.Drawing.Point(515, 325);
			this.btnTastiFunP2R1F3.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP2R1F3.Name = "btnTastiFunP2R1F3";
			this.btnTastiFunP2R1F3.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP2R1F3.TabIndex = 26;
			this.btnTastiFunP2R1F3.Tag = "26";
			this.btnTastiFunP2R1F3.Text = "RULLI TE OUT";
			this.btnTastiFunP2R1F3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP2R1F3.Visible = false;
			this.btnTastiFunP2R1F3.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Click_1);
			// 
			// btnTastiFunP2R1F4
			// 
			this.btnTastiFunP2R1F4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP2R1F4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP2R1F4.Location = new System.Drawing.Point(680, 325);
			this.btnTastiFunP2R1F4.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP2R1F4.Name = "btnTastiFunP2R1F4";
			this.btnTastiFunP2R1F4.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP2R1F4.TabIndex = 27;
			this.btnTastiFunP2R1F4.Tag = "27";
			this.btnTastiFunP2R1F4.Text = "CARICATORE TE IN";
			this.btnTastiFunP2R1F4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP2R1F4.Visible = false;
			this.btnTastiFunP2R1F4.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Click_1);
			// 
			// btnTastiFunP2R1F5
			// 
			this.btnTastiFunP2R1F5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTastiFunP2R1F5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTastiFunP2R1F5.Location = new System.Drawing.Point(844, 325);
			this.btnTastiFunP2R1F5.Margin = new System.Windows.Forms.Padding(11);
			this.btnTastiFunP2R1F5.Name = "btnTastiFunP2R1F5";
			this.btnTastiFunP2R1F5.Size = new System.Drawing.Size(155, 55);
			this.btnTastiFunP2R1F5.TabIndex = 28;
			this.btnTastiFunP2R1F5.Tag = "28";
			this.btnTastiFunP2R1F5.Text = "CARICATORE TE OUT";
			this.btnTastiFunP2R1F5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.btnTastiFunP2R1F5.Visible = false;
			this.btnTastiFunP2R1F5.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Click_1);
			// 
			// Forzature
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.panel);
			this.Name = "Forzature";
			this.Size = new System.Drawing.Size(1204, 496);
			this.Load += new System.EventHandler(this.Forzature_Load);
			this.Resize += new System.EventHandler(this.Forzature_Resize);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
