/*
 * Edits a 32×32 24-bit bitmap, iconImg, through one long-lived Graphics, g, while pbIcon shows it
 * magnified by SCALE with an optional grid. Mouse handlers turn screen coordinates into icon
 * pixels by integer division by SCALE. Pen and fill tools draw at once. Line, rectangle and
 * ellipse tools are only previewed in pbIcon_Paint on a clone while dragging, and are committed on
 * MouseUp. Each committing step first pushes a clone onto iconStack for Undo. A selection floats
 * as selectImg over the image until Unselect stamps it back. Magenta is the background colour and
 * is made transparent in the preview. Save closes the dialog with DialogResult.OK after checking
 * the name against the ImageCollection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Globalization;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	public class ToolImageEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each icon pixel covers SCALE×SCALE screen pixels, so mouse X 83 maps to icon column 83 /
		/// 8 = 10.
		/// </summary>
		private const int SCALE = 8;
		private enum EditModeEnum 
		{
			Pen, Line, Fill, Rect, RectFill, Circle, CircleFill,
			Select
		}

		/// <summary>
		/// Stays null until Language is assigned; the Save warnings read their texts from it.
		/// </summary>
		private TpaLanguage lang;
		/// <summary>
		/// Makes the Language setter take effect only once; later assignments are ignored.
		/// </summary>
		private bool languageSet = false;
		
		private bool showGrid = true;
		private Bitmap iconImg;
		private ToolImageCollection images;
		/// <summary>
		/// Created in the constructor over iconImg; every committed edit is drawn through it, so
		/// its transform must be reset after use.
		/// </summary>
		private Graphics g;
		private EditModeEnum editMode;
		private Color leftColor = Color.Black;
		private Color rightColor = Color.White;
		private bool mouseDown = false;
		private Color currColor;
		/// <summary>
		/// Drag origin in screen coordinates, not yet divided by SCALE.
		/// </summary>
		private int startX, startY;
		/// <summary>
		/// Holds clones of iconImg taken before each edit; Undo pops them and the Undo tool is
		/// enabled only while it is non-empty.
		/// </summary>
		private Stack iconStack;
		private Bitmap selectImg = null;
		private Bitmap clipImg = null;
		/// <summary>
		/// Top-left of the floating selection in icon pixels.
		/// </summary>
		private Point selectPos = Point.Empty;
		/// <summary>
		/// Icon-pixel distance from the mouse to the selection corner during a drag, so the
		/// selection keeps its grip point.
		/// </summary>
		private Point selectPosOffset = Point.Empty;
		/// <summary>
		/// Width and Height are one less than the pixel count (a span from 2 to 5 has Width 3),
		/// hence the +1 wherever pixels are copied or filled.
		/// </summary>
		private Rectangle selectRect = Rectangle.Empty;
		private bool showSelectImg = false;
		private bool showSelection = false;
		/// <summary>
		/// True once the selected pixels have been lifted off iconImg and their area filled with
		/// rightColor; Unselect must then draw them back.
		/// </summary>
		private bool selectionMoved = false;
		/// <summary>
		/// True while selectImg came from the clipboard and is not yet on iconImg.
		/// </summary>
		private bool selectionPaste = false;
		/// <summary>
		/// Name given through IconName, so Save lets an image keep its own name without a duplicate
		/// warning.
		/// </summary>
		private string _firstKeyImage = string.Empty;

		private System.Windows.Forms.Panel ToolImageEdit_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ToolImageEdit_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ToolImageEdit_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ToolImageEdit_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ToolImageEdit_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbars;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.PictureBox pbIcon;
		private System.Windows.Forms.StatusBarPanel panelPos;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.Panel panel16;
		private System.Windows.Forms.Panel panel17;
		private System.Windows.Forms.Panel panel18;
		private System.Windows.Forms.Panel panel19;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.PictureBox pbPreview;
		private System.Windows.Forms.Panel panLeft;
		private System.Windows.Forms.Panel panRight;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private System.ComponentModel.IContainer components;

		public ToolImageEdit()
		{
			// Must run first: PushIcon below reads the Undo tool from toolbars.
			InitializeComponent();

			iconStack = new Stack();
			iconImg = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			PushIcon();

			// 32 × 8 + 4 = 260; the extra 4 is the Fixed3D border that Paint subtracts.
			pbIcon.Size = new System.Drawing.Size(32 * SCALE + 4, 32 * SCALE + 4);
			g = Graphics.FromImage(iconImg);
			// Magenta marks background pixels; RefreshPreview turns them transparent.
			g.FillRectangle(new SolidBrush(Color.Magenta), 0, 0, 32, 32);
			iconStack.Clear();
			toolbars.Tools["Undo"].SharedProps.Enabled = false;

			RefreshPreview();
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Tools");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tool");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grid", "");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ToolsToolbar");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pen", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Line", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Color Fill", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rectangle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Rectangle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Circle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Circle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "Tools");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ImageToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rotate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Horizontal");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Vertical");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grid", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rotate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Horizontal");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Vertical");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tool");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pen", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Line", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Color Fill", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rectangle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Rectangle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Circle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Circle", "Tools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rotate");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Horizontal");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flip Vertical");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Up");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Down");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Left");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Shift Right");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Circle", "Tools");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Color Fill", "Tools");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Circle", "Tools");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Filled Rectangle", "Tools");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grid", "");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Line", "Tools");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pen", "Tools");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rectangle", "Tools");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "Tools");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolImageEdit));
			this.toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ToolImageEdit_Fill_Panel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pbPreview = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel19 = new System.Windows.Forms.Panel();
			this.panel18 = new System.Windows.Forms.Panel();
			this.panel17 = new System.Windows.Forms.Panel();
			this.panel16 = new System.Windows.Forms.Panel();
			this.panel15 = new System.Windows.Forms.Panel();
			this.panel14 = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.panel12 = new System.Windows.Forms.Panel();
			this.panel11 = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.panel9 = new System.Windows.Forms.Panel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panRight = new System.Windows.Forms.Panel();
			this.panLeft = new System.Windows.Forms.Panel();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pbIcon = new System.Windows.Forms.PictureBox();
			this._ToolImageEdit_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolImageEdit_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolImageEdit_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.panelPos = new System.Windows.Forms.StatusBarPanel();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.toolbars)).BeginInit();
			this.ToolImageEdit_Fill_Panel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelPos)).BeginInit();
			this.SuspendLayout();
			// 
			// toolbars
			// 
			this.toolbars.DesignerFlags = 1;
			this.toolbars.DockWithinContainer = this;
			optionSet1.AllowAllUp = false;
			this.toolbars.OptionSets.Add(optionSet1);
			this.toolbars.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			ultraToolbar1.Text = "MainMenu";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				popupMenuTool1,
				popupMenuTool2,
				popupMenuTool3,
				popupMenuTool4,
				popupMenuTool5});
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			ultraToolbar2.FloatingLocation = new System.Drawing.Point(26, 172);
			ultraToolbar2.FloatingSize = new System.Drawing.Size(172, 22);
			ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			ultraToolbar2.Text = "MainToolbar";
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			stateButtonTool1.Checked = true;
			stateButtonTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool1,
				buttonTool2,
				buttonTool3,
				buttonTool4,
				buttonTool5,
				buttonTool6,
				buttonTool7,
				stateButtonTool1});
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			ultraToolbar3.DockedRow = 0;
			ultraToolbar3.FloatingSize = new System.Drawing.Size(176, 22);
			ultraToolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar3.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar3.Text = "ToolsToolbar";
			stateButtonTool2.Checked = true;
			stateButtonTool4.InstanceProps.IsFirstInGroup = true;
			stateButtonTool5.InstanceProps.IsFirstInGroup = true;
			stateButtonTool9.InstanceProps.IsFirstInGroup = true;
			ultraToolbar3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				stateButtonTool2,
				stateButtonTool3,
				stateButtonTool4,
				stateButtonTool5,
				stateButtonTool6,
				stateButtonTool7,
				stateButtonTool8,
				stateButtonTool9});
			ultraToolbar4.DockedColumn = 1;
			ultraToolbar4.DockedRow = 1;
			ultraToolbar4.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar4.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			ultraToolbar4.Text = "ImageToolbar";
			buttonTool11.InstanceProps.IsFirstInGroup = true;
			buttonTool15.InstanceProps.IsFirstInGroup = true;
			ultraToolbar4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool8,
				buttonTool9,
				buttonTool10,
				buttonTool11,
				buttonTool12,
				buttonTool13,
				buttonTool14,
				buttonTool15});
			this.toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
				ultraToolbar1,
				ultraToolbar2,
				ultraToolbar3,
				ultraToolbar4});
			popupMenuTool6.SharedProps.Caption = "!10File";
			buttonTool18.InstanceProps.IsFirstInGroup = true;
			buttonTool19.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool16,
				buttonTool17,
				buttonTool18,
				buttonTool19});
			popupMenuTool7.SharedProps.Caption = "!15Edit";
			buttonTool20.InstanceProps.IsFirstInGroup = true;
			buttonTool21.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool20,
				buttonTool21,
				buttonTool22,
				buttonTool23});
			popupMenuTool8.SharedProps.Caption = "!20View";
			stateButtonTool10.Checked = true;
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				stateButtonTool10});
			popupMenuTool9.SharedProps.Caption = "!31Image";
			buttonTool27.InstanceProps.IsFirstInGroup = true;
			buttonTool31.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool24,
				buttonTool25,
				buttonTool26,
				buttonTool27,
				buttonTool28,
				buttonTool29,
				buttonTool30,
				buttonTool31});
			popupMenuTool10.SharedProps.Caption = "!22Tool";
			stateButtonTool11.Checked = true;
			stateButtonTool13.InstanceProps.IsFirstInGroup = true;
			stateButtonTool14.InstanceProps.IsFirstInGroup = true;
			stateButtonTool18.InstanceProps.IsFirstInGroup = true;
			popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				stateButtonTool11,
				stateButtonTool12,
				stateButtonTool13,
				stateButtonTool14,
				stateButtonTool15,
				stateButtonTool16,
				stateButtonTool17,
				stateButtonTool18});
			appearance1.Image = resources.GetObject("appearance1.Image");
			buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance1;
			buttonTool32.SharedProps.Caption = "!11Import";
			appearance2.Image = resources.GetObject("appearance2.Image");
			buttonTool33.SharedProps.AppearancesSmall.Appearance = appearance2;
			buttonTool33.SharedProps.Caption = "!12Export";
			appearance3.Image = resources.GetObject("appearance3.Image");
			buttonTool34.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonTool34.SharedProps.Caption = "!13Save";
			appearance4.Image = resources.GetObject("appearance4.Image");
			buttonTool35.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonTool35.SharedProps.Caption = "!14Exit";
			appearance5.Image = resources.GetObject("appearance5.Image");
			buttonTool36.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonTool36.SharedProps.Caption = "!17Cut";
			buttonTool36.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance6.Image = resources.GetObject("appearance6.Image");
			buttonTool37.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool37.SharedProps.Caption = "!18Copy";
			buttonTool37.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance7.Image = resources.GetObject("appearance7.Image");
			buttonTool38.SharedProps.AppearancesSmall.Appearance = appearance7;
			buttonTool38.SharedProps.Caption = "!19Paste";
			buttonTool38.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance8.Image = resources.GetObject("appearance8.Image");
			buttonTool39.SharedProps.AppearancesSmall.Appearance = appearance8;
			buttonTool39.SharedProps.Caption = "!39Clear";
			appearance9.Image = resources.GetObject("appearance9.Image");
			buttonTool40.SharedProps.AppearancesSmall.Appearance = appearance9;
			buttonTool40.SharedProps.Caption = "!32Rotate";
			appearance10.Image = resources.GetObject("appearance10.Image");
			buttonTool41.SharedProps.AppearancesSmall.Appearance = appearance10;
			buttonTool41.SharedProps.Caption = "!33Flip Horizontal";
			appearance11.Image = resources.GetObject("appearance11.Image");
			buttonTool42.SharedProps.AppearancesSmall.Appearance = appearance11;
			buttonTool42.SharedProps.Caption = "!34Flip Vertical";
			appearance12.Image = resources.GetObject("appearance12.Image");
			buttonTool43.SharedProps.AppearancesSmall.Appearance = appearance12;
			buttonTool43.SharedProps.Caption = "!35Shift Up";
			appearance13.Image = resources.GetObject("appearance13.Image");
			buttonTool44.SharedProps.AppearancesSmall.Appearance = appearance13;
			buttonTool44.SharedProps.Caption = "!36Shift Down";
			appearance14.Image = resources.GetObject("appearance14.Image");
			buttonTool45.SharedProps.AppearancesSmall.Appearance = appearance14;
			buttonTool45.SharedProps.Caption = "!37Shift Left";
			appearance15.Image = resources.GetObject("appearance15.Image");
			buttonTool46.SharedProps.AppearancesSmall.Appearance = appearance15;
			buttonTool46.SharedProps.Caption = "!38Shift Right";
			stateButtonTool19.OptionSetKey = "Tools";
			appearance16.Image = resources.GetObject("appearance16.Image");
			stateButtonTool19.SharedProps.AppearancesSmall.Appearance = appearance16;
			stateButtonTool19.SharedProps.Caption = "!28Circle";
			stateButtonTool20.OptionSetKey = "Tools";
			appearance17.Image = resources.GetObject("appearance17.Image");
			stateButtonTool20.SharedProps.AppearancesSmall.Appearance = appearance17;
			stateButtonTool20.SharedProps.Caption = "!25Color Fill";
			stateButtonTool21.OptionSetKey = "Tools";
			appearance18.Image = resources.GetObject("appearance18.Image");
			stateButtonTool21.SharedProps.AppearancesSmall.Appearance = appearance18;
			stateButtonTool21.SharedProps.Caption = "!29Filled Circle";
			stateButtonTool22.OptionSetKey = "Tools";
			appearance19.Image = resources.GetObject("appearance19.Image");
			stateButtonTool22.SharedProps.AppearancesSmall.Appearance = appearance19;
			stateButtonTool22.SharedProps.Caption = "!27Filled Rectangle";
			stateButtonTool23.Checked = true;
			appearance20.Image = resources.GetObject("appearance20.Image");
			stateButtonTool23.SharedProps.AppearancesSmall.Appearance = appearance20;
			stateButtonTool23.SharedProps.Caption = "!21Grid";
			stateButtonTool24.OptionSetKey = "Tools";
			appearance21.Image = resources.GetObject("appearance21.Image");
			stateButtonTool24.SharedProps.AppearancesSmall.Appearance = appearance21;
			stateButtonTool24.SharedProps.Caption = "!24Line";
			stateButtonTool25.Checked = true;
			stateButtonTool25.OptionSetKey = "Tools";
			appearance22.Image = resources.GetObject("appearance22.Image");
			stateButtonTool25.SharedProps.AppearancesSmall.Appearance = appearance22;
			stateButtonTool25.SharedProps.Caption = "!23Pen";
			stateButtonTool26.OptionSetKey = "Tools";
			appearance23.Image = resources.GetObject("appearance23.Image");
			stateButtonTool26.SharedProps.AppearancesSmall.Appearance = appearance23;
			stateButtonTool26.SharedProps.Caption = "!26Rectangle";
			stateButtonTool27.OptionSetKey = "Tools";
			appearance24.Image = resources.GetObject("appearance24.Image");
			stateButtonTool27.SharedProps.AppearancesSmall.Appearance = appearance24;
			stateButtonTool27.SharedProps.Caption = "!30Select";
			appearance25.Image = resources.GetObject("appearance25.Image");
			buttonTool47.SharedProps.AppearancesSmall.Appearance = appearance25;
			buttonTool47.SharedProps.Caption = "!16Undo";
			buttonTool47.SharedProps.Enabled = false;
			buttonTool47.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				popupMenuTool6,
				popupMenuTool7,
				popupMenuTool8,
				popupMenuTool9,
				popupMenuTool10,
				buttonTool32,
				buttonTool33,
				buttonTool34,
				buttonTool35,
				buttonTool36,
				buttonTool37,
				buttonTool38,
				buttonTool39,
				buttonTool40,
				buttonTool41,
				buttonTool42,
				buttonTool43,
				buttonTool44,
				buttonTool45,
				buttonTool46,
				stateButtonTool19,
				stateButtonTool20,
				stateButtonTool21,
				stateButtonTool22,
				stateButtonTool23,
				stateButtonTool24,
				stateButtonTool25,
				stateButtonTool26,
				stateButtonTool27,
				buttonTool47});
			this.toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbars_ToolClick);
			// 
			// ToolImageEdit_Fill_Panel
			// 
			this.ToolImageEdit_Fill_Panel.Controls.Add(this.groupBox1);
			this.ToolImageEdit_Fill_Panel.Controls.Add(this.panel1);
			this.ToolImageEdit_Fill_Panel.Controls.Add(this.txtName);
			this.ToolImageEdit_Fill_Panel.Controls.Add(this.label1);
			this.ToolImageEdit_Fill_Panel.Controls.Add(this.pbIcon);
			this.ToolImageEdit_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ToolImageEdit_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ToolImageEdit_Fill_Panel.Location = new System.Drawing.Point(24, 48);
			this.ToolImageEdit_Fill_Panel.Name = "ToolImageEdit_Fill_Panel";
			this.ToolImageEdit_Fill_Panel.Size = new System.Drawing.Size(366, 260);
			this.ToolImageEdit_Fill_Panel.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pbPreview);
			this.groupBox1.Location = new System.Drawing.Point(264, 196);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(96, 60);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "!41Preview";
			// 
			// pbPreview
			// 
			this.pbPreview.BackColor = System.Drawing.SystemColors.Window;
			this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbPreview.Location = new System.Drawing.Point(28, 16);
			this.pbPreview.Name = "pbPreview";
			this.pbPreview.Size = new System.Drawing.Size(36, 36);
			this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbPreview.TabIndex = 0;
			this.pbPreview.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel19);
			this.panel1.Controls.Add(this.panel18);
			this.panel1.Controls.Add(this.panel17);
			this.panel1.Controls.Add(this.panel16);
			this.panel1.Controls.Add(this.panel15);
			this.panel1.Controls.Add(this.panel14);
			this.panel1.Controls.Add(this.panel13);
			this.panel1.Controls.Add(this.panel12);
			this.panel1.Controls.Add(this.panel11);
			this.panel1.Controls.Add(this.panel10);
			this.panel1.Controls.Add(this.panel9);
			this.panel1.Controls.Add(this.panel8);
			this.panel1.Controls.Add(this.panel7);
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.panRight);
			this.panel1.Controls.Add(this.panLeft);
			this.panel1.Location = new System.Drawing.Point(264, 48);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(96, 144);
			this.panel1.TabIndex = 3;
			// 
			// panel19
			// 
			this.panel19.BackColor = System.Drawing.Color.White;
			this.panel19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel19.Location = new System.Drawing.Point(72, 48);
			this.panel19.Name = "panel19";
			this.panel19.Size = new System.Drawing.Size(24, 24);
			this.panel19.TabIndex = 17;
			this.panel19.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel18
			// 
			this.panel18.BackColor = System.Drawing.Color.Yellow;
			this.panel18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel18.Location = new System.Drawing.Point(0, 96);
			this.panel18.Name = "panel18";
			this.panel18.Size = new System.Drawing.Size(24, 24);
			this.panel18.TabIndex = 16;
			this.panel18.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel17
			// 
			this.panel17.BackColor = System.Drawing.Color.Magenta;
			this.panel17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel17.Location = new System.Drawing.Point(0, 72);
			this.panel17.Name = "panel17";
			this.panel17.Size = new System.Drawing.Size(24, 24);
			this.panel17.TabIndex = 15;
			this.panel17.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel16
			// 
			this.panel16.BackColor = System.Drawing.Color.Red;
			this.panel16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel16.Location = new System.Drawing.Point(24, 72);
			this.panel16.Name = "panel16";
			this.panel16.Size = new System.Drawing.Size(24, 24);
			this.panel16.TabIndex = 14;
			this.panel16.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel15
			// 
			this.panel15.BackColor = System.Drawing.Color.Aqua;
			this.panel15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel15.Location = new System.Drawing.Point(24, 96);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(24, 24);
			this.panel15.TabIndex = 13;
			this.panel15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel14
			// 
			this.panel14.BackColor = System.Drawing.Color.Lime;
			this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel14.Location = new System.Drawing.Point(48, 72);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(24, 24);
			this.panel14.TabIndex = 12;
			this.panel14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel13
			// 
			this.panel13.BackColor = System.Drawing.Color.Blue;
			this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel13.Location = new System.Drawing.Point(72, 72);
			this.panel13.Name = "panel13";
			this.panel13.Size = new System.Drawing.Size(24, 24);
			this.panel13.TabIndex = 11;
			this.panel13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel12
			// 
			this.panel12.BackColor = System.Drawing.Color.Gray;
			this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel12.Location = new System.Drawing.Point(24, 48);
			this.panel12.Name = "panel12";
			this.panel12.Size = new System.Drawing.Size(24, 24);
			this.panel12.TabIndex = 10;
			this.panel12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel11
			// 
			this.panel11.BackColor = System.Drawing.Color.Silver;
			this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel11.Location = new System.Drawing.Point(48, 48);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(24, 24);
			this.panel11.TabIndex = 9;
			this.panel11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel10
			// 
			this.panel10.BackColor = System.Drawing.Color.Olive;
			this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel10.Location = new System.Drawing.Point(0, 120);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(24, 24);
			this.panel10.TabIndex = 8;
			this.panel10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel9
			// 
			this.panel9.BackColor = System.Drawing.Color.Purple;
			this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel9.Location = new System.Drawing.Point(72, 120);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(24, 24);
			this.panel9.TabIndex = 7;
			this.panel9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel8
			// 
			this.panel8.BackColor = System.Drawing.Color.Maroon;
			this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel8.Location = new System.Drawing.Point(48, 120);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(24, 24);
			this.panel8.TabIndex = 6;
			this.panel8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel7
			// 
			this.panel7.BackColor = System.Drawing.Color.Teal;
			this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel7.Location = new System.Drawing.Point(48, 96);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(24, 24);
			this.panel7.TabIndex = 5;
			this.panel7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.Green;
			this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel6.Location = new System.Drawing.Point(24, 120);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(24, 24);
			this.panel6.TabIndex = 4;
			this.panel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.Navy;
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel5.Location = new System.Drawing.Point(72, 96);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(24, 24);
			this.panel5.TabIndex = 3;
			this.panel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Black;
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel4.Location = new System.Drawing.Point(0, 48);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(24, 24);
			this.panel4.TabIndex = 2;
			this.panel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetColor);
			// 
			// panRight
			// 
			this.panRight.BackColor = System.Drawing.Color.White;
			this.panRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panRight.Location = new System.Drawing.Point(48, 0);
			this.panRight.Name = "panRight";
			this.panRight.Size = new System.Drawing.Size(48, 48);
			this.panRight.TabIndex = 1;
			// 
			// panLeft
			// 
			this.panLeft.BackColor = System.Drawing.Color.Black;
			this.panLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panLeft.Location = new System.Drawing.Point(0, 0);
			this.panLeft.Name = "panLeft";
			this.panLeft.Size = new System.Drawing.Size(48, 48);
			this.panLeft.TabIndex = 0;
			// 
			// txtName
			// 
			this.txtName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtName.Location = new System.Drawing.Point(264, 20);
			this.txtName.MaxLength = 32;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(96, 20);
			this.txtName.TabIndex = 2;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(264, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "!40Image Name";
			// 
			// pbIcon
			// 
			this.pbIcon.BackColor = System.Drawing.Color.Magenta;
			this.pbIcon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbIcon.Location = new System.Drawing.Point(0, 0);
			this.pbIcon.Name = "pbIcon";
			this.pbIcon.Size = new System.Drawing.Size(260, 260);
			this.pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbIcon.TabIndex = 0;
			this.pbIcon.TabStop = false;
			this.pbIcon.MouseLeave += new System.EventHandler(this.pbIcon_MouseLeave);
			this.pbIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbIcon_MouseMove);
			this.pbIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbIcon_MouseDown);
			this.pbIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.pbIcon_Paint);
			this.pbIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbIcon_MouseUp);
			// 
			// _ToolImageEdit_Toolbars_Dock_Area_Left
			// 
			this._ToolImageEdit_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolImageEdit_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._ToolImageEdit_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ToolImageEdit_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ToolImageEdit_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 48);
			this._ToolImageEdit_Toolbars_Dock_Area_Left.Name = "_ToolImageEdit_Toolbars_Dock_Area_Left";
			this._ToolImageEdit_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(24, 260);
			this._ToolImageEdit_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbars;
			// 
			// _ToolImageEdit_Toolbars_Dock_Area_Right
			// 
			this._ToolImageEdit_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolImageEdit_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._ToolImageEdit_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ToolImageEdit_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ToolImageEdit_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(390, 48);
			this._ToolImageEdit_Toolbars_Dock_Area_Right.Name = "_ToolImageEdit_Toolbars_Dock_Area_Right";
			this._ToolImageEdit_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 260);
			this._ToolImageEdit_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbars;
			// 
			// _ToolImageEdit_Toolbars_Dock_Area_Top
			// 
			this._ToolImageEdit_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolImageEdit_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._ToolImageEdit_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ToolImageEdit_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ToolImageEdit_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ToolImageEdit_Toolbars_Dock_Area_Top.Name = "_ToolImageEdit_Toolbars_Dock_Area_Top";
			this._ToolImageEdit_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(390, 48);
			this._ToolImageEdit_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbars;
			// 
			// _ToolImageEdit_Toolbars_Dock_Area_Bottom
			// 
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 308);
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.Name = "_ToolImageEdit_Toolbars_Dock_Area_Bottom";
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(390, 0);
			this._ToolImageEdit_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbars;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 308);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.statusBarPanel1,
				this.panelPos});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(390, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 5;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Width = 290;
			// 
			// panelPos
			// 
			this.panelPos.Icon = ((System.Drawing.Icon)(resources.GetObject("panelPos.Icon")));
			this.panelPos.MinWidth = 100;
			this.panelPos.Name = "panelPos";
			// 
			// openFileDlg
			// 
			this.openFileDlg.DefaultExt = "bmp";
			this.openFileDlg.Filter = "Bitmap files|*.bmp|Image files|*.jpg|Icon files|*.ico|All files|*.*";
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.DefaultExt = "bmp";
			this.saveFileDlg.Filter = "Bitmap files|*.bmp|Image files|*.jpg|Icon files|*.ico|All files|*.*";
			// 
			// ToolImageEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(390, 330);
			this.Controls.Add(this.ToolImageEdit_Fill_Panel);
			this.Controls.Add(this._ToolImageEdit_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ToolImageEdit_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ToolImageEdit_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ToolImageEdit_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ToolImageEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "!9Tool Image Edit";
			((System.ComponentModel.ISupportInitialize)(this.toolbars)).EndInit();
			this.ToolImageEdit_Fill_Panel.ResumeLayout(false);
			this.ToolImageEdit_Fill_Panel.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelPos)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Accessor

		/// <summary>
		/// Set up the language of the editor.
		/// </summary>
		[Browsable(false)]
		public TpaLanguage Language
		{
			set
			{
				if (!languageSet)
				{
					this.lang = value;
					lang.ApplyMessagesToForm(this);
					lang.ApplyMessagesToUltraToolbar(toolbars);
					languageSet = true;
				}
			}
		}

		[Browsable(false)]
		public Bitmap IconImage
		{
			get 
			{
				// Returns a clone, so later edits in the form do not change the caller's bitmap.
				return (Bitmap)iconImg.Clone();
			}
			set 
			{
				// Clearing first leaves magenta wherever value is transparent or smaller than
				// 32×32.
				g.Clear(Color.Magenta);
				g.DrawImage(value, 0, 0);
				RefreshPreview();

				// The history belonged to the previous image, so it is dropped and Undo disabled.
				iconStack.Clear();
				toolbars.Tools["Undo"].SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// Mengisyaratkan koleksi image yang telah tersedia.
		/// </summary>
		public ToolImageCollection ImageCollection
		{
			set 
			{ 
				this.images = value; 
			}
		}

		[Browsable(false)]
		public string IconName 
		{
			get { return txtName.Text; }
			set
			{
				txtName.Text = value;
				// Recording the key lets Save accept this same name even if the collection already
				// contains it.
				_firstKeyImage = value;
			}
		}

		[Browsable(false)]
		public bool AllowEditName
		{
			get 
			{ 
				return !txtName.ReadOnly; 
			}
			set 
			{ 
				// Import only proposes a name when the box is editable.
				txtName.ReadOnly = !value; 
			}
		}

		#endregion

		#region Image Manipulation

		private void Cut()
		{
			// If the selection still lies over its source, the area is pushed and filled with
			// rightColor; a moved selection was already lifted in MouseMove, and a pasted one was
			// never on the image.
			Copy(ref clipImg);
			if (!selectionMoved && !selectionPaste)
			{
				PushIcon();
				g.FillRectangle(new SolidBrush(rightColor), selectPos.X, selectPos.Y, selectRect.Width + 1, selectRect.Height + 1);
			}

			ResetSelection();
			RefreshIcon();
		}

		private void Copy(ref Bitmap dest)
		{
			// A selection with zero width or height leaves dest unchanged, so Cut or Copy then
			// keeps the previous clipboard.
			if (selectRect.Width > 0 && selectRect.Height > 0)
			{
				dest = new Bitmap(selectRect.Width + 1, selectRect.Height + 1);
				Graphics tempG = Graphics.FromImage(dest);
				// A floating image is copied as it is; otherwise the pixels come from iconImg at
				// selectRect.
				if (selectionPaste || selectionMoved)
					tempG.DrawImage(selectImg, 0, 0);
				else
					tempG.DrawImage(this.iconImg, new Rectangle(0, 0, dest.Width, dest.Height),
						new Rectangle(selectRect.Location, selectRect.Size + new Size(1, 1)), 
						GraphicsUnit.Pixel);
				tempG.Dispose();
			}
		}

		private void Paste(Point pos)
		{
			if (clipImg != null)
			{
				if (selectImg != null)
					Unselect();
				selectPos = pos;
				selectRect.Location = pos;
				// Subtracting one restores the inclusive Width/Height convention of selectRect.
				selectRect.Size = clipImg.Size - new Size(1, 1);
				// The clipboard bitmap is shared, not copied; the paste floats until Unselect
				// stamps it with its own undo push.
				selectImg = clipImg;
				editMode = EditModeEnum.Select;
				showSelectImg = true;
				showSelection = true;
				selectionPaste = true;

				RefreshIcon();
			}
		}

		private void Undo()
		{
			if (iconStack.Count > 0)
			{
				// Drops any floating selection without drawing it, so the restored image is exact.
				ResetSelection();

				g.DrawImage((Bitmap)iconStack.Pop(), 0, 0);
				if (iconStack.Count == 0)
					toolbars.Tools["Undo"].SharedProps.Enabled = false;
				RefreshIcon();
			}
		}

		private void Unselect()
		{
			if (selectionPaste) 
			{
				// A paste pushes before stamping; a moved selection needs no push because
				// MouseMove pushed before lifting it.
				PushIcon();
				g.DrawImage(selectImg, selectPos.X, selectPos.Y, selectImg.Width, selectImg.Height);
				selectionPaste = false;
			}
			else if (selectionMoved) 
			{
				g.DrawImage(selectImg, selectPos.X, selectPos.Y, selectImg.Width, selectImg.Height);
				selectionMoved = false;
			}
			// Also runs when nothing is selected, which is why tool buttons can call Unselect
			// freely.
			ResetSelection();
			RefreshIcon();
		}

		private void ResetSelection()
		{
			selectImg = null;
			showSelectImg = false;
			selectRect = Rectangle.Empty;
			showSelection = false;
			selectionMoved = false;
			selectionPaste = false;
		}

		private void PushIcon()
		{
			iconStack.Push(this.iconImg.Clone());
			toolbars.Tools["Undo"].SharedProps.Enabled = true;
		}

		private Rectangle IconRectangle(int x1, int y1, int x2, int y2)
		{
			// Converts two screen corners to icon pixels and orders them; (80,40) and (24,100)
			// give x1 10, y1 5, x2 3, y2 12, so the third branch returns (3,5,7,7).
			x1 = x1 / SCALE;
			x2 = x2 / SCALE;
			y1 = y1 / SCALE;
			y2 = y2 / SCALE;

			if (x2 >= x1 && y2 >= y1)
				return new Rectangle(x1, y1, x2 - x1, y2 - y1);
			else if (x2 >= x1 && y2 < y1)
				return new Rectangle(x1, y2, x2 - x1, y1 - y2);
			else if (x2 < x1 && y2 >= y1)
				return new Rectangle(x2, y1, x1 - x2, y2 - y1);
			else
				return new Rectangle(x2, y2, x1 - x2, y1 - y2);
		}

		private void RefreshIcon()
		{
			// Flushes pending drawing on g before pbIcon repaints from iconImg.
			g.Flush();
			pbIcon.Refresh();
			RefreshPreview();
		}

		private void RefreshPreview()
		{
			// A clone is made transparent, so magenta stays real in iconImg and in saved files.
			Image oldPreview = pbPreview.Image;
			pbPreview.Image = (Bitmap)iconImg.Clone();
			((Bitmap)pbPreview.Image).MakeTransparent(Color.Magenta);
			if (oldPreview != null)
				oldPreview.Dispose();
			pbPreview.Refresh();
		}

		private void Rotate()
		{
			// Rotating 90°, translating by 16 and drawing with size −32 maps source point (sx,sy)
			// to (sy, 32−sx); the top-left corner ends at the bottom-left.
			g.RotateTransform(90);
			g.TranslateTransform(16, 16, System.Drawing.Drawing2D.MatrixOrder.Append);
			g.DrawImage(iconImg, 16, 16, -32, -32);
			// Without the reset, every later drawing through g would be rotated too.
			g.ResetTransform();
			RefreshIcon();
		}

		private void FlipHorizontal()
		{
			// Writes go to a clone so reads from iconImg still see the unflipped pixels; column x
			// lands at 31 − x.
			Bitmap flip = (Bitmap)iconImg.Clone();
			for (int x = 0; x < 32; x++)
			{
				for (int y = 0; y < 32; y++)
				{
					flip.SetPixel(31 - x, y, iconImg.GetPixel(x, y));
				}
			}
			g.DrawImage(flip, 0, 0);

			RefreshIcon();
		}

		private void FlipVertical()
		{
			// Same as FlipHorizontal, with row y landing at 31 − y.
			Bitmap flip = (Bitmap)iconImg.Clone();
			for (int x = 0; x < 32; x++)
			{
				for (int y = 0; y < 32; y++)
				{
					flip.SetPixel(x, 31 - y, iconImg.GetPixel(x, y));
				}
			}
			g.DrawImage(flip, 0, 0);

			RefreshIcon();
		}

		private void Shift(int x, int y)
		{
			Bitmap shift = (Bitmap)iconImg.Clone();
			// The vacated row or column takes rightColor, and the edge pixels pushed out are lost.
			g.Clear(rightColor);
			g.DrawImage(shift, x, y);

			RefreshIcon();
		}

		private void Clear()
		{
			// Pushes its own undo step, unlike the other image operations, whose callers push.
			PushIcon();
			g.Clear(System.Drawing.Color.Magenta);

			RefreshIcon();
		}

		private void DrawPoint(MouseEventArgs e)
		{
			Pen p;
			if (e.Button == MouseButtons.Left)
				p = new Pen(leftColor);
			else
				p = new Pen(rightColor);

			// A half-pixel line sets the single pixel; mouse (83,20) paints pixel (10,2).
			g.DrawLine(p, e.X / SCALE, e.Y / SCALE, e.X / SCALE + 0.5f, e.Y / SCALE + 0.5f);
			RefreshIcon();
		}

		private void ColorFill(MouseEventArgs e)
		{
			Pen p;
			if (e.Button == MouseButtons.Left)
				p = new Pen(leftColor);
			else
				p = new Pen(rightColor);

			Color srcColor = iconImg.GetPixel(e.X / SCALE, e.Y / SCALE);
			// Skips the fill when the target already has the fill colour, since those pixels would
			// keep matching and the recursion would not end; ToArgb compares values only, not
			// colour names.
			if (srcColor.ToArgb() != p.Color.ToArgb())
				ColorFillRecurse(e.X / SCALE, e.Y / SCALE, iconImg.GetPixel(e.X / SCALE, e.Y / SCALE), p);

			RefreshIcon();
		}

		private void ColorFillRecurse(int x, int y, Color toFill, Pen p)
		{
			if (x < 0 || y < 0 || x >= iconImg.Width || y >= iconImg.Height)
				return;

			// Four-way flood fill that relies on each painted pixel no longer matching toFill when
			// read back, which stops revisits.
			if (toFill.ToArgb() == iconImg.GetPixel(x, y).ToArgb()) 
			{
				g.DrawLine(p, x, y, x + 0.5f, y + 0.5f);

				ColorFillRecurse(x + 1, y, toFill, p);
				ColorFillRecurse(x, y - 1, toFill, p);
				ColorFillRecurse(x - 1, y, toFill, p);
				ColorFillRecurse(x, y + 1, toFill, p);
			}
		}

		#endregion

		#region Events

		private void pbIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouseDown = true;
			// Shape tools only remember the start here and draw on MouseUp.
			startX = e.X;
			startY = e.Y;
			if (e.Button == MouseButtons.Left)
				currColor = leftColor;
			else	// Right
				currColor = rightColor;

			switch (editMode) 
			{
				case EditModeEnum.Pen:
					// One undo step per stroke: MouseMove keeps drawing without pushing.
					PushIcon();
					DrawPoint(e);
					break;

				case EditModeEnum.Fill:
					PushIcon();
					ColorFill(e);
					break;

				case EditModeEnum.Select:
					// No floating image starts a new selection; a click outside it commits it; a
					// click inside (edges included) records the drag offset.
					if (selectImg == null)
						ResetSelection();
					else if (e.X / SCALE < this.selectRect.X || e.X / SCALE > this.selectRect.X + this.selectRect.Width
						|| e.Y / SCALE < this.selectRect.Y || e.Y / SCALE > this.selectRect.Y + this.selectRect.Height)	
					Unselect();
					else
					{
						// Selection at X 4 and mouse on pixel 6 give an offset of −2.
						selectPosOffset.X = selectRect.X - e.X / SCALE;
						selectPosOffset.Y = selectRect.Y - e.Y / SCALE;
					}

					showSelection = true;
					break;
			}
		}

		private void pbIcon_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			statusBar.Panels[1].Text = "  X: " + e.X / SCALE + "  Y: " + e.Y / SCALE;

			if (mouseDown) 
			{
				switch (editMode) 
				{
					case EditModeEnum.Pen:		
						DrawPoint(e);
						break;
					case EditModeEnum.Line:
					case EditModeEnum.Rect:
					case EditModeEnum.RectFill:
					case EditModeEnum.Circle:
					case EditModeEnum.CircleFill:
						// Only repaints; pbIcon_Paint draws the shape preview from the current
						// cursor.
						pbIcon.Refresh();
						break;					
					case EditModeEnum.Select:
						if (selectImg == null)
						{
							// Rubber-band while no image floats yet.
							selectRect = IconRectangle(startX, startY, e.X, e.Y);
							selectPos = selectRect.Location;
						}
						else
						{
							// The first drag move lifts the pixels: it pushes, then fills the
							// source area with rightColor.
							if (!selectionMoved && !selectionPaste) 
							{
								PushIcon();
								g.FillRectangle(new SolidBrush(rightColor), selectPos.X, selectPos.Y, selectRect.Width + 1, selectRect.Height + 1);
								selectionMoved = true;								
							}
							selectPos.X = e.X / SCALE + selectPosOffset.X;
							selectPos.Y = e.Y / SCALE + selectPosOffset.Y;
							selectRect.Location = selectPos;
						}

						pbIcon.Refresh();
						break;					
					case EditModeEnum.Fill:
						break;
				}
			}
		}

		private void pbIcon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouseDown = false;

			switch (editMode) 
			{	
				case EditModeEnum.Line:
					PushIcon();
					// Every shape commits with a single push, using the colour chosen at
					// MouseDown.
					g.DrawLine(new Pen(currColor), startX / SCALE, startY / SCALE, e.X / SCALE, e.Y / SCALE);
					RefreshIcon();
					break;
				case EditModeEnum.Rect:
					PushIcon();
					g.DrawRectangle(new Pen(currColor), IconRectangle(startX, startY, e.X, e.Y));
					RefreshIcon();
					break;
				case EditModeEnum.RectFill:
					PushIcon();
					g.FillRectangle(new SolidBrush(currColor), IconRectangle(startX, startY, e.X, e.Y));
					RefreshIcon();
					break;
				case EditModeEnum.Circle:
					PushIcon();
					g.DrawEllipse(new Pen(currColor), IconRectangle(startX, startY, e.X, e.Y));
					RefreshIcon();
					break;
				case EditModeEnum.CircleFill:
					PushIcon();
					g.FillEllipse(new SolidBrush(currColor), IconRectangle(startX, startY, e.X, e.Y));
					RefreshIcon();
					break;
				case EditModeEnum.Select:
					if (selectImg == null) 
					{
						selectRect = IconRectangle(startX, startY, e.X, e.Y);
						selectPos = selectRect.Location;
						
						// A click without a drag gives an empty rectangle, and nothing is copied.
						if (selectRect.Width > 0 && selectRect.Height > 0) 
						{
							Copy(ref selectImg);
							// selectImg now covers identical pixels still in iconImg; they are
							// lifted only if the user drags.
							showSelectImg = true;
						}
					} 
					else
					{
						selectPosOffset = Point.Empty;
						selectRect.Location = selectPos;
					}

					RefreshIcon();
					break;

				case EditModeEnum.Fill:
					break;
			}
		}

		private void pbIcon_MouseLeave(object sender, System.EventArgs e)
		{
			statusBar.Panels[1].Text = string.Empty;
		}

		private void pbIcon_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Image
			Bitmap bmp = (Bitmap)iconImg.Clone();
			// Drawing on a clone keeps shape previews and the floating selection out of iconImg;
			// this local g hides the field.
			Graphics g = Graphics.FromImage(bmp);
			
			// Garis-garis Preview
			if (mouseDown) 
			{
				Point currPos = pbIcon.PointToClient(Cursor.Position);

				switch (editMode)
				{
					case EditModeEnum.Line:
						g.DrawLine(new Pen(currColor), startX / SCALE, startY / SCALE, currPos.X / SCALE, currPos.Y / SCALE);
						break;
					case EditModeEnum.Rect:
						g.DrawRectangle(new Pen(currColor), IconRectangle(startX, startY, currPos.X, currPos.Y));
						break;
					case EditModeEnum.RectFill:
						g.FillRectangle(new SolidBrush(currColor), IconRectangle(startX, startY, currPos.X, currPos.Y));
						break;
					case EditModeEnum.Circle:
						g.DrawEllipse(new Pen(currColor), IconRectangle(startX, startY, currPos.X, currPos.Y));
						break;
					case EditModeEnum.CircleFill:
						g.FillEllipse(new SolidBrush(currColor), IconRectangle(startX, startY, currPos.X, currPos.Y));
						break;
				}
			}

			// Select image
			if (showSelectImg)
				g.DrawImage(selectImg, selectPos.X, selectPos.Y, selectImg.Width, selectImg.Height);

			// Draw image
			Graphics gp = e.Graphics;
			// Nearest-neighbour scaling keeps each icon pixel a hard square that lines up with the
			// grid.
			gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			gp.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			gp.DrawImage(bmp, new Rectangle(0, 0, pbIcon.Width - 4, pbIcon.Height - 4));
			g.Dispose();
			bmp.Dispose();

			// Draw grid
			if (showGrid) 
			{
				for (int i = 1; i < 32; i++) 
				{
					gp.DrawLine(SystemPens.WindowText, new Point(SCALE * i, 0), new Point(SCALE * i, pbIcon.Height - 4));
					gp.DrawLine(SystemPens.WindowText, new Point(0, SCALE * i), new Point(pbIcon.Width - 4, SCALE * i));
				}
			}

			// Draw selection
			if (showSelection && selectRect.Width > 0 && selectRect.Height > 0) 
			{
				Pen p = new Pen(Color.RoyalBlue);
				p.DashPattern = new float[2]{2,1};
				p.Width = 4;
				// Converts the inclusive selection to screen space; selectRect (2,3,3,1) draws at
				// x 17, y 25, width 29, height 13.
				gp.DrawRectangle(p, selectRect.X * SCALE + 2 - 1, selectRect.Y * SCALE + 2 - 1, 
					(selectRect.Width + 1) * SCALE - 4 + 1, (selectRect.Height + 1) * SCALE - 4 + 1);
			}
		}

		private void SetColor(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			if (e.Button == MouseButtons.Left) 
			{
				// The left button sets the primary colour; any other button sets rightColor, which
				// Cut, Shift and moves also use as the erase colour.
				leftColor = ((System.Windows.Forms.Panel)sender).BackColor;
				panLeft.BackColor = leftColor;
			}
			else
			{
				rightColor = ((System.Windows.Forms.Panel)sender).BackColor;
				panRight.BackColor = rightColor;
			}
		}

		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			txtName.Text = txtName.Text.Replace(" ", string.Empty);
			// Reassigning Text moves the caret, so it is put back at the end.
			txtName.SelectionStart = txtName.Text.Length;
			txtName.SelectionLength = 0;
		}

		private void toolbars_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				#region Toolbar - File

				// Import
				case "Import":
					if (openFileDlg.ShowDialog(this) == DialogResult.OK)
					{
						// Goes through IconImage, which also clears the undo history.
						using (Bitmap imported = new Bitmap(openFileDlg.FileName))
							this.IconImage = imported;
						if (txtName.Text.Equals(string.Empty) && !txtName.ReadOnly)
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder(
								System.IO.Path.GetFileNameWithoutExtension(openFileDlg.FileName));

							// Proposes the file's base name cut to 8 characters and uppercased:
							// "toolbar_save.bmp" gives "TOOLBAR_".
							if (sb.Length > 8)
								txtName.Text = sb.Remove(8, sb.Length - 8).ToString().ToUpper(CultureInfo.InvariantCulture);
							else
								txtName.Text = sb.ToString().ToUpper(CultureInfo.InvariantCulture);
						}

						RefreshIcon();
						return;
					}
					break;

				// Export
				case "Export":
					saveFileDlg.FileName = txtName.Text;
					if (saveFileDlg.ShowDialog(this) == DialogResult.OK)
					{
                        // Stamps a floating selection first so the exported file contains it.
                        if (selectImg != null)
                            Unselect();

						if (saveFileDlg.FilterIndex == 1)
							iconImg.Save(saveFileDlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
						else if (saveFileDlg.FilterIndex == 2)
							iconImg.Save(saveFileDlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
						else
							iconImg.Save(saveFileDlg.FileName);
						return;
					}
					break;
					
				// Save
				case "Save":
					if (txtName.Text.Trim().Equals(string.Empty))
						MessageBox.Show(this, lang.GetMessage(45), lang.GetMessage(9), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else if (images != null && !_firstKeyImage.Equals(txtName.Text) && images.Contains(txtName.Text))
						MessageBox.Show(this, lang.GetMessage(43), lang.GetMessage(9), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						// Lepas dulu selection.
                        if (selectImg != null)
							Unselect();

						this.DialogResult = DialogResult.OK;
						this.Close();
						return;
					}
					break;

				// Cancel
				case "Exit":
					this.DialogResult = DialogResult.Cancel;
					this.Close();
					break;

				#endregion

				#region Toolbar - Edit

				// Undo
				case "Undo":
					Undo();
					break;

				// Cut
				case "Cut":
					Cut();
					break;

				// Copy
				case "Copy":
					Copy(ref clipImg);
					break;

				// Paste
				case "Paste":
					Paste(new Point(0, 0));
					break;

				// Clear
				case "Clear":
					Clear();
					break;

				#endregion

				#region Toolbar - View
				
				// Show Grid
				case "Grid":
					showGrid = ((StateButtonTool)e.Tool).Checked;
					pbIcon.Refresh();
					break;

				#endregion

				#region Toolbar - Image
				
				// Rotate
				case "Rotate":
					// Commits any floating selection before the push, so the undo step holds the
					// stamped image.
					Unselect();
					PushIcon();
					Rotate();
					break;

				// Flip Horizontal
				case "Flip Horizontal":
					Unselect();
					PushIcon();
					FlipHorizontal();
					break;

				// Flip Vertical
				case "Flip Vertical":
					Unselect();
					PushIcon();
					FlipVertical();
					break;

				// Shift Up
				case "Shift Up":
					Unselect();
					PushIcon();
					Shift(0, -1);
					break;

				// Shift Down
				case "Shift Down":
					Unselect();
					PushIcon();
					Shift(0, 1);
					break;

				// Shift Left
				case "Shift Left":
					Unselect();
					PushIcon();
					Shift(-1, 0);
					break;

				// Shift Right
				case "Shift Right":
					Unselect();
					PushIcon();
					Shift(1, 0);
					break;

				#endregion

				#region Toolbar - Tools

				// Pen
				case "Pen":
					// Commits a floating selection when leaving Select mode; choosing Select
					// itself keeps it.
					Unselect();
					editMode = EditModeEnum.Pen;
					break;

				// Line
				case "Line":
					Unselect();
					editMode = EditModeEnum.Line;
					break;

				// Rect
				case "Rectangle":
					Unselect();
					editMode = EditModeEnum.Rect;
					break;

				// Rect Fill
				case "Filled Rectangle":
					Unselect();
					editMode = EditModeEnum.RectFill;
					break;

				// Circle
				case "Circle":
					Unselect();
					editMode = EditModeEnum.Circle;
					break;

				// Fill Circle
				case "Filled Circle":
					Unselect();
					editMode = EditModeEnum.CircleFill;
					break;

				// Fill
				case "Color Fill":
					Unselect();
					editMode = EditModeEnum.Fill;
					break;

				// Select
				case "Select":
					editMode = EditModeEnum.Select;
					break;

				#endregion
			}
		}

		#endregion
	}
}
