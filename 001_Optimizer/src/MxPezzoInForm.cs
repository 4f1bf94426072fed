using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using RalneVo.Share.v2;

namespace Optimizer
{
	#region MxPezzoInForm
	//================================================================================
	internal class MxPezzoInForm : Form
	{
		#region Fields
		private System.ComponentModel.IContainer components;
		private UltraGrid mxpezzo_ug;
		private System.Collections.ArrayList _table;
		#endregion

		#region Methods
		protected override void Dispose( bool disposing )
		//================================================================================
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		//================================================================================
		{
			this.mxpezzo_ug = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.mxpezzo_ug)).BeginInit();
			this.SuspendLayout();
			// 
			// mxpezzo_ug
			// 
			this.mxpezzo_ug.DisplayLayout.AddNewBox.Prompt = "Add ...";
			this.mxpezzo_ug.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.mxpezzo_ug.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.mxpezzo_ug.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mxpezzo_ug.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.mxpezzo_ug.DisplayLayout.Override.NullText = "";
			this.mxpezzo_ug.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mxpezzo_ug.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mxpezzo_ug.Location = new System.Drawing.Point(0, 0);
			this.mxpezzo_ug.Name = "mxpezzo_ug";
			this.mxpezzo_ug.Size = new System.Drawing.Size(1088, 273);
			this.mxpezzo_ug.TabIndex = 0;
			// 
			// MxPezzoInForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1088, 273);
			this.Controls.Add(this.mxpezzo_ug);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MxPezzoInForm";
			this.ShowInTaskbar = false;
			this.Text = "MxPezzoIn";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MxPezzoInForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.mxpezzo_ug)).EndInit();
			this.ResumeLayout(false);
		}

		//================================================================================
		public MxPezzoInForm()
		{
			InitializeComponent();
		}

		//================================================================================
		public void Empty()
		{
#if DEBUG
TrcMethods.MethodStarting( "MxPezzoInForm.Empty" );
#endif
		}

		//================================================================================
		public void Fill()
		{
#if DEBUG
TrcMethods.MethodStarting( "MxPezzoInForm.Fill" );
#endif
		}

		#endregion

		#region Events
		//================================================================================
		private void MxPezzoInForm_FormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
			e.Cancel = true;
			Visible = false;
		}
		#endregion
	}
	#endregion
}
