/*
 * Dialog that asks for a new numeric value for one axis and sends it through the module's ipc
 * channel. Keystrokes are filtered as they are typed. OK parses the text with '.' as the decimal
 * separator and sends it with the axis MatrixLine. Cancel closes without sending.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using RalneVo.ClassLibraries;
using DevComponents.DotNetBar;

namespace BeamBoard
{
    public class AxisSetVal : DevComponents.DotNetBar.Office2007Form
	{
        private DevComponents.DotNetBar.ButtonX cancel;
		private DevComponents.DotNetBar.ButtonX ok;
        private DevComponents.DotNetBar.LabelX label1;
        private DevComponents.DotNetBar.Controls.TextBoxX newVal;
        private Module mod;
        private AxisData axis;
        private DevComponents.DotNetBar.StyleManager styleManager1;
		System.ComponentModel.IContainer components;

        /// <summary>
        /// A new NumberFormatInfo is culture-independent, so "1.5" parses the same under any system
        /// locale.
        /// </summary>
        private NumberFormatInfo formatPuntoDec = new NumberFormatInfo();

        public AxisSetVal(TpaLanguage lang, string cap, Module mod, AxisData axis, System.Drawing.Font fontBarraMessaggi)
		{
            this.InitializeComponent();

            lang.ApplyMessagesToForm(this);
            this.mod = mod;
            this.axis = axis;
            this.Text = cap;
            this.newVal.Focus();
            this.Font = fontBarraMessaggi;

            // Setting each child's font gives every control the message-bar font, even those the
            // designer gave their own.
            for (int iCtrl = 0; iCtrl < this.Controls.Count; iCtrl++)
                this.Controls[iCtrl].Font = fontBarraMessaggi;
		}

/// <summary> 
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
if( disposing )
{
if (components != null) 
{
components.Dispose();
}
}
base.Dispose( disposing );
}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cancel = new DevComponents.DotNetBar.ButtonX();
            this.ok = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new DevComponents.DotNetBar.LabelX();
            this.newVal = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.SuspendLayout();
            // 
            // cancel
            // 
            this.cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cancel.Location = new System.Drawing.Point(200, 56);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(72, 24);
            this.cancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cancel.TabIndex = 3;
            this.cancel.Text = "!6001";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ok
            // 
            this.ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ok.Location = new System.Drawing.Point(112, 56);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(72, 24);
            this.ok.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ok.TabIndex = 1;
            this.ok.Text = "!6000";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // label1
            // 
            // 
            // 
            // 
            this.label1.BackgroundStyle.Class = "";
            this.label1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "!6002";
            this.label1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // newVal
            // 
            // 
            // 
            // 
            this.newVal.Border.Class = "";
            this.newVal.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.newVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newVal.Location = new System.Drawing.Point(144, 16);
            this.newVal.Name = "newVal";
            this.newVal.Size = new System.Drawing.Size(120, 20);
            this.newVal.TabIndex = 0;
            this.newVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newVal_KeyPress);
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2003;
            // 
            // AxisSetVal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(280, 84);
            this.Controls.Add(this.newVal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AxisSetVal";
            this.Text = "AxisSetVal";
            this.ResumeLayout(false);

        }

		private void ok_Click(object sender, System.EventArgs e)
		{
		    Double newV =0;
			try
			{
				// Empty text leaves newV at 0, so OK on a blank box sends zero.
				if(newVal.Text != "")
					newV = Double.Parse(newVal.Text, formatPuntoDec);
			}
			catch
			{
				// Text that fails to parse, such as "-" or "1.2.3", keeps the dialog open with the
				// text selected for retyping, and nothing is sent.
				newVal.Focus();
				newVal.SelectAll();
				return;
			}
			mod.ipc.SendAxisSetValue(axis.axis.MatrixLine, newV);
			this.Close();
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void newVal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marking the key handled drops it. Digits, minus, dot and backspace pass in any
			// order, which is why ok_Click can still fail to parse.
			if(!char.IsNumber(e.KeyChar) && e.KeyChar != '-' && e.KeyChar != '.' && e.KeyChar != (char)Keys.Back)
				e.Handled = true;
		}
	}
}
