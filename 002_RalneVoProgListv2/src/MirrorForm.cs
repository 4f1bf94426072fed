/*
 * Dialog that lists every second mirror flag next to its field name and lets the user tick the
 * fields whose mirroring is disabled. The constructor copies the incoming flags, builds a
 * two-column table from the odd indexes and binds it to the grid. The grid can be edited only at
 * password level 2 or higher. Ok writes the ticks back into the copy, which GetMirrorSettings
 * returns, while Cancel leaves the copy as it was first passed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;

using Infragistics.Win.UltraWinGrid;

using RalneVo.ClassLibraries;
using RalneVo.Password.v2;


namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Summary description for MirrorForm.
	/// </summary>
	public class MirrorForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinGrid.UltraGrid mirrorGrid;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private bool[] _AreaDefinition;
		private DataTable _dataTable;
		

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

		
		private void InitializeComponent()
		{
			this.mirrorGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.mirrorGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// mirrorGrid
			// 
			this.mirrorGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mirrorGrid.Location = new System.Drawing.Point(8, 7);
			this.mirrorGrid.Name = "mirrorGrid";
			this.mirrorGrid.Size = new System.Drawing.Size(211, 387);
			this.mirrorGrid.TabIndex = 13;
			this.mirrorGrid.Text = "Mirror Deactivation";
			// 
			// ok
			// 
			this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(51, 399);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(75, 23);
			this.ok.TabIndex = 12;
			this.ok.Text = "&Ok";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(139, 399);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(75, 23);
			this.cancel.TabIndex = 11;
			this.cancel.Text = "&Cancel";
			// 
			// MirrorForm
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(227, 429);
			this.Controls.Add(this.mirrorGrid);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "MirrorForm";
			this.Text = "Mirror Deactivation";
			((System.ComponentModel.ISupportInitialize)(this.mirrorGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#region Constructor
		public MirrorForm(string[] fieldsText,bool[] mirrorOption)
		{
			InitializeComponent();
			InizializeForm(fieldsText,mirrorOption);
		}
		#endregion
		#region Form General Methods
		private void ok_Click(object sender, System.EventArgs e)
		{
			UpdateData();
		}

		private void InizializeForm(string[] fieldsText,bool[] mirrorOption)
		{
			// If either array is null, the table is never built and the grid stays empty.
			if(fieldsText == null || mirrorOption == null)
				return;
			_dataTable = new DataTable("MirrorTable");
			DataColumn posCol = new DataColumn("Field",typeof(string));
			posCol.MaxLength = 10;
			_dataTable.Columns.Add(posCol);

			DataColumn descCol = new DataColumn("Disable Mirror", typeof(bool));
			_dataTable.Columns.Add(descCol);

			_AreaDefinition = new bool[mirrorOption.Length];

			// Even indexes are copied but never shown, so they come back unchanged. With six
			// flags, rows are made for indexes 1, 3 and 5.
			for(int i=0;i<mirrorOption.Length;i++)
			{
				_AreaDefinition[i] = mirrorOption[i];
				if(i%2==1)
				{
					DataRow newRow = _dataTable.NewRow();
					newRow["Field"] = fieldsText[i];
					newRow["Disable Mirror"] = mirrorOption[i];
					_dataTable.Rows.Add(newRow);
				}
			}

			mirrorGrid.DataSource = _dataTable;
			TpaPassword pwd = new TpaPassword();
			mirrorGrid.Enabled = (pwd.CurrentPasswordLevel >= 2);
		}
		private void UpdateData()
		{
			if(_dataTable == null)
				return;
			for(int ix=0;ix<_dataTable.Rows.Count;ix++)
			{
                System.Data.DataRow currentRow = _dataTable.Rows[ix];

				// Row ix maps back to flag 2*ix+1, so the third row (ix 2) sets index 5.
				_AreaDefinition[(ix*2)+1] = (bool) currentRow[1];

			}
		}
		public bool[] GetMirrorSettings()
		{
			return _AreaDefinition;
		}
		#endregion
	}
}
