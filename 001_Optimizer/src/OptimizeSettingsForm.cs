/*
 * Builds a fixed-border dialog with no control box. A top panel holds five sort-mode radio
 * buttons, and a grid fills a panel below. Ok and Cancel carry DialogResult values and serve as
 * the form's Accept and Cancel buttons, so Enter and Escape act on them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optimizer
{
	internal class OptimizeSettingsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelSetting;
		private System.Windows.Forms.RadioButton sort_rb1;
		private System.Windows.Forms.RadioButton sort_rb2;
		private System.Windows.Forms.RadioButton sort_rb3;
		private System.Windows.Forms.RadioButton sort_rb4;
		private System.Windows.Forms.RadioButton sort_rb5;
		private System.Windows.Forms.Panel panel1;
		
		
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private Infragistics.Win.ValueList vlWorkings;
		private Infragistics.Win.ValueList vlSorting;
		private SettingsRow[] _dataInfo;


		/// <summary>
		/// Releases the designer's component container only on explicit disposal and only when it
		/// exists, then lets Form release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Layout on both panels and the form is suspended, and the grid is bracketed with
		/// BeginInit/EndInit, so the settings below are applied in one pass when layout resumes.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelSetting = new System.Windows.Forms.Panel();
			this.sort_rb5 = new System.Windows.Forms.RadioButton();
			this.sort_rb3 = new System.Windows.Forms.RadioButton();
			this.sort_rb2 = new System.Windows.Forms.RadioButton();
			this.sort_rb1 = new System.Windows.Forms.RadioButton();
			this.sort_rb4 = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.panelSetting.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelSetting
			// 
			this.panelSetting.Controls.Add(this.sort_rb5);
			this.panelSetting.Controls.Add(this.sort_rb3);
			this.panelSetting.Controls.Add(this.sort_rb2);
			this.panelSetting.Controls.Add(this.sort_rb1);
			this.panelSetting.Controls.Add(this.sort_rb4);
			this.panelSetting.Location = new System.Drawing.Point(0, 8);
			this.panelSetting.Name = "panelSetting";
			this.panelSetting.Size = new System.Drawing.Size(312, 136);
			this.panelSetting.TabIndex = 0;
			// 
			// sort_rb5
			// 
			this.sort_rb5.Location = new System.Drawing.Point(8, 104);
			this.sort_rb5.Name = "sort_rb5";
			this.sort_rb5.Size = new System.Drawing.Size(296, 24);
			this.sort_rb5.TabIndex = 3;
			this.sort_rb5.Text = "Sequence";
			this.sort_rb5.CheckedChanged += new System.EventHandler(this.sort_rb5_CheckedChanged);
			// 
			// sort_rb3
			// 
			this.sort_rb3.Location = new System.Drawing.Point(8, 56);
			this.sort_rb3.Name = "sort_rb3";
			this.sort_rb3.Size = new System.Drawing.Size(296, 24);
			this.sort_rb3.TabIndex = 2;
			this.sort_rb3.Text = "X <--";
			this.sort_rb3.CheckedChanged += new System.EventHandler(this.sort_rb3_CheckedChanged);
			// 
			// sort_rb2
			// 
			this.sort_rb2.Location = new System.Drawing.Point(8, 32);
			this.sort_rb2.Name = "sort_rb2";
			this.sort_rb2.Size = new System.Drawing.Size(296, 24);
			this.sort_rb2.TabIndex = 1;
			this.sort_rb2.Text = "X -->";
			this.sort_rb2.CheckedChanged += new System.EventHandler(this.sort_rb2_CheckedChanged);
			// 
			// sort_rb1
			// 
			this.sort_rb1.Location = new System.Drawing.Point(8, 8);
			this.sort_rb1.Name = "sort_rb1";
			this.sort_rb1.Size = new System.Drawing.Size(296, 24);
			this.sort_rb1.TabIndex = 0;
			this.sort_rb1.Text = "None";
			this.sort_rb1.CheckedChanged += new System.EventHandler(this.sort_rb1_CheckedChanged);
			// 
			// sort_rb4
			// 
			this.sort_rb4.Location = new System.Drawing.Point(8, 80);
			this.sort_rb4.Name = "sort_rb4";
			this.sort_rb4.Size = new System.Drawing.Size(296, 24);
			this.sort_rb4.TabIndex = 1;
			this.sort_rb4.Text = "Generic";
			this.sort_rb4.CheckedChanged += new System.EventHandler(this.sort_rb4_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ultraGrid1);
			this.panel1.Location = new System.Drawing.Point(8, 160);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(968, 184);
			this.panel1.TabIndex = 1;
			// 
			// ultraGrid1
			// 
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(968, 184);
			this.ultraGrid1.TabIndex = 0;
			this.ultraGrid1.Text = "ultraGrid1";
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(823, 350);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(75, 23);
			this.ok.TabIndex = 3;
			this.ok.Text = "&Ok";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(904, 350);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(72, 23);
			this.cancel.TabIndex = 4;
			this.cancel.Text = "&Cancel";
			// 
			// OptimizeSettingsForm
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(1010, 383);
			this.ControlBox = false;
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelSetting);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "OptimizeSettingsForm";
			this.Text = "Optimzie Settings";
			this.panelSetting.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			this.ResumeLayout(false);

		}

		public OptimizeSettingsForm()
		{
			InitializeComponent();
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			
			this.Close();
		}

		private void sort_rb1_CheckedChanged(object sender, System.EventArgs e)
		{
			
			
		}

		private void sort_rb2_CheckedChanged(object sender, System.EventArgs e)
		{
			
			
		}

		private void sort_rb3_CheckedChanged(object sender, System.EventArgs e)
		{
			
		
		}

		private void sort_rb4_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		private void sort_rb5_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}
	}
}
