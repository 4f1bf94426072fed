/*
 * Builds the layout of the profile dialog: the OpenGL preview on top, then tool number, colour, DX
 * and DZ readouts and the buttons, and it wires the handlers of the other part. The spinner spans
 * 1 to 6 and the constructor may lower its maximum. OK starts disabled and is enabled only by a
 * valid load, a colour change or a reset. Texts with a '!' and a number prefix take the same form
 * as the keys passed to lang.GetMessage.
 */
namespace RalneVo.Tecno.v2
{
    partial class ProfileSettings
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here; the OpenGL contexts are
            // destroyed in the FormClosed handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileSettings));
			this.btnFromDxf = new System.Windows.Forms.Button();
			this.profileColor = new RalneVo.Controls.ColorPicker();
			this.label1 = new System.Windows.Forms.Label();
			this.ogc = new RalneVo.OpenGL.v2.OpenGLControl();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.DxfExplorer = new System.Windows.Forms.OpenFileDialog();
			this.toolNumbers = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.lblDx = new System.Windows.Forms.Label();
			this.txtDx = new RalneVo.Controls.EditBox();
			this.txtDz = new RalneVo.Controls.EditBox();
			this.lblDz = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.toolNumbers)).BeginInit();
			this.SuspendLayout();
			//
			// btnFromDxf
			//
			this.btnFromDxf.Location = new System.Drawing.Point(265, 501);
			this.btnFromDxf.Name = "btnFromDxf";
			this.btnFromDxf.Size = new System.Drawing.Size(124, 23);
			this.btnFromDxf.TabIndex = 6;
			this.btnFromDxf.Text = "!47Create Form DXF...";
			this.btnFromDxf.UseVisualStyleBackColor = true;
			this.btnFromDxf.Click += new System.EventHandler(this.btnFromDxf_Click);
			//
			// profileColor
			//
			this.profileColor.Color = System.Drawing.Color.Red;
			this.profileColor.Location = new System.Drawing.Point(247, 471);
			this.profileColor.Name = "profileColor";
			this.profileColor.Size = new System.Drawing.Size(48, 24);
			this.profileColor.TabIndex = 4;
			this.profileColor.ColorChanged += new System.EventHandler(this.profileColor_ColorChanged);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(168, 477);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "!48Tool Color:";
			//
			// ogc
			//
			this.ogc.BackColor = System.Drawing.Color.White;
			this.ogc.FarClippingPlane = 2000F;
			this.ogc.Location = new System.Drawing.Point(-3, 2);
			this.ogc.Name = "ogc";
			this.ogc.NearClippingPlane = 0F;
			this.ogc.Size = new System.Drawing.Size(550, 459);
			this.ogc.TabIndex = 0;
			this.ogc.ViewFrame = ((System.Drawing.RectangleF)(resources.GetObject("ogc.ViewFrame")));
			this.ogc.Draw += new System.EventHandler(this.ogc_Draw);
			//
			// btnOk
			//
			this.btnOk.Enabled = false;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(397, 501);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "!1Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(475, 501);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "!2Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// DxfExplorer
			//
			this.DxfExplorer.Filter = "DXF|*.dxf";
			this.DxfExplorer.Title = "Choose DXF";
			//
			// toolNumbers
			//
			this.toolNumbers.Location = new System.Drawing.Point(96, 475);
			this.toolNumbers.Maximum = new decimal(new int[] {
			6,
			0,
			0,
			0});
			this.toolNumbers.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.toolNumbers.Name = "toolNumbers";
			this.toolNumbers.Size = new System.Drawing.Size(50, 20);
			this.toolNumbers.TabIndex = 2;
			this.toolNumbers.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.toolNumbers.ValueChanged += new System.EventHandler(this.toolNumbers_ValueChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 477);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "!49Tool number:";
			//
			// btnReset
			//
			this.btnReset.Location = new System.Drawing.Point(184, 501);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 5;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			//
			// lblDx
			//
			this.lblDx.AutoSize = true;
			this.lblDx.Location = new System.Drawing.Point(353, 474);
			this.lblDx.Name = "lblDx";
			this.lblDx.Size = new System.Drawing.Size(25, 13);
			this.lblDx.TabIndex = 9;
			this.lblDx.Text = "DX:";
			//
			// txtDx
			//
			this.txtDx.ContentType = RalneVo.Controls.EditBoxContentType.FloatingPoint;
			this.txtDx.DecimalDigits = 2;
			this.txtDx.Enabled = false;
			this.txtDx.Location = new System.Drawing.Point(376, 469);
			this.txtDx.Name = "txtDx";
			this.txtDx.Size = new System.Drawing.Size(70, 20);
			this.txtDx.TabIndex = 10;
			this.txtDx.Text = "0";
			//
			// txtDz
			//
			this.txtDz.ContentType = RalneVo.Controls.EditBoxContentType.FloatingPoint;
			this.txtDz.DecimalDigits = 2;
			this.txtDz.Enabled = false;
			this.txtDz.Location = new System.Drawing.Point(475, 469);
			this.txtDz.Name = "txtDz";
			this.txtDz.Size = new System.Drawing.Size(70, 20);
			this.txtDz.TabIndex = 12;
			this.txtDz.Text = "0";
			//
			// lblDz
			//
			this.lblDz.AutoSize = true;
			this.lblDz.Location = new System.Drawing.Point(452, 474);
			this.lblDz.Name = "lblDz";
			this.lblDz.Size = new System.Drawing.Size(25, 13);
			this.lblDz.TabIndex = 11;
			this.lblDz.Text = "DZ:";
			//
			// ProfileSettings
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(549, 529);
			this.Controls.Add(this.txtDz);
			this.Controls.Add(this.lblDz);
			this.Controls.Add(this.txtDx);
			this.Controls.Add(this.lblDx);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.toolNumbers);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.ogc);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.profileColor);
			this.Controls.Add(this.btnFromDxf);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProfileSettings";
			this.Text = "!46Profile Settings";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProfileSettings_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.toolNumbers)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        private System.Windows.Forms.Button btnFromDxf;
        private RalneVo.Controls.ColorPicker profileColor;
        private System.Windows.Forms.Label label1;
		private RalneVo.OpenGL.v2.OpenGLControl ogc;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog DxfExplorer;
		private System.Windows.Forms.NumericUpDown toolNumbers;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Label lblDx;
        private RalneVo.Controls.EditBox txtDx;
        private RalneVo.Controls.EditBox txtDz;
		/// <summary>
		/// Set by the constructor, not by InitializeComponent, and used for the form's texts and
		/// messages.
		/// </summary>
		private RalneVo.ClassLibraries.PrinefenLanguage lang;
        private System.Windows.Forms.Label lblDz;
        #endregion
    }
}
