/*
 * A fixed dialog for driving one machine axis by hand. It shows the axis position, speed, the `ea`
 * value and a status text, and sends mode, move and stop commands through `module.ipc`, addressed
 * by the axis `MatrixLine`. The full constructor builds the form from `AxisData`, can restore the
 * last-used inputs from the per-user registry, and subscribes to `ipc.axisUpdate` so each update
 * reruns `updateFields`. Radio buttons choose jog (move while + or - is held, stop on release),
 * absolute (go to the negative or positive target) or step (move by the `stepCb` amount). Before
 * each command, `readTextBox` turns the text boxes into cached numbers. When `bRI` is set,
 * `updateFields` locks the motion controls.
 */
namespace BeamBoard
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Globalization;
	using RalneVo.ClassLibraries;
	using RalneVo.DBConf.v2;
	using Microsoft.Win32;
	using System.Data;
	using DevComponents.DotNetBar;
	#endregion

	public class AxisControl : DevComponents.DotNetBar.Office2007Form
	{
		#region Variabili

		public System.Windows.Forms.GroupBox movimentoGB;
		public DevComponents.DotNetBar.LabelX label1;
		public DevComponents.DotNetBar.LabelX label3;
		public System.Windows.Forms.RadioButton jogRb;
		public System.Windows.Forms.RadioButton assolRb;
		public System.Windows.Forms.RadioButton stepRb;
		public DevComponents.DotNetBar.Controls.ComboBoxEx stepCb;
		private DevComponents.DotNetBar.LabelX quota;
		public DevComponents.DotNetBar.LabelX vel;
		public DevComponents.DotNetBar.LabelX ea;
		public DevComponents.DotNetBar.LabelX inputVelCap;
		public DevComponents.DotNetBar.LabelX quotaRealeCap;
		public DevComponents.DotNetBar.LabelX label5;
		public DevComponents.DotNetBar.LabelX velCap;
		public System.Windows.Forms.RadioButton freeRb;
		public System.Windows.Forms.RadioButton normRb;
		public DevComponents.DotNetBar.LabelX label2;
		public DevComponents.DotNetBar.LabelX stato;
		/// <summary>
		/// These four fields hold the last values `readTextBox` parsed successfully; commands use
		/// them, and bad text is reset to them. Their start values match the designer texts "0.0"
		/// and "2.0".
		/// </summary>
		private double varQuotaPos = 0.0;
		private double varQuotaNeg = 0.0;
		private double varStep = 0.1;
		private float varInputVel = 2.0f;
		private AxisData axisData;
		private TpaLanguage lang;
		private Module module;
		public DevComponents.DotNetBar.Controls.TextBoxX quotaPos;
		public DevComponents.DotNetBar.Controls.TextBoxX inputVel;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		public DevComponents.DotNetBar.Controls.TextBoxX quotaNeg;
		/// <summary>
		/// Set when a keyboard jog starts, so later `KeyDown` events do not resend the jog; every
		/// stop path clears it.
		/// </summary>
		private bool started = false;
		private AxisSetVal setValDlg;
		/// <summary>
		/// True only while `updateFields` sets the mode radios in code, so `normRb_CheckedChanged`
		/// does not echo the change back as a command.
		/// </summary>
		private bool updating = false;
		/// <summary>
		/// True after a jog command is sent; a release sends a stop only when this is set.
		/// </summary>
		private bool jogmoving = false;
		/// <summary>
		/// Blocks `+`/`-` `KeyDown` auto-repeat until a `KeyUp` arrives.
		/// </summary>
		private bool autorep = false;
		/// <summary>
		/// Mirrors the last `EnableFields` argument; keyboard moves happen only while it is true.
		/// </summary>
		private bool _enabled;
		public int nPasswordLevel;
		public bool bRI;
		private Synoptic5 synoptic;
		public BeamMainForm BeamMainForm1;

		/// <summary>
		/// A new `NumberFormatInfo` has invariant settings with "." as the decimal separator, so
		/// parsing and formatting do not depend on the user's culture.
		/// </summary>
		System.Globalization.NumberFormatInfo formatPuntoDec = new System.Globalization.NumberFormatInfo();

		#endregion Variabili

		#region Variabili standard aggiunte da Visual Studio .NET non modificabili

		private System.Windows.Forms.ToolTip toolTipMain;
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.StyleManager styleManager1;
		private DevComponents.DotNetBar.ButtonX stop;
		private DevComponents.DotNetBar.ButtonX plus;
		private DevComponents.DotNetBar.ButtonX minus;

		#endregion Variabili standard aggiunte da Visual Studio .NET non modificabili

		/// <summary>
		/// Builds only the designer layout; `axisData`, `module`, `lang` and `setValDlg` stay null.
		/// </summary>
		public AxisControl()
		{
			InitializeComponent();
		}
		
		#region metodi liberi; std di Visual Studio .NET

		/// <summary>
		/// Removing a freshly created delegate works because delegates compare by target and
		/// method; after this the ipc object no longer calls into the disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (module != null && module.ipc != null)
					module.ipc.axisUpdate -= new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent + metodi correlati
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisControl));
			this.movimentoGB = new System.Windows.Forms.GroupBox();
			this.quotaNeg = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.inputVel = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.quotaPos = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.stepCb = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.stepRb = new System.Windows.Forms.RadioButton();
			this.assolRb = new System.Windows.Forms.RadioButton();
			this.jogRb = new System.Windows.Forms.RadioButton();
			this.inputVelCap = new DevComponents.DotNetBar.LabelX();
			this.label3 = new DevComponents.DotNetBar.LabelX();
			this.label1 = new DevComponents.DotNetBar.LabelX();
			this.quota = new DevComponents.DotNetBar.LabelX();
			this.vel = new DevComponents.DotNetBar.LabelX();
			this.ea = new DevComponents.DotNetBar.LabelX();
			this.quotaRealeCap = new DevComponents.DotNetBar.LabelX();
			this.label5 = new DevComponents.DotNetBar.LabelX();
			this.velCap = new DevComponents.DotNetBar.LabelX();
			this.freeRb = new System.Windows.Forms.RadioButton();
			this.normRb = new System.Windows.Forms.RadioButton();
			this.label2 = new DevComponents.DotNetBar.LabelX();
			this.stato = new DevComponents.DotNetBar.LabelX();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
			this.plus = new DevComponents.DotNetBar.ButtonX();
			this.minus = new DevComponents.DotNetBar.ButtonX();
			this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
			this.stop = new DevComponents.DotNetBar.ButtonX();
			this.movimentoGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// movimentoGB
			// 
			this.movimentoGB.Controls.Add(this.quotaNeg);
			this.movimentoGB.Controls.Add(this.inputVel);
			this.movimentoGB.Controls.Add(this.quotaPos);
			this.movimentoGB.Controls.Add(this.stepCb);
			this.movimentoGB.Controls.Add(this.stepRb);
			this.movimentoGB.Controls.Add(this.assolRb);
			this.movimentoGB.Controls.Add(this.jogRb);
			this.movimentoGB.Controls.Add(this.inputVelCap);
			this.movimentoGB.Controls.Add(this.label3);
			this.movimentoGB.Controls.Add(this.label1);
			this.movimentoGB.Dock = System.Windows.Forms.DockStyle.Right;
			this.movimentoGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.movimentoGB.Location = new System.Drawing.Point(249, 0);
			this.movimentoGB.Name = "movimentoGB";
			this.movimentoGB.Size = new System.Drawing.Size(164, 301);
			this.movimentoGB.TabIndex = 13;
			this.movimentoGB.TabStop = false;
			this.movimentoGB.Text = "!5001";
			// 
			// quotaNeg
			// 
			// 
			// 
			// 
			this.quotaNeg.Border.Class = "TextBoxBorder";
			this.quotaNeg.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaNeg.Enabled = false;
			this.quotaNeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaNeg.Location = new System.Drawing.Point(16, 54);
			this.quotaNeg.MinimumSize = new System.Drawing.Size(0, 25);
			this.quotaNeg.Name = "quotaNeg";
			this.quotaNeg.Size = new System.Drawing.Size(136, 25);
			this.quotaNeg.TabIndex = 1;
			this.quotaNeg.Text = "0.0";
			this.quotaNeg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaNeg_KeyPress);
			// 
			// inputVel
			// 
			// 
			// 
			// 
			this.inputVel.Border.Class = "TextBoxBorder";
			this.inputVel.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.inputVel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inputVel.Location = new System.Drawing.Point(40, 154);
			this.inputVel.MinimumSize = new System.Drawing.Size(0, 25);
			this.inputVel.Name = "inputVel";
			this.inputVel.Size = new System.Drawing.Size(88, 25);
			this.inputVel.TabIndex = 5;
			this.inputVel.Text = "2.0";
			this.inputVel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inputVel_KeyPress);
			// 
			// quotaPos
			// 
			// 
			// 
			// 
			this.quotaPos.Border.Class = "TextBoxBorder";
			this.quotaPos.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaPos.Enabled = false;
			this.quotaPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaPos.Location = new System.Drawing.Point(16, 106);
			this.quotaPos.MinimumSize = new System.Drawing.Size(0, 25);
			this.quotaPos.Name = "quotaPos";
			this.quotaPos.Size = new System.Drawing.Size(136, 25);
			this.quotaPos.TabIndex = 3;
			this.quotaPos.Text = "0.0";
			this.quotaPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaPos_KeyPress);
			// 
			// stepCb
			// 
			this.stepCb.Enabled = false;
			this.stepCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stepCb.Items.AddRange(new object[] {
														"0.01",
														"0.1",
														"0.5",
														"1.0",
														"2.0",
														"5.0",
														"10.0",
														"20.0"});
			this.stepCb.Location = new System.Drawing.Point(40, 262);
			this.stepCb.Name = "stepCb";
			this.stepCb.Size = new System.Drawing.Size(88, 21);
			this.stepCb.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.stepCb.TabIndex = 9;
			this.stepCb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyDown);
			this.stepCb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.stepCb_KeyPress);
			this.stepCb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyUp);
			// 
			// stepRb
			// 
			this.stepRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stepRb.Location = new System.Drawing.Point(24, 205);
			this.stepRb.Name = "stepRb";
			this.stepRb.Size = new System.Drawing.Size(104, 26);
			this.stepRb.TabIndex = 8;
			this.stepRb.Text = "!5007";
			this.stepRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// assolRb
			// 
			this.assolRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.assolRb.Location = new System.Drawing.Point(24, 230);
			this.assolRb.Name = "assolRb";
			this.assolRb.Size = new System.Drawing.Size(104, 26);
			this.assolRb.TabIndex = 7;
			this.assolRb.Text = "!5006";
			this.assolRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// jogRb
			// 
			this.jogRb.Checked = true;
			this.jogRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.jogRb.Location = new System.Drawing.Point(24, 180);
			this.jogRb.Name = "jogRb";
			this.jogRb.Size = new System.Drawing.Size(104, 24);
			this.jogRb.TabIndex = 6;
			this.jogRb.TabStop = true;
			this.jogRb.Text = "!5005";
			this.jogRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// inputVelCap
			// 
			// 
			// 
			// 
			this.inputVelCap.BackgroundStyle.Class = "TextBoxBorder";
			this.inputVelCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.inputVelCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inputVelCap.Location = new System.Drawing.Point(16, 132);
			this.inputVelCap.Name = "inputVelCap";
			this.inputVelCap.Size = new System.Drawing.Size(136, 16);
			this.inputVelCap.TabIndex = 4;
			this.inputVelCap.Text = "!5009";
			this.inputVelCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// label3
			// 
			// 
			// 
			// 
			this.label3.BackgroundStyle.Class = "TextBoxBorder";
			this.label3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "!5003";
			this.label3.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// label1
			// 
			// 
			// 
			// 
			this.label1.BackgroundStyle.Class = "TextBoxBorder";
			this.label1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "!5002";
			this.label1.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// quota
			// 
			this.quota.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			// 
			// 
			// 
			this.quota.BackgroundStyle.Class = "TextBoxBorder";
			this.quota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quota.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.quota.ForeColor = System.Drawing.Color.Aqua;
			this.quota.Location = new System.Drawing.Point(8, 32);
			this.quota.Name = "quota";
			this.quota.Size = new System.Drawing.Size(225, 40);
			this.quota.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.quota.TabIndex = 1;
			this.quota.TextAlignment = System.Drawing.StringAlignment.Center;
			this.quota.Click += new System.EventHandler(this.quota_Click);
			// 
			// vel
			// 
			this.vel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			// 
			// 
			// 
			this.vel.BackgroundStyle.Class = "TextBoxBorder";
			this.vel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.vel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.vel.ForeColor = System.Drawing.Color.Aqua;
			this.vel.Location = new System.Drawing.Point(8, 112);
			this.vel.Name = "vel";
			this.vel.Size = new System.Drawing.Size(104, 40);
			this.vel.TabIndex = 3;
			this.vel.TextAlignment = System.Drawing.StringAlignment.Center;
			this.vel.Click += new System.EventHandler(this.vel_Click);
			// 
			// ea
			// 
			this.ea.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			// 
			// 
			// 
			this.ea.BackgroundStyle.Class = "TextBoxBorder";
			this.ea.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ea.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.ea.ForeColor = System.Drawing.Color.Aqua;
			this.ea.Location = new System.Drawing.Point(129, 112);
			this.ea.Name = "ea";
			this.ea.Size = new System.Drawing.Size(104, 40);
			this.ea.TabIndex = 5;
			this.ea.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// quotaRealeCap
			// 
			// 
			// 
			// 
			this.quotaRealeCap.BackgroundStyle.Class = "TextBoxBorder";
			this.quotaRealeCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaRealeCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaRealeCap.Location = new System.Drawing.Point(36, 10);
			this.quotaRealeCap.Name = "quotaRealeCap";
			this.quotaRealeCap.Size = new System.Drawing.Size(184, 16);
			this.quotaRealeCap.TabIndex = 0;
			this.quotaRealeCap.Text = "!5008";
			this.quotaRealeCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// label5
			// 
			// 
			// 
			// 
			this.label5.BackgroundStyle.Class = "TextBoxBorder";
			this.label5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(129, 90);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(104, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "!5000";
			this.label5.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// velCap
			// 
			// 
			// 
			// 
			this.velCap.BackgroundStyle.Class = "TextBoxBorder";
			this.velCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.velCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.velCap.Location = new System.Drawing.Point(-2, 90);
			this.velCap.Name = "velCap";
			this.velCap.Size = new System.Drawing.Size(125, 16);
			this.velCap.TabIndex = 2;
			this.velCap.Text = "!5009";
			this.velCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// freeRb
			// 
			this.freeRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.freeRb.Location = new System.Drawing.Point(8, 160);
			this.freeRb.Name = "freeRb";
			this.freeRb.Size = new System.Drawing.Size(104, 25);
			this.freeRb.TabIndex = 6;
			this.freeRb.Text = "!5026";
			this.freeRb.CheckedChanged += new System.EventHandler(this.normRb_CheckedChanged);
			// 
			// normRb
			// 
			this.normRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.normRb.Location = new System.Drawing.Point(129, 160);
			this.normRb.Name = "normRb";
			this.normRb.Size = new System.Drawing.Size(104, 25);
			this.normRb.TabIndex = 7;
			this.normRb.Text = "!5027";
			this.normRb.CheckedChanged += new System.EventHandler(this.normRb_CheckedChanged);
			// 
			// label2
			// 
			// 
			// 
			// 
			this.label2.BackgroundStyle.Class = "TextBoxBorder";
			this.label2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(12, 201);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "!5010";
			// 
			// stato
			// 
			// 
			// 
			// 
			this.stato.BackgroundStyle.Class = "TextBoxBorder";
			this.stato.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.stato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stato.Location = new System.Drawing.Point(64, 201);
			this.stato.Name = "stato";
			this.stato.Size = new System.Drawing.Size(160, 16);
			this.stato.TabIndex = 9;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(136, 160);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
			this.numericUpDown1.TabIndex = 0;
			// 
			// plus
			// 
			this.plus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.plus.Image = ((System.Drawing.Image)(resources.GetObject("plus.Image")));
			this.plus.Location = new System.Drawing.Point(88, 259);
			this.plus.Name = "plus";
			this.plus.Size = new System.Drawing.Size(64, 24);
			this.plus.TabIndex = 15;
			this.toolTipMain.SetToolTip(this.plus, "Press \"+\"");
			this.plus.Click += new System.EventHandler(this.plus_Click);
			this.plus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.plus_KeyUp);
			this.plus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plus_MouseDown);
			this.plus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plus_MouseUp);
			// 
			// minus
			// 
			this.minus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.minus.Image = ((System.Drawing.Image)(resources.GetObject("minus.Image")));
			this.minus.Location = new System.Drawing.Point(16, 259);
			this.minus.Name = "minus";
			this.minus.Size = new System.Drawing.Size(64, 24);
			this.minus.TabIndex = 14;
			this.toolTipMain.SetToolTip(this.minus, "Press \"-\"");
			this.minus.Click += new System.EventHandler(this.minus_Click);
			this.minus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.minus_KeyUp);
			this.minus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minus_MouseDown);
			this.minus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.minus_MouseUp);
			// 
			// styleManager1
			// 
			this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007Black;
			// 
			// stop
			// 
			this.stop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.stop.Enabled = false;
			this.stop.Image = ((System.Drawing.Image)(resources.GetObject("stop.Image")));
			this.stop.Location = new System.Drawing.Point(160, 259);
			this.stop.Name = "stop";
			this.stop.Size = new System.Drawing.Size(64, 24);
			this.stop.TabIndex = 16;
			this.stop.Click += new System.EventHandler(this.stop_Click);
			// 
			// AxisControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(413, 301);
			this.Controls.Add(this.stop);
			this.Controls.Add(this.plus);
			this.Controls.Add(this.minus);
			this.Controls.Add(this.stato);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.normRb);
			this.Controls.Add(this.freeRb);
			this.Controls.Add(this.velCap);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.quotaRealeCap);
			this.Controls.Add(this.ea);
			this.Controls.Add(this.vel);
			this.Controls.Add(this.quota);
			this.Controls.Add(this.movimentoGB);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AxisControl";
			this.ShowInTaskbar = false;
			this.Text = "AxisControl";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AxisControl_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AxisControl_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AxisControl_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AxisControl_KeyUp);
			this.movimentoGB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion metodi liberi; std di Visual Studio .NET

		/// <summary>
		/// Order matters: `InitializeComponent` must run first. `Text` must be set before
		/// `ReadFieldsFromRegistry` because it forms the registry path. `ApplyMessagesToForm` must
		/// run before units are appended, so the units go after the translated captions.
		/// </summary>
		public AxisControl(TpaLanguage lang, AxisData axisData, Module module, bool bRI5, Synoptic5 synoptic5, System.Drawing.Font fontBarraMessaggi, BeamMainForm BeamMainForm5)
		{

			try

			{
				BeamMainForm1 = BeamMainForm5;
				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}


				this.lang = lang;
				this.axisData = axisData;
				this.module = module;

				bRI = bRI5;
				synoptic = synoptic5;
				InitializeComponent();

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 2, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}

				// This name becomes the window title, the registry subkey and the title passed to
				// `setValDlg`.
				Text = axisData.axis.Machine.Module.ToString() + "." + axisData.axis.Machine.Name + "." + 
					axisData.axis.Name;


				if (BeamMainForm1.AG_bUserRegistry){ReadFieldsFromRegistry();}

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 3, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}

				lang.ApplyMessagesToForm(this);
				setValDlg = new AxisSetVal(lang, Text, module, axisData, fontBarraMessaggi);

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 4, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}

				string u;
				string v;
				// Millimetre axes and all other unit types take different message ids for the
				// position and speed unit texts.
				if (axisData.axis.UnitOfMeasure == AxisUM.MM)
				{
					u = lang.GetMessage(5011);
					v = lang.GetMessage(5015);
				}
				else
				{
					u = lang.GetMessage(5013);
					v = lang.GetMessage(5017);
				}

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 5, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}

				inputVelCap.Text += " " + v;
				quotaRealeCap.Text += " " + u;
				velCap.Text += " " + v;

				// The display is filled once before subscribing, so it is not empty until the
				// first update arrives.
				updateFields();
				
				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 6, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}

				// register for updates
				module.ipc.axisUpdate += new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);

				this.Font=fontBarraMessaggi;

				// The font reaches top-level controls and their direct children, such as those
				// inside `movimentoGB`, but nothing nested deeper.
				for (int i2=0; i2<Controls.Count; i2++)
				{
					Control c2=this.Controls[i2];
					c2.Font=fontBarraMessaggi;
					for (int i3=0; i3<c2.Controls.Count; i3++)
					{
						c2.Controls[i3].Font=fontBarraMessaggi;
					}
				}

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 7, 0, "", "", "", 1, BeamMainForm1.AG_sLingua);}
			}

			catch (Exception ex)

			{
				// Failures are only logged, with the stack trace; the form may remain partly set
				// up.
				BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
			}
		}

		/// <summary>
		/// The loop sets every top-level control, including `movimentoGB` and so its children. The
		/// readouts are then re-enabled, and `jogRb_CheckedChanged` restores the mode-dependent
		/// states the loop overwrote. `setValDlg` is hidden in both cases.
		/// </summary>
		public void EnableFields(bool val)
		{
			foreach(Control i in Controls)
			{
				i.Enabled = val;
			}
			quota.Enabled = true;
			ea.Enabled = true;
			vel.Enabled = true;

			if (val)
			{
				jogRb_CheckedChanged(this, new EventArgs());
			}
			setValDlg.Hide();

			_enabled = val;
		}

		/// <summary>
		/// Values are shown with three decimals, e.g. 12.3456 becomes "12.346". States 1 to 7 map
		/// to messages 5019 to 5025, and any other value shows "-".
		/// </summary>
		private void updateFields()
		{
			quota.Text = axisData.quotaR.ToString("0.000", formatPuntoDec);
			vel.Text = axisData.vel.ToString("0.000", formatPuntoDec);
			ea.Text = axisData.ea.ToString("0.000", formatPuntoDec);
			switch (axisData.stato)
			{
				case 1:
					stato.Text = lang.GetMessage(5019);
					break;
				case 2:
					stato.Text = lang.GetMessage(5020);
					break;
				case 3:
					stato.Text = lang.GetMessage(5021);
					break;
				case 4:
					stato.Text = lang.GetMessage(5022);
					break;
				case 5:
					stato.Text = lang.GetMessage(5023);
					break;
				case 6:
					stato.Text = lang.GetMessage(5024);
					break;
				case 7:
					stato.Text = lang.GetMessage(5025);
					break;
				default:
					stato.Text = "-";
					break;
			}
			if (axisData.modo == AxisMD.NORM)
			{
				updating = true;
				normRb.Checked = true;
				updating = false;
			}
			else
			{
				updating = true;
				freeRb.Checked = true;
				updating = false;
			}
			// This runs on every refresh, so the locked state is reapplied even after
			// `EnableFields(true)`.
			if (bRI)
			{
				stepRb.Checked=true;
				movimentoGB.Enabled = false;
				velCap.Enabled = false;
				vel.Enabled = false;
				label5.Enabled = false;
				ea.Enabled = false;
				freeRb.Enabled = false;
				normRb.Enabled = false;
				label1.Enabled = false;
				quotaNeg.Enabled = false;
				label3.Enabled = false;
				quotaPos.Enabled = false;
				inputVelCap.Enabled = false;
				inputVel.Enabled = false;
				stepCb.Enabled = false;
				jogRb.Enabled=false;
				assolRb.Enabled=false;
				stepRb.Enabled=false;
				movimentoGB.Enabled=false;
			}
		}

		/// <summary>
		/// Returns `def` when the key is null or the value is missing; stored values are returned
		/// via `ToString`.
		/// </summary>
		private static string readReg(RegistryKey key, string name, string def)
		{
			if (key != null)
			{
				if (key.GetValue(name) != null)
				{
					return key.GetValue(name).ToString();
				}
			}
			return def;
		}

		private void ReadFieldsFromRegistry()
		{
			try
			{

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

				// `CreateSubKey` opens the key, or creates it if absent, under
				// `HKEY_CURRENT_USER`, so each axis name keeps its own settings.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\T.P.A. S.p.A.\\Lister\\AxisControl\\" + this.Text))
				{

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 2, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

				quotaNeg.Text = readReg(key, "QN", "0.0");
				quotaPos.Text = readReg(key, "QP", "0.0");
				inputVel.Text = readReg(key, "VEL", "2.0");
				stepCb.Text = readReg(key, "STP", "0.1");
				// An unknown or missing mode falls back to "J"; any other text leaves the designer
				// default, jog.
				switch (readReg(key, "RB", "J"))
				{
					case "J":
						jogRb.Checked = true;
						break;
					case "A":
						assolRb.Checked = true;
						break;
					case "S":
						stepRb.Checked = true;
						break;
				}
				}

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 3, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

			}

			catch (Exception ex)

			{
				BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, "ReadFieldsFromRegistry" + "-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
			}



		}

		/// <summary>
		/// Each field is parsed on its own, so one bad box does not block the others.
		/// </summary>
		private void readTextBox()
		{
			try
			{
				float f = float.Parse(inputVel.Text, formatPuntoDec);
				// Speed must be positive: "0" or "-3" parse but are replaced by the previous
				// value, e.g. "2" (a float 2.0 prints without ".0"). Step and targets accept any
				// parsable number.
				if (f > 0)
				{
					varInputVel = f;
				}
				else
				{
					inputVel.Text = varInputVel.ToString(formatPuntoDec);
				}
			}
			catch
			{
				inputVel.Text = varInputVel.ToString(formatPuntoDec);
			}
			
			try
			{
				varStep = double.Parse(stepCb.Text, formatPuntoDec);
			}
			catch
			{
				stepCb.Text = varStep.ToString(formatPuntoDec);
			}
			
			try
			{
				varQuotaNeg = double.Parse(quotaNeg.Text, formatPuntoDec);
			}
			catch
			{
				quotaNeg.Text = varQuotaNeg.ToString(formatPuntoDec);
			}
			
			try
			{
				varQuotaPos = double.Parse(quotaPos.Text, formatPuntoDec);
			}
			catch
			{
				quotaPos.Text = varQuotaPos.ToString(formatPuntoDec);
			}
		}

		/// <summary>
		/// Stores the raw texts, not the parsed values, so unparsable text can be saved and
		/// reloaded; `readTextBox` corrects it at the next command.
		/// </summary>
		public void WriteFieldsToRegistry()
		{
			

			try
			{

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, "WriteFieldsToRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\T.P.A. S.p.A.\\Lister\\AxisControl\\" + this.Text))
				{

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 2, 0, "WriteFieldsToRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

				key.SetValue("QN", quotaNeg.Text);
				key.SetValue("QP", quotaPos.Text);
				key.SetValue("VEL", inputVel.Text);
				key.SetValue("STP", stepCb.Text);
				if (jogRb.Checked)
				{
					key.SetValue("RB", "J");
				}
				else if (assolRb.Checked)
				{
					key.SetValue("RB", "A");
				}
				else
				{
					key.SetValue("RB", "S");
				}
				}

				if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 3, 0, "WriteFieldsToRegistry", "", "", 1, BeamMainForm1.AG_sLingua);}

			}

			catch (Exception ex)

			{
				BeamMainForm1.Funzioni.ScriveDebug("AxisControl", 1, 0, "WriteFieldsToRegistry" + "-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
			}

		}

		/// <summary>
		/// Sends `val` to the axis row identified by `MatrixLine`; `setValDlg` receives the same
		/// module and axis data.
		/// </summary>
		public void AxisSetValue(double val)
		{
			module.ipc.SendAxisSetValue(axisData.axis.MatrixLine, val);
		}
		#region Event handlers

		private void ipc_axisUpdate()
		{
			updateFields();
		}

		/// <summary>
		/// Attiva o disattiva la barra di inserimento step di spostamento
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void jogRb_CheckedChanged(object sender, EventArgs e)
		{
			if (bRI)
			{
				return;
			}
			if (stepRb.Checked)
			{
				stepCb.Enabled = true;
			}
			else
			{
				stepCb.Enabled = false;
			}
			if (jogRb.Checked)
			{
				stop.Enabled = false;
				quotaNeg.Enabled = false;
				quotaPos.Enabled = false;
			}
			else
			{
				stop.Enabled = true;
				quotaNeg.Enabled = true;
				quotaPos.Enabled = true;
			}
		}

		/// <summary>
		/// Bound to both `freeRb` and `normRb`; whichever button fires, the command follows
		/// `freeRb.Checked`.
		/// </summary>
		private void normRb_CheckedChanged(object sender, EventArgs e)
		{
			if (bRI)
			{
				return;
			}
			if (!updating)
			{
				if (freeRb.Checked)
				{
					module.ipc.SendAxisFree(axisData.axis.MatrixLine);
				}

				else
				{
					module.ipc.SendAxisNormal(axisData.axis.MatrixLine);
				}
			}
		}

		/// <summary>
		/// Comando stop per assi oscillanti
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void stop_Click(object sender, EventArgs e)
		{
			module.ipc.SendAxisStop(axisData.axis.MatrixLine);
			started = false;
		}

		/// <summary>
		/// In jog mode the click does nothing, since `MouseDown`/`MouseUp` drive the jog. Absolute
		/// goes to the positive target; step moves by `+varStep`.
		/// </summary>
		private void plus_Click(object sender, EventArgs e)
		{
			readTextBox();
			if (!jogRb.Checked)
			{
				if (assolRb.Checked)
				{
					module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaPos);
				}
				else
				{
					module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, varStep);
				}
			}
		}

		/// <summary>
		/// Mirror of `plus_Click`, using the negative target or `-varStep`.
		/// </summary>
		private void minus_Click(object sender, EventArgs e)
		{
			readTextBox();
			if (!jogRb.Checked)
			{
				if (assolRb.Checked)
				{
					module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaNeg);
				}
				else
				{
					module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, -varStep);
				}
			}
		}

		/// <summary>
		/// Starts a jog in the positive direction at the parsed speed; `MouseUp` then stops it.
		/// </summary>
		private void plus_MouseDown(object sender, MouseEventArgs e)
		{
			if (jogRb.Checked)
			{
				readTextBox();
				module.ipc.SendAxisJogPos(axisData.axis.MatrixLine, varInputVel);
				jogmoving = true;
			}
		}

		private void plus_MouseUp(object sender, MouseEventArgs e)
		{
			if (jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving = false;
				}
				started = false;
			}
		}

		/// <summary>
		/// Negative-direction counterpart of `plus_MouseDown`.
		/// </summary>
		private void minus_MouseDown(object sender, MouseEventArgs e)
		{
			if (jogRb.Checked)
			{
				readTextBox();
				module.ipc.SendAxisJogNeg(axisData.axis.MatrixLine, varInputVel);
				jogmoving = true;
			}
		}

		private void minus_MouseUp(object sender, MouseEventArgs e)
		{
			if (jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving = false;
				}
				started = false;
			}
		}

		/// <summary>
		/// With `KeyPreview` set, the form sees Space before the focused control; it stops the axis
		/// in any mode.
		/// </summary>
		private void AxisControl_KeyPress(object sender, KeyPressEventArgs e)
		{
			// space
			if (e.KeyChar == (char)32)
			{
				module.ipc.SendAxisStop(axisData.axis.MatrixLine);
				started = false;
			}
		}

		/// <summary>
		/// Releasing Ctrl while the button has focus ends a jog like releasing the mouse.
		/// </summary>
		private void minus_KeyUp(object sender, KeyEventArgs e)
		{
			// control
			if (e.KeyCode == Keys.ControlKey && jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving = false;
				}
				started = false;
			}
		}

		private void plus_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ControlKey && jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving = false;
				}
				started = false;
			}
		}

		/// <summary>
		/// Any key release clears `autorep`. Releasing keypad `+`, keypad `-` or Ctrl in jog mode
		/// sends a stop if a jog was started.
		/// </summary>
		private void AxisControl_KeyUp(object sender, KeyEventArgs e)
		{
			autorep = false;
			if ((e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.ControlKey))
			{
				if (jogRb.Checked)
				{
					if (jogmoving)
					{
						module.ipc.SendAxisStop(axisData.axis.MatrixLine);
						jogmoving = false;
					}
					started = false;
				}
			}
		}

		/// <summary>
		/// Only keypad `+`/`-` move the axis. Holding the key in step mode sends one step, e.g.
		/// 0.1, because `autorep` ignores Windows key repeats until `KeyUp`. In jog mode, `started`
		/// also prevents a second jog command.
		/// </summary>
		private void AxisControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Add && _enabled && !autorep)
			{
				readTextBox();
				if (jogRb.Checked)
				{
					if (!started)
					{
						module.ipc.SendAxisJogPos(axisData.axis.MatrixLine, varInputVel);
						jogmoving = true;
						started = true;
					}
				}
				else if (assolRb.Checked)
				{
					module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaPos);
				}
				else
				{
					module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, varStep);
				}
				autorep = true;
			}
			if (e.KeyCode == Keys.Subtract && _enabled && !autorep)
			{
				readTextBox();
				if (jogRb.Checked)
				{
					if (!started)
					{
						module.ipc.SendAxisJogNeg(axisData.axis.MatrixLine, varInputVel);
						jogmoving = true;
						started = true;
					}
				}
				else if (assolRb.Checked)
				{
					module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaNeg);
				}
				else
				{
					module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, -varStep);
				}
				autorep = true;
			}
		}

		/// <summary>
		/// Opens the set-value dialog modally only when the axis is enabled and the synoptic
		/// password level is at least 1.
		/// </summary>
		private void quota_Click(object sender, EventArgs e)
		{
			if (axisData.enabled)
			{
				if (synoptic.PasswordLevel >= 1)
				{
					setValDlg.ShowDialog(this);
				}
			}
		}

		#endregion Event handlers

		/// <summary>
		/// Closing is cancelled and the form is hidden, so it and its ipc subscription stay alive
		/// for reuse. A stop is sent first.
		/// </summary>
		private void AxisControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (module != null)
			{
				if (module.ipc != null)
				{
					stop_Click(null,null);
				}
			}

			e.Cancel = true;
			Hide();
		}

		/// <summary>
		/// Allows digits, '-', '.' and backspace (8) and drops other characters. Position is not
		/// checked, so text such as "1-2.3.3" can be typed, fails parsing and is reset by
		/// `readTextBox`.
		/// </summary>
		private void checkKeypress(TextBox tb, KeyPressEventArgs e)
		{
			if (!Char.IsNumber(e.KeyChar) && e.KeyChar != '-' && e.KeyChar != '.' && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
		}


		private void inputVel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			checkKeypress(inputVel, e);
		}

		private void quotaPos_KeyPress(object sender, KeyPressEventArgs e)
		{
			checkKeypress(quotaPos, e);
		}

		private void quotaNeg_KeyPress(object sender, KeyPressEventArgs e)
		{
			checkKeypress(quotaNeg, e);
		}

		/// <summary>
		/// Same character filter for the editable step combo.
		/// </summary>
		private void stepCb_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsNumber(e.KeyChar) && e.KeyChar != '-' && e.KeyChar != '.' && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// With `KeyPreview` the form handler has already run for this key, so `autorep` turns this
		/// second call into a no-op for `+`/`-`.
		/// </summary>
		private void stepCb_KeyDown(object sender, KeyEventArgs e)
		{
			AxisControl_KeyDown(sender, e);
		}

		/// <summary>
		/// Repeats the release logic; after the first call `jogmoving` is false, so no second stop
		/// is sent.
		/// </summary>
		private void stepCb_KeyUp(object sender, KeyEventArgs e)
		{
			AxisControl_KeyUp(sender, e);
		}

		private void vel_Click(object sender, EventArgs e)
		{
		
		}
	}
}
