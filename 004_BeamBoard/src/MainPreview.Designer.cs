using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using RalneVo.ClassLibraries;
using Infragistics.Win.UltraWinGrid;
using Tao.OpenGl;
using Tao.Platform.Windows;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
namespace BeamBoard {
	/// <summary>
	/// Description of MainPreview.
	/// </summary>

	public partial class MainPreview : System.Windows.Forms.UserControl {

		// Tooltip sui residui
		public delegate void delTooltipResiduo(string sTag, int nX, int nY);
		public delegate void delTooltipResiduoHide();

		private static string[] _textureFileName = new string[2];
		internal static int _fontBase = 0;
		internal static Tao.Platform.Windows.Gdi.GLYPHMETRICSFLOAT[] gmf = new Tao.Platform.Windows.Gdi.GLYPHMETRICSFLOAT[256];
		internal static int[] texture = new int[2]; 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ctrOGL = new Tao.Platform.Windows.SimpleOpenGlControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsSolchi = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTagli = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSolchi = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsFinestre = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEtichette = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEliminaTaglio = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsModificaTaglio = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrOGL
            // 
            this.ctrOGL.AccumBits = ((byte)(0));
            this.ctrOGL.AutoCheckErrors = false;
            this.ctrOGL.AutoFinish = false;
            this.ctrOGL.AutoMakeCurrent = false;
            this.ctrOGL.AutoSwapBuffers = false;
            this.ctrOGL.BackColor = System.Drawing.Color.Crimson;
            this.ctrOGL.ColorBits = ((byte)(32));
            this.ctrOGL.ContextMenuStrip = this.contextMenuStrip1;
            this.ctrOGL.DepthBits = ((byte)(16));
            this.ctrOGL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrOGL.Location = new System.Drawing.Point(0, 0);
            this.ctrOGL.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctrOGL.Name = "ctrOGL";
            this.ctrOGL.Size = new System.Drawing.Size(538, 614);
            this.ctrOGL.StencilBits = ((byte)(0));
            this.ctrOGL.TabIndex = 0;
            this.ctrOGL.Load += new System.EventHandler(this.ctrOGL_Load);
            this.ctrOGL.Paint += new System.Windows.Forms.PaintEventHandler(this.ctrOGL_Paint);
            this.ctrOGL.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ctrOGL_MouseMove);
            this.ctrOGL.MouseLeave += new System.EventHandler(this.ctrOGL_MouseLeave);
            this.ctrOGL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ctrOGL_MouseClick);
            this.ctrOGL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctrOGL_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSolchi,
            this.tsTagli});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(107, 48);
            // 
            // tsSolchi
            // 
            this.tsSolchi.Name = "tsSolchi";
            this.tsSolchi.Size = new System.Drawing.Size(106, 22);
            this.tsSolchi.Text = "Solchi";
            // 
            // tsTagli
            // 
            this.tsTagli.Name = "tsTagli";
            this.tsTagli.Size = new System.Drawing.Size(106, 22);
            this.tsTagli.Text = "Tagli";
            this.tsTagli.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsTagli_DropDownItemClicked);
            // 
            // cmsSolchi
            // 
            this.cmsSolchi.Name = "cmsSolchi";
            this.cmsSolchi.Size = new System.Drawing.Size(119, 22);
            this.cmsSolchi.Text = "Solchi ..";
            this.cmsSolchi.Click += new System.EventHandler(this.cmsSolchi_Click);
            // 
            // cmsFinestre
            // 
            this.cmsFinestre.Name = "cmsFinestre";
            this.cmsFinestre.Size = new System.Drawing.Size(119, 22);
            this.cmsFinestre.Text = "Finestre ..";
            this.cmsFinestre.Click += new System.EventHandler(this.cmsFinestre_Click);
            // 
            // cmsEtichette
            // 
            this.cmsEtichette.Name = "cmsEtichette";
            this.cmsEtichette.Size = new System.Drawing.Size(119, 22);
            this.cmsEtichette.Text = "Etichette ..";
            this.cmsEtichette.Click += new System.EventHandler(this.cmsEtichette_Click);
            // 
            // cmsEliminaTaglio
            // 
            this.cmsEliminaTaglio.Name = "cmsEliminaTaglio";
            this.cmsEliminaTaglio.Size = new System.Drawing.Size(119, 22);
            this.cmsEliminaTaglio.Text = "Elimina taglio ..";
            this.cmsEliminaTaglio.Click += new System.EventHandler(this.cmsEliminaTaglio_Click);
            // 
            // cmsModificaTaglio
            // 
            this.cmsModificaTaglio.Name = "cmsModificaTaglio";
            this.cmsModificaTaglio.Size = new System.Drawing.Size(119, 22);
            this.cmsModificaTaglio.Text = "Modifica taglio ..";
            this.cmsModificaTaglio.Click += new System.EventHandler(this.cmsModificaTaglio_Click);
            // 
            // MainPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctrOGL);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MainPreview";
            this.Size = new System.Drawing.Size(538, 614);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
