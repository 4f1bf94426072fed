/*
 * A tool window for one machine axis: it shows the axis position, speed and status from axisData,
 * and sends jog, absolute, step and stop commands through module.ipc. Every motion needs Ctrl
 * held. Jog runs while Ctrl with the plus or minus button, or Ctrl with keypad + or -, is held
 * down. Absolute and step moves fire once per click or key press. Before each command, readTextBox
 * parses the edit fields into the var* fields. The flags jogmoving, started and autorep decide
 * whether a release or a repeated key sends anything. The field texts and the selected mode
 * persist in a registry key named after the window title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalneVo.ClassLibraries;

namespace BeamBoard
{
	public class StepAxisControl : DevComponents.DotNetBar.Office2007Form
	{
		private DevComponents.DotNetBar.ButtonX stop;
		private DevComponents.DotNetBar.LabelX quotaRealeCap;
		private DevComponents.DotNetBar.LabelX quota;
		private DevComponents.DotNetBar.ButtonX plus;
		private DevComponents.DotNetBar.ButtonX minus;
		private DevComponents.DotNetBar.LabelX stato;
		private DevComponents.DotNetBar.LabelX label2;
		private DevComponents.DotNetBar.LabelX velCap;
		private System.Windows.Forms.GroupBox movimentoGB;
		private DevComponents.DotNetBar.Controls.ComboBoxEx stepCb;
		private System.Windows.Forms.RadioButton stepRb;
		private System.Windows.Forms.RadioButton assolRb;
		private System.Windows.Forms.RadioButton jogRb;
		private DevComponents.DotNetBar.LabelX inputVelCap;
		private DevComponents.DotNetBar.LabelX label3;
		private DevComponents.DotNetBar.LabelX label1;
		private DevComponents.DotNetBar.LabelX vel;
		private System.ComponentModel.Container components;
		/// <summary>
		/// These are the last good parsed values; readTextBox writes them back into the fields when
		/// parsing fails. varInputVel only ever takes values above zero.
		/// </summary>
		double varQuotaPos = 0.0;
		double varQuotaNeg = 0.0;
		double varStep = 0.1;
		float varInputVel = 2.0f;
		private DevComponents.DotNetBar.Controls.TextBoxX inputVel;
		private DevComponents.DotNetBar.Controls.TextBoxX quotaPos;
		private DevComponents.DotNetBar.Controls.TextBoxX quotaNeg;
		AxisData axisData;
		TpaLanguage lang;
		Module module;
		/// <summary>
		/// Set only by a keyboard jog start, so a held key sends one jog command; it is cleared by
		/// every stop or release path.
		/// </summary>
		bool started = false;
		AxisSetVal setValDlg;
		/// <summary>
		/// True once a jog command has been sent, so release handlers send a stop only when a jog
		/// is actually running.
		/// </summary>
		bool jogmoving = false;
		/// <summary>
		/// Set on the first Ctrl+keypad +/- KeyDown and cleared on any KeyUp, so auto-repeated
		/// KeyDown events do not resend absolute or step moves.
		/// </summary>
		bool autorep = false;
		/// <summary>
		/// A freshly created NumberFormatInfo uses '.' as its decimal separator whatever the system
		/// culture, so fields parse and display the same everywhere.
		/// </summary>
		System.Globalization.NumberFormatInfo formatPuntoDec = new System.Globalization.NumberFormatInfo();
		public BeamMainForm BeamMainForm1;

		public StepAxisControl(TpaLanguage lang, AxisData axisData, Module module, System.Drawing.Font fontBarraMessaggi, BeamMainForm BeamMainForm5)
		{
			BeamMainForm1 = BeamMainForm5;
			this.lang = lang;
			this.axisData = axisData;
			this.module = module;

			//
			// Necessario per il supporto di Progettazione finestre
			//
			InitializeComponent();

			// The title also names the registry subkey, so it must be set before
			// ReadFieldsFromRegistry; changing its parts orphans previously saved settings.
			this.Text		= axisData.axis.Machine.Module.ToString()+
							  "."+
							  axisData.axis.Machine.Name+
							  "."+
							  axisData.axis.Name;	
			if (BeamMainForm1.AG_bUserRegistry) ReadFieldsFromRegistry();

			lang.ApplyMessagesToForm(this);

			setValDlg = new AxisSetVal(lang, this.Text, module, axisData, fontBarraMessaggi);

			string unit, velUnit;
			// A unit of measure of 0 selects one pair of unit messages; any other value selects
			// the other pair.
			if (axisData.axis.UnitOfMeasure == 0)
			{
				unit = lang.GetMessage(5011);
				velUnit = lang.GetMessage(5015);
			}
			else
			{
				unit = lang.GetMessage(5013);
				velUnit = lang.GetMessage(5017);
			}
			inputVelCap.Text			+= " " + velUnit;
			quotaRealeCap.Text			+= " " + unit;
			velCap.Text					+= " " + velUnit;
			
			// Fills the displays once, so they are not empty before the first axisUpdate event
			// arrives.
			updateFields();
			

			module.ipc.axisUpdate += new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);


			// Only direct children of the form get this font; controls inside movimentoGB set
			// their own Font in the designer and keep it.
			for (int i=0; i<this.Controls.Count; i++)
			{
				this.Controls[i].Font = fontBarraMessaggi;
			}
		}

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (module != null && module.ipc != null)
					module.ipc.axisUpdate -= new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns def when the key is null or the value is absent; otherwise it returns the
		/// value's string form.
		/// </summary>
		static string readReg(Microsoft.Win32.RegistryKey key, string name, string def)
		{
			if (key != null)
			{
				if (key.GetValue(name) != null)
				{
					return key.GetValue(name).ToString();
				}
				else
				{
					return def;
				}
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// Legge i campi dal registro
		/// </summary>
		private void ReadFieldsFromRegistry()
		{
			try
			{
				BeamMainForm1.Funzioni.ScriveDebug("StepAxisControl", 1, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);
				// CreateSubKey opens or creates the key, so on first use the key is empty and
				// every readReg call returns its default.
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Example Machinery\\Lister\\AxisControl\\" + this.Text))
				{
				BeamMainForm1.Funzioni.ScriveDebug("StepAxisControl", 2, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);
				quotaNeg.Text		= readReg(key, "QN", "0.0");
				quotaPos.Text		= readReg(key, "QP", "0.0");
				inputVel.Text		= readReg(key, "VEL", "2.0");
				stepCb.Text			= readReg(key, "STP", "0.1");
				// An unrecognised code matches no case and leaves the designer default, jog,
				// selected. Setting a radio here fires jogRb_CheckedChanged, which enables the
				// mode's fields.
				switch (readReg(key, "RB", "J"))
				{
					case "J":
						jogRb.Checked	= true;
						break;
					case "A":
						assolRb.Checked	= true;
						break;
					case "S":
						stepRb.Checked	= true;
						break;
				}
				}
				BeamMainForm1.Funzioni.ScriveDebug("StepAxisControl", 3, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);
			}
			catch (Exception ex)
			{
				// Any failure is only logged, and fields already read keep their values.
				BeamMainForm1.Funzioni.ScriveDebug("StepAxisControl", 1, 0, "ReadFieldsFromRegistry-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}


		/// <summary>
		/// Scrive i campi nel registro
		/// </summary>
		public void WriteFieldsToRegistry()
		{
			// The raw text is stored, not the parsed values, so text that failed to parse is saved
			// too and gets corrected the next time readTextBox runs. Any mode other than jog or
			// absolute is stored as "S".
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Example Machinery\\Lister\\AxisControl\\" + this.Text))
			{
			key.SetValue("QN", quotaNeg.Text);
			key.SetValue("QP", quotaPos.Text);
			key.SetValue("VEL", inputVel.Text);
			key.SetValue("STP", stepCb.Text);
			if (jogRb.Checked)
			{
				key.SetValue("RB", "J");
			}
			else
			{
				if (assolRb.Checked)
				{
					key.SetValue("RB", "A");
				}
				else
				{
					key.SetValue("RB", "S");
				}
			}
			}
		}

		/// <summary>
		/// Each field is parsed on its own, so a bad field leaves the previous number in effect
		/// without affecting the others. For example, speed text "-3" parses but is not above 0, so
		/// the text is reset from varInputVel, which reads "2" by default. Step and target values
		/// accept any number, including zero and negatives.
		/// </summary>
		private void readTextBox()
		{
			try
			{
				float f	= float.Parse(inputVel.Text, formatPuntoDec);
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
				inputVel.Text	= varInputVel.ToString(formatPuntoDec);
			}

			try
			{
				varStep		= double.Parse(stepCb.Text, formatPuntoDec);
			}
			catch
			{
				stepCb.Text	= varStep.ToString(formatPuntoDec);
			}
			try
			{
				varQuotaNeg	= double.Parse(quotaNeg.Text, formatPuntoDec);
			}
			catch
			{
				quotaNeg.Text = varQuotaNeg.ToString(formatPuntoDec);
			}
			try
			{
				varQuotaPos	= double.Parse(quotaPos.Text, formatPuntoDec);
			}
			catch
			{
				quotaPos.Text = varQuotaPos.ToString(formatPuntoDec);
			}
			
		}
		/// <summary>
		/// Funzione di attivazione e disattivazione dei campi di edit
		/// </summary>
		public void EnableFields(bool val)
		{
			// Disabling movimentoGB also disables everything inside it. The two live displays stay
			// enabled either way.
			foreach (Control c in this.Controls)
			{
				c.Enabled	= val;
			}
			quota.Enabled	= true;
			vel.Enabled		= true;

			// When enabling, this reapplies the mode rules, because the loop above has just
			// enabled stop even in jog mode.
			if (val) jogRb_CheckedChanged(this, new EventArgs());
			setValDlg.Hide();
		}

		/// <summary>
		/// Aggiorna i campi di Stato, Quota e velocità dal vettore dati degli assi
		/// </summary>
		private void updateFields()
		{
			quota.Text		= axisData.quotaR.ToString("0.000", formatPuntoDec);
			vel.Text		= axisData.vel.ToString("0.000", formatPuntoDec);
			// Status codes 1 to 7 each map to a message; any other value shows "-".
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
		}

		/// <summary>
		/// Forwards a value to the axis identified by its MatrixLine.
		/// </summary>
		public void AxisSetValue(double val)
		{
			module.ipc.SendAxisSetValue(axisData.axis.MatrixLine, val);
		}

		#region Codice generato da Progettazione Windows Form
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepAxisControl));
			this.stop = new DevComponents.DotNetBar.ButtonX();
			this.quotaRealeCap = new DevComponents.DotNetBar.LabelX();
			this.quota = new DevComponents.DotNetBar.LabelX();
			this.plus = new DevComponents.DotNetBar.ButtonX();
			this.minus = new DevComponents.DotNetBar.ButtonX();
			this.stato = new DevComponents.DotNetBar.LabelX();
			this.label2 = new DevComponents.DotNetBar.LabelX();
			this.velCap = new DevComponents.DotNetBar.LabelX();
			this.movimentoGB = new System.Windows.Forms.GroupBox();
			this.inputVel = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.quotaPos = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.quotaNeg = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.stepCb = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.stepRb = new System.Windows.Forms.RadioButton();
			this.assolRb = new System.Windows.Forms.RadioButton();
			this.jogRb = new System.Windows.Forms.RadioButton();
			this.inputVelCap = new DevComponents.DotNetBar.LabelX();
			this.label3 = new DevComponents.DotNetBar.LabelX();
			this.label1 = new DevComponents.DotNetBar.LabelX();
			this.vel = new DevComponents.DotNetBar.LabelX();
			this.movimentoGB.SuspendLayout();
			this.SuspendLayout();
			// 
			// stop
			// 
			this.stop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.stop.Enabled = false;
			this.stop.Image = ((System.Drawing.Image)(resources.GetObject("stop.Image")));
			this.stop.Location = new System.Drawing.Point(148, 208);
			this.stop.Name = "stop";
			this.stop.Size = new System.Drawing.Size(64, 24);
			this.stop.TabIndex = 9;
			this.stop.Click += new System.EventHandler(this.stop_Click);
			// 
			// quotaRealeCap
			// 
			this.quotaRealeCap.BackgroundStyle.Class = "";
			this.quotaRealeCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaRealeCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaRealeCap.Location = new System.Drawing.Point(16, 8);
			this.quotaRealeCap.Name = "quotaRealeCap";
			this.quotaRealeCap.Size = new System.Drawing.Size(192, 16);
			this.quotaRealeCap.TabIndex = 1;
			this.quotaRealeCap.Text = "!5008";
			this.quotaRealeCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// quota
			// 
			this.quota.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.quota.BackgroundStyle.Class = "";
			this.quota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quota.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quota.ForeColor = System.Drawing.Color.Aqua;
			this.quota.Location = new System.Drawing.Point(8, 24);
			this.quota.Name = "quota";
			this.quota.Size = new System.Drawing.Size(208, 40);
			this.quota.TabIndex = 2;
			this.quota.TextAlignment = System.Drawing.StringAlignment.Center;
			this.quota.Click += new System.EventHandler(this.quota_Click);
			// 
			// plus
			// 
			this.plus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.plus.Image = ((System.Drawing.Image)(resources.GetObject("plus.Image")));
			this.plus.Location = new System.Drawing.Point(76, 208);
			this.plus.Name = "plus";
			this.plus.Size = new System.Drawing.Size(64, 24);
			this.plus.TabIndex = 8;
			this.plus.Click += new System.EventHandler(this.plus_Click);
			this.plus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.plus_KeyUp);
			this.plus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plus_MouseDown);
			this.plus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plus_MouseUp);
			// 
			// minus
			// 
			this.minus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.minus.Image = ((System.Drawing.Image)(resources.GetObject("minus.Image")));
			this.minus.Location = new System.Drawing.Point(4, 208);
			this.minus.Name = "minus";
			this.minus.Size = new System.Drawing.Size(64, 24);
			this.minus.TabIndex = 7;
			this.minus.Click += new System.EventHandler(this.minus_Click);
			this.minus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.minus_KeyUp);
			this.minus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minus_MouseDown);
			this.minus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.minus_MouseUp);
			// 
			// stato
			// 
			this.stato.BackgroundStyle.Class = "";
			this.stato.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.stato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stato.Location = new System.Drawing.Point(60, 168);
			this.stato.Name = "stato";
			this.stato.Size = new System.Drawing.Size(160, 16);
			this.stato.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.BackgroundStyle.Class = "";
			this.label2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(4, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "!5010";
			// 
			// velCap
			// 
			this.velCap.BackgroundStyle.Class = "";
			this.velCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.velCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.velCap.Location = new System.Drawing.Point(16, 72);
			this.velCap.Name = "velCap";
			this.velCap.Size = new System.Drawing.Size(192, 16);
			this.velCap.TabIndex = 3;
			this.velCap.Text = "!5009";
			this.velCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// movimentoGB
			// 
			this.movimentoGB.Controls.Add(this.inputVel);
			this.movimentoGB.Controls.Add(this.quotaPos);
			this.movimentoGB.Controls.Add(this.quotaNeg);
			this.movimentoGB.Controls.Add(this.stepCb);
			this.movimentoGB.Controls.Add(this.stepRb);
			this.movimentoGB.Controls.Add(this.assolRb);
			this.movimentoGB.Controls.Add(this.jogRb);
			this.movimentoGB.Controls.Add(this.inputVelCap);
			this.movimentoGB.Controls.Add(this.label3);
			this.movimentoGB.Controls.Add(this.label1);
			this.movimentoGB.Dock = System.Windows.Forms.DockStyle.Right;
			this.movimentoGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.movimentoGB.Location = new System.Drawing.Point(224, 0);
			this.movimentoGB.Name = "movimentoGB";
			this.movimentoGB.Size = new System.Drawing.Size(152, 246);
			this.movimentoGB.TabIndex = 0;
			this.movimentoGB.TabStop = false;
			this.movimentoGB.Text = "!5001";
			// 
			// inputVel
			// 
			this.inputVel.Border.Class = "";
			this.inputVel.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.inputVel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inputVel.Location = new System.Drawing.Point(32, 112);
			this.inputVel.Name = "inputVel";
			this.inputVel.Size = new System.Drawing.Size(88, 20);
			this.inputVel.TabIndex = 5;
			this.inputVel.Text = "2.0";
			this.inputVel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inputVel_KeyPress);
			// 
			// quotaPos
			// 
			this.quotaPos.Border.Class = "";
			this.quotaPos.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaPos.Enabled = false;
			this.quotaPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaPos.Location = new System.Drawing.Point(8, 72);
			this.quotaPos.Name = "quotaPos";
			this.quotaPos.Size = new System.Drawing.Size(136, 20);
			this.quotaPos.TabIndex = 3;
			this.quotaPos.Text = "0.0";
			this.quotaPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaPos_KeyPress);
			// 
			// quotaNeg
			// 
			this.quotaNeg.Border.Class = "";
			this.quotaNeg.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.quotaNeg.Enabled = false;
			this.quotaNeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quotaNeg.Location = new System.Drawing.Point(8, 32);
			this.quotaNeg.Name = "quotaNeg";
			this.quotaNeg.Size = new System.Drawing.Size(136, 20);
			this.quotaNeg.TabIndex = 1;
			this.quotaNeg.Text = "0.0";
			this.quotaNeg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaNeg_KeyPress);
			// 
			// stepCb
			// 
			this.stepCb.Enabled = false;
			this.stepCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stepCb.Items.AddRange(new object[] {
														"0.01",
														"0.1",
														"0.5",
														"1.0",
														"2.0",
														"5.0",
														"10.0",
														"20.0"});
			this.stepCb.Location = new System.Drawing.Point(32, 200);
			this.stepCb.Name = "stepCb";
			this.stepCb.Size = new System.Drawing.Size(88, 21);
			this.stepCb.TabIndex = 9;
			this.stepCb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyDown);
			this.stepCb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.stepCb_KeyPress);
			this.stepCb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyUp);
			// 
			// stepRb
			// 
			this.stepRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stepRb.Location = new System.Drawing.Point(24, 176);
			this.stepRb.Name = "stepRb";
			this.stepRb.Size = new System.Drawing.Size(104, 16);
			this.stepRb.TabIndex = 8;
			this.stepRb.Text = "!5007";
			this.stepRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// assolRb
			// 
			this.assolRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.assolRb.Location = new System.Drawing.Point(24, 160);
			this.assolRb.Name = "assolRb";
			this.assolRb.Size = new System.Drawing.Size(104, 16);
			this.assolRb.TabIndex = 7;
			this.assolRb.Text = "!5006";
			this.assolRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// jogRb
			// 
			this.jogRb.Checked = true;
			this.jogRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.jogRb.Location = new System.Drawing.Point(24, 144);
			this.jogRb.Name = "jogRb";
			this.jogRb.Size = new System.Drawing.Size(104, 16);
			this.jogRb.TabIndex = 6;
			this.jogRb.TabStop = true;
			this.jogRb.Text = "!5005";
			this.jogRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
			// 
			// inputVelCap
			// 
			this.inputVelCap.BackgroundStyle.Class = "";
			this.inputVelCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.inputVelCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inputVelCap.Location = new System.Drawing.Point(8, 96);
			this.inputVelCap.Name = "inputVelCap";
			this.inputVelCap.Size = new System.Drawing.Size(136, 16);
			this.inputVelCap.TabIndex = 4;
			this.inputVelCap.Text = "!5009";
			this.inputVelCap.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// label3
			// 
			this.label3.BackgroundStyle.Class = "";
			this.label3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "!5003";
			this.label3.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// label1
			// 
			this.label1.BackgroundStyle.Class = "";
			this.label1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "!5002";
			this.label1.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// vel
			// 
			this.vel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.vel.BackgroundStyle.Class = "";
			this.vel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.vel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.vel.ForeColor = System.Drawing.Color.Aqua;
			this.vel.Location = new System.Drawing.Point(8, 88);
			this.vel.Name = "vel";
			this.vel.Size = new System.Drawing.Size(208, 40);
			this.vel.TabIndex = 4;
			this.vel.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// StepAxisControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(376, 246);
			this.Controls.Add(this.stop);
			this.Controls.Add(this.quotaRealeCap);
			this.Controls.Add(this.vel);
			this.Controls.Add(this.quota);
			this.Controls.Add(this.plus);
			this.Controls.Add(this.minus);
			this.Controls.Add(this.stato);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.velCap);
			this.Controls.Add(this.movimentoGB);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StepAxisControl";
			this.ShowInTaskbar = false;
			this.Text = "StepAxisControl";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StepAxisControl_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StepAxisControl_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StepAxisControl_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StepAxisControl_KeyUp);
			this.movimentoGB.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shared by all three radio buttons. The step combo is usable only in step mode, while
		/// stop and the target fields are usable only outside jog mode, because a jog ends on
		/// release.
		/// </summary>
		private void jogRb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (stepRb.Checked)
			{
				stepCb.Enabled	= true;
			}
			else
			{
				stepCb.Enabled	= false;
			}
			if (jogRb.Checked)
			{
				stop.Enabled		= false;
				quotaNeg.Enabled	= false;
				quotaPos.Enabled	= false;
			}
			else
			{
				stop.Enabled		= true;
				quotaNeg.Enabled	= true;
				quotaPos.Enabled	= true;
			}
		}

		private void stop_Click(object sender, System.EventArgs e)
		{
			module.ipc.SendAxisStop(axisData.axis.MatrixLine);
			started = false;
		}
		/// <summary>
		/// Movimento positivo: premuto sul pulsante + del form
		/// N.B.: attua le modifiche presenti nei campi di edit
		/// </summary>
		private void plus_Click(object sender, System.EventArgs e)
		{
			// In jog mode a click does nothing, since jog is driven by MouseDown and MouseUp.
			// Absolute mode goes to varQuotaPos; step mode moves by +varStep.
			if ((ModifierKeys & Keys.Control) == Keys.Control)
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
		}
		/// <summary>
		/// Movimento positivo: press start
		/// </summary>
		private void plus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A jog starts only if Ctrl is held at the moment the mouse button goes down.
			if (jogRb.Checked && (ModifierKeys & Keys.Control) == Keys.Control)
			{
				readTextBox();
				module.ipc.SendAxisJogPos(axisData.axis.MatrixLine, varInputVel);
				jogmoving = true;
			}
		}

		/// <summary>
		/// Movimento positivo: rilascio
		/// </summary>
		private void plus_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ctrl is not checked here, so releasing Ctrl before the mouse button still stops the
			// jog.
			if (jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving	= false;
				}
				started = false;
			}
		}
		/// <summary>
		/// Movimento negativo: premuto sul pulsante - del form
		/// </summary>
		private void minus_Click(object sender, System.EventArgs e)
		{
			if ((ModifierKeys & Keys.Control) == Keys.Control)
			{
				readTextBox();

				if (!jogRb.Checked)
				{
					if (assolRb.Checked)
					{
						// The minus direction targets varQuotaNeg, a second independent target,
						// not the negation of varQuotaPos.
						module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaNeg);
					}
					else
					{
						// The same step is sent with its sign flipped, for example 0.5 becomes
						// -0.5.
						module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, -varStep);
					}
				}
			}
		}

		/// <summary>
		/// Movimento negativo: press start
		/// </summary>
		private void minus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (jogRb.Checked && (ModifierKeys & Keys.Control) == Keys.Control)
			{
				readTextBox();
				module.ipc.SendAxisJogNeg(axisData.axis.MatrixLine, varInputVel);
				jogmoving = true;
			}
		}
		/// <summary>
		/// Movimento negativo: rilascio
		/// </summary>
		private void minus_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving	= false;
				}
				started = false;
			}
		}


		private void StepAxisControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// With KeyPreview enabled, this runs before the focused control sees the key, so
			// Ctrl+keypad + works from any field.
			if ((e.KeyCode == Keys.Add) &&
				(ModifierKeys & Keys.Control) == Keys.Control &&
				(autorep == false))
			{
				readTextBox();
				if (jogRb.Checked)
				{
					// A held key repeats KeyDown, and autorep is already cleared by unrelated key
					// releases; started keeps a second jog command from being sent.
					if (!started)
					{
						module.ipc.SendAxisJogPos(axisData.axis.MatrixLine, varInputVel);
						jogmoving = true;
						started = true;
					}
				}
				else 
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
				// Set in every mode, so one press gives one absolute or step move until a KeyUp
				// arrives.
				autorep = true;
			}
			if ((e.KeyCode == Keys.Subtract) &&
				(ModifierKeys & Keys.Control) == Keys.Control &&
				(autorep == false))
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
				else 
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
				autorep = true;
			}


		}

		private void StepAxisControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Space stops the axis in any mode, wherever the focus is.
			if (e.KeyChar == ' ')
			{
				module.ipc.SendAxisStop(axisData.axis.MatrixLine);
				started = false;
			}
		}

		private void StepAxisControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			autorep = false;
			// Releasing Ctrl as well as + or - ends a keyboard jog.
			if ((e.KeyCode == Keys.Add) ||
				(e.KeyCode == Keys.Subtract) ||
				(e.KeyCode == Keys.ControlKey))
			{
				if (jogRb.Checked)
				{
					if (jogmoving)
					{
						module.ipc.SendAxisStop(axisData.axis.MatrixLine);
						jogmoving	= false;
					}
					started = false;
				}
			}
		}

		private void minus_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Releasing Ctrl while the minus button has focus ends a running jog, mirroring the
			// mouse-up path.
			if ((e.KeyCode == Keys.ControlKey) && jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving	= false;
				}
				started = false;
			}
		}

		private void plus_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Control) && jogRb.Checked)
			{
				if (jogmoving)
				{
					module.ipc.SendAxisStop(axisData.axis.MatrixLine);
					jogmoving	= false;
				}
				started = false;
			}
		}

		private void quota_Click(object sender, System.EventArgs e)
		{
			// The set-value dialog opens modally only with Ctrl held and the axis enabled.
			if ((ModifierKeys & Keys.Control) == Keys.Control && axisData.enabled)
			{
				setValDlg.ShowDialog(this);
			}
		}


		private void ipc_axisUpdate()
		{
			updateFields();
		}

		private void StepAxisControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing only hides the window, so the instance, its ipc subscription and its field
			// values survive for the next show.
			e.Cancel = true;
			this.Hide();
		}
		private void checkKeypress(TextBox tb, KeyPressEventArgs e)
		{
			// Only digits, '-', '.' and backspace (char 8) get through. Malformed text such as
			// "1.2.3" can still be typed and is rejected later by readTextBox.
			if (!Char.IsNumber(e.KeyChar) && (e.KeyChar != '-') && (e.KeyChar != '.') && (e.KeyChar != 8))
			{
				e.Handled = true;
			}
		}

		private void inputVel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			checkKeypress(inputVel, e);
		}

		private void quotaPos_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			checkKeypress(quotaPos, e);
		}

		private void quotaNeg_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			checkKeypress(quotaNeg, e);
		}

		private void stepCb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// This is the same filter as checkKeypress, applied to the step combo's text.
			if (!Char.IsNumber(e.KeyChar) && (e.KeyChar != '-') && (e.KeyChar != '.') && (e.KeyChar != 8))
			{
				e.Handled = true;
			}
		}

		private void stepCb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Because of KeyPreview the form handler has already run by now, so autorep is set and
			// this second call sends nothing.
			StepAxisControl_KeyDown(sender, e);		
		}

		private void stepCb_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The second KeyUp call finds jogmoving already cleared, so no duplicate stop is sent.
			StepAxisControl_KeyUp(sender, e);		
		}
	}
}
