/*
 * Shows a field picker as a pop-up at the mouse pointer, clamped to the primary screen's working
 * area. On first load OnLoad records the form's size, then PositionForm restores that size, or
 * shrinks it to one pixel when quickClose is set, before placing the form. Derived pickers write
 * the selected field and index, which callers read through read-only properties.
 */
namespace RalneVo.FieldSelector.v2 {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	internal class FieldForm : System.Windows.Forms.Form {
		private RalneVo.FieldSelector.v2.FieldSelector.FieldsType	_fieldsType;
		/// <summary>
		/// Protected so derived pickers can set the selection; SelectedField and SelectedIndex only
		/// expose it.
		/// </summary>
		protected string							_selectedField;
		protected int								_selectedIndex;
		/// <summary>
		/// The design size, captured once; both being zero means it has not been recorded yet.
		/// </summary>
		private int									origWidth, origHeight;
		public bool									quickClose;

		public string[] areaNames=new string[72];

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FieldForm()
		{
			/// <summary>Constructor</summary>
			InitializeComponent();
		}

		///////////////////////////////////////////////////////////////
		#region Properties
		public RalneVo.FieldSelector.v2.FieldSelector.FieldsType FieldsType { get { return _fieldsType; } set { _fieldsType=value; } }
		public string SelectedField { get { return _selectedField; } }
		public int SelectedIndex { get { return _selectedIndex; } }
		#endregion

		///////////////////////////////////////////////////////////////
		#region Protected methods
		protected void PositionForm() {
			System.Drawing.Point pos=Cursor.Position;
			// Size is set before placement because the clamping below uses the current Width and
			// Height.
			if (quickClose) {
				this.Width=1;
				this.Height=1;
			} else {
				this.Height=this.origHeight;
				this.Width=this.origWidth;
			}
			// With working width 1920, pointer X 1800 and width 292, 2092 overflows, so Left
			// becomes 1628.
			if (pos.X + this.Width > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width)
				this.Left=System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width-this.Width;
			else
				this.Left=pos.X;
			if (pos.Y + this.Height > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
				this.Top=System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height-this.Height;
			else
				this.Top=pos.Y;
		}
		#endregion

		///////////////////////////////////////////////////////////////
		#region Overrides
		protected override void OnLoad(System.EventArgs e) {
			/// <summary>OnLoad Event</summary>
			base.OnLoad(e);
			// Recording only on the first load keeps a one-pixel quick-close size from overwriting
			// the real size.
			if (origHeight==0 && origWidth==0) {
				this.origHeight=this.Height;
				this.origWidth=this.Width;
			}
			this.PositionForm();
		}
		#endregion

		private void FieldForm_Load(object sender, System.EventArgs e) {
			/// <summary>Load Event</summary>
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			/// <summary>Dispose</summary>
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FieldForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "FieldForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FieldForm";
			this.Load += new System.EventHandler(this.FieldForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
