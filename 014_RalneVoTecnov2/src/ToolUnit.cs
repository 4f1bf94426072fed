/*
 * Dialog that lists the unit*.bmp pictures in the SimulModel\UnitModel subfolder of the system
 * folder, by file name without extension, previews the selected one and exposes its name through
 * UnitName. On load it fills the list and preselects the name passed in if it is present. The
 * _inLoading flag keeps that preselection from enabling Ok, so Ok becomes available only after an
 * entry is picked once loading is done.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using System.IO;


namespace RalneVo.Tecno.v2
{
	public class ToolUnit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grlList;
		private System.Windows.Forms.PictureBox pictModel;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListBox lstUnit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components=null;
		private string _simulUnitFolder;
		private string _unitName="";
		/// <summary>
		/// Set while ToolUnit_Load fills the list, so selections made by code do not enable Ok.
		/// </summary>
		private bool _inLoading=false;
		/// <summary>
		/// unitName is the initial selection; an empty string means no preselection.
		/// </summary>
		public ToolUnit(TpaLanguage lang,Tool tool,string unitName)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			this._simulUnitFolder=TpaIni.GetDirSystem()+"\\SimulModel\\UnitModel";
			this._unitName=unitName;
			// Called after InitializeComponent, once all controls exist.
			lang.ApplyMessagesToForm(this);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			if(disposing && this.pictModel!=null && this.pictModel.Image!=null)
			{
				this.pictModel.Image.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

        /// <summary>
       /// Init Base Component 
       /// </summary>
       private void InitializeComponent() {
            this.grlList = new System.Windows.Forms.GroupBox();
            this.lstUnit = new System.Windows.Forms.ListBox();
            this.pictModel = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grlList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictModel)).BeginInit();
            this.SuspendLayout();
            // 
            // grlList
            // 
            this.grlList.Controls.Add(this.lstUnit);
            this.grlList.Location = new System.Drawing.Point(1, 2);
            this.grlList.Name = "grlList";
            this.grlList.Size = new System.Drawing.Size(139, 300);
            this.grlList.TabIndex = 0;
            this.grlList.TabStop = false;
            this.grlList.Text = "!51Unit List";
            // 
            // lstUnit
            // 
            this.lstUnit.FormattingEnabled = true;
            this.lstUnit.Location = new System.Drawing.Point(7, 20);
            this.lstUnit.Name = "lstUnit";
            this.lstUnit.Size = new System.Drawing.Size(120, 277);
            this.lstUnit.TabIndex = 0;
            this.lstUnit.SelectedIndexChanged += new System.EventHandler(this.lstUnit_SelectedIndexChanged);
            // 
            // pictModel
            // 
            this.pictModel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictModel.Location = new System.Drawing.Point(147, 2);
            this.pictModel.Name = "pictModel";
            this.pictModel.Size = new System.Drawing.Size(300, 300);
            this.pictModel.TabIndex = 1;
            this.pictModel.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(375, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "!2Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(297, 308);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "!1Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // ToolUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 335);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pictModel);
            this.Controls.Add(this.grlList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ToolUnit";
            this.Text = "!51ToolUnit";
            this.Load += new System.EventHandler(this.ToolUnit_Load);
            this.grlList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictModel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private void ToolUnit_Load(object sender, EventArgs e)
		{
			this._inLoading=true;
			DirectoryInfo DI=new DirectoryInfo(this._simulUnitFolder);
			if(DI.Exists)
			{
				// If the folder is missing, the list stays empty and Ok stays disabled.
				FileInfo[] FIs=DI.GetFiles("unit*.bmp");
				this.lstUnit.BeginUpdate();
				foreach(FileInfo FI in FIs)
				{
					this.lstUnit.Items.Add(FI.Name.Replace(FI.Extension,""));
				}
				this.lstUnit.EndUpdate();
				// Preselects only a name that is in the list; otherwise nothing is selected and
				// UnitName keeps the passed value.
				if(this._unitName!="" && this.lstUnit.Items.Contains(this._unitName))
				{
					this.lstUnit.SelectedItem=this._unitName;
				}
			}
			this._inLoading=false;
		}
		private void lstUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// For example, selecting "unit3" loads unit3.bmp from the unit folder.
			Image oldImage=this.pictModel.Image;
			this.pictModel.Image=Image.FromFile(this._simulUnitFolder+"\\"+
				this.lstUnit.SelectedItem.ToString()+".bmp");
			if(oldImage!=null)
			{
				oldImage.Dispose();
			}
			this._unitName=this.lstUnit.SelectedItem.ToString();
			if(!this._inLoading)
			{
				btnOk.Enabled=true;
			}
		}
		/// <summary>
		/// Returns the last selected name, or the constructor's name if nothing has been selected.
		/// </summary>
		public string UnitName
		{
			get
			{
				return this._unitName;
			}
			set
			{
				this._unitName=value;
			}
		}
	}
}
