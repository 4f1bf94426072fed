/*
 * Shows one machine axis's live position, speed and status text, and sends that axis's motion
 * commands through module.ipc, always addressed by axis.MatrixLine. The constructor builds the
 * controls, derives fonts and unit labels, optionally reloads saved field values from the current
 * user's registry, and subscribes to axisUpdate so each update re-runs updateFields. Three radio
 * buttons set the mode: jog runs while a button or key is held and stops on release, absolute
 * moves to a typed target, and step moves by a signed increment. Before each command, readTextBox
 * parses the text boxes into the var* fields and puts the last accepted value back into any box
 * that fails to parse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using Microsoft.Win32;
using RalneVo.ClassLibraries;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.ComponentModel;

namespace BeamBoard
{
    #region designer

    /// <summary>
    /// Summary description for AxisControl5.
    /// </summary>
    public class AxisControl5 : UserControl
    {
        private GroupBox movimentoGB;
        private LabelX label1;
        private LabelX label3;
        private RadioButton jogRb;
        private RadioButton assolRb;
        private RadioButton stepRb;
        private ComboBoxEx stepCb;
        public LabelX quota;
        private LabelX vel;
        private LabelX ea;
        private LabelX inputVelCap;
        public LabelX quotaRealeCap;
        private LabelX label5;
        private LabelX velCap;
        private RadioButton freeRb;
        private RadioButton normRb;
        private LabelX label2;
        private LabelX stato;
        /// <summary>
        /// Target positions parsed from quotaPos and quotaNeg by readTextBox; both stay 0 until the
        /// first successful parse.
        /// </summary>
        private double varQuotaPos;
        private double varQuotaNeg;
        /// <summary>
        /// Last accepted step and speed; readTextBox writes them back into their boxes when the
        /// typed text is rejected.
        /// </summary>
        private double varStep = 0.1;
        private float varInputVel = 2.0f;
        private AxisData axisData;
        private PrinefenLanguage lang;
        private Module module;

        /// <summary>
        /// A NumberFormatInfo built with the default constructor uses '.' as the decimal separator
        /// whatever the user's culture, so parsing and display match designer defaults such as
        /// "0.0".
        /// </summary>
        System.Globalization.NumberFormatInfo formatPuntoDec = new System.Globalization.NumberFormatInfo();

        private TextBoxX quotaPos;
        private TextBoxX inputVel;
        private NumericUpDown numericUpDown1;
        private TextBoxX quotaNeg;

        /// <summary>
        /// Set once a keyboard jog has been sent, so auto-repeated KeyDown events don't send it
        /// again; every stop path clears it.
        /// </summary>
        private bool started;

        private AxisSetVal setValDlg;

        /// <summary>
        /// Set by updateFields while it mirrors axisData.modo into the radios, so
        /// normRb_CheckedChanged doesn't send that mode back to the axis.
        /// </summary>
        private bool updating;

        /// <summary>
        /// True from a jog command until its stop, so a release handler sends only one stop.
        /// </summary>
        private bool jogmoving;

        /// <summary>
        /// Blocks further +/- KeyDown handling until a KeyUp arrives; any KeyUp clears it.
        /// </summary>
        private bool autorep;

        private ToolTip toolTipMain;
        private System.ComponentModel.IContainer components;
        private StyleManager styleManager1;
        /// <summary>
        /// Written by EnableFields; AxisControl_KeyDown sends commands only while it is true.
        /// </summary>
        private bool _enabled;

        public AxisControl AxisControlManual;
        private Synoptic5 synoptic;
        private ButtonX stop;
        private ButtonX plus;
        private ButtonX start;
        private ButtonX minus;
        #endregion


        /// <summary>
        /// InitializeComponent must run before any control is touched. Any exception is logged
        /// through ScriveDebug and swallowed, which can leave the control partly set up.
        /// </summary>
        public AxisControl5(PrinefenLanguage lang, AxisData axisData, Module module, Synoptic5 synoptic5, string sFontFamiglia, string sFontSize, double dRappFontAxis, int nRBAssoluto , int nRBStep, BeamMainForm BeamMainForm5 )
        {
            try
            {
                // Assigned first because the debug calls and the catch block both go through it.
                BeamMainForm1 = BeamMainForm5;

                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 1, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     

                this.lang = lang;
                this.axisData = axisData;
                this.module = module;
                this.nRBAssoluto = nRBAssoluto;
                this.nRBStep = nRBStep;
                synoptic = synoptic5;
                InitializeComponent();
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 2, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                // Below 9 points a separate bold font is created. At 9 or more the bold field
                // points to the same regular Font object: for example, size "10" yields one shared
                // instance. Dispose relies on this sharing.
                AG_fontBarraMessaggi = new Font(sFontFamiglia, (float)Convert.ToDouble(sFontSize));
                if (Convert.ToDouble(sFontSize) < 9)
                {
                    AG_fontBarraMessaggiBold = new Font(sFontFamiglia, (float)Convert.ToDouble(sFontSize),FontStyle.Bold);
                }
                else
                {
                    AG_fontBarraMessaggiBold = AG_fontBarraMessaggi;
                }
                
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 3, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                // This module.machine.axis text becomes the caption given to AxisSetVal and the
                // registry subkey name, so it must be set before ReadFieldsFromRegistry.
                this.Text = axisData.axis.Machine.Module.ToString() + "." +
                    axisData.axis.Machine.Name + "." +
                    axisData.axis.Name;
                if (BeamMainForm1.AG_bUserRegistry)
                {
                    ReadFieldsFromRegistry();
                }

                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 4, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                lang.ApplyMessagesToControl(this);

                // Created once and reused: quota_Click shows it modally, EnableFields hides it,
                // and Dispose frees it.
                setValDlg = new AxisSetVal(lang, this.Text, module, axisData,AG_fontBarraMessaggiBold);

                // Aggiorna etichette per metri o pollici

                string msg1;
                string msg2;

                // UnitOfMeasure 0 selects one pair of unit messages and any other value selects
                // the other pair. The suffixes are appended to the existing captions, not
                // assigned.
                if (axisData.axis.UnitOfMeasure == 0)
                {
                    msg1 = lang.GetMessage(5011);
                    msg2 = lang.GetMessage(5015);
                }
                else
                {
                    msg1 = lang.GetMessage(5013);
                    msg2 = lang.GetMessage(5017);
                }

                inputVelCap.Text += " " + msg2;
                quotaRealeCap.Text += " " + msg1;
                velCap.Text += " " + msg2;

                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 5, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                this.Font = AG_fontBarraMessaggiBold;
                // Only two levels are walked: the direct children and their own children, such as
                // the controls inside movimentoGB.
                for (int i=0; i < this.Controls.Count;i++)
                {
                    Control currCtrl = this.Controls[i];

                    currCtrl.Font = AG_fontBarraMessaggiBold;
                    for (int j=0; j < currCtrl.Controls.Count ; j++)
                    {
                        currCtrl.Controls[j].Font = AG_fontBarraMessaggiBold;
                    }
                }
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 6, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                // Filled once before subscribing, so the panel shows current values without
                // waiting for the first update.
                updateFields();
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 7, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                // The handler is removed in Dispose. Until then the ipc object holds a reference
                // to this control and keeps calling it.
                module.ipc.axisUpdate += new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 8, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
            }
            catch(Exception e)
            {
                BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Removing a newly built delegate works because delegate removal matches on target and
            // method, not on the instance.
            if (disposing)
            {
                if (module != null && module.ipc != null)
                {
                    module.ipc.axisUpdate -= new IpcSyn.axisUpdateDelegate(ipc_axisUpdate);
                }
                if (components != null)
                {
                    components.Dispose();
                }
                if (setValDlg != null)
                {
                    setValDlg.Dispose();
                }
            }
            base.Dispose(disposing);
            // The fonts are released after base.Dispose. The bold font is disposed only when it is
            // a different object, so the shared instance from the constructor is not disposed
            // twice.
            if (disposing)
            {
                if (AG_fontBarraMessaggiBold != null && !object.ReferenceEquals(AG_fontBarraMessaggiBold, AG_fontBarraMessaggi))
                {
                    AG_fontBarraMessaggiBold.Dispose();
                }
                if (AG_fontBarraMessaggi != null)
                {
                    AG_fontBarraMessaggi.Dispose();
                }
            }
        }


        /// <summary>
        /// Switches every direct child on or off; controls inside movimentoGB follow the group. The
        /// three readouts are then forced back on so the values stay readable while disabled. On
        /// enable it re-runs jogRb_CheckedChanged, so the step box, stop button and target boxes
        /// match the current mode instead of all being enabled. It also hides the set-value dialog
        /// and records the state for keyboard handling.
        /// </summary>
        public void EnableFields(bool val)
        {
            foreach (Control c in Controls)
            {
                c.Enabled = val;
            }

            quota.Enabled = true;
            ea.Enabled = true;
            vel.Enabled = true;
            if (val == true) jogRb_CheckedChanged(this, new EventArgs());
            setValDlg.Hide();
            _enabled = val;
        }


        private void updateFields()
        {
            // Shown with three decimals and a '.' separator: for example, 12.3456 displays as
            // "12.346".
            quota.Text = axisData.quotaR.ToString("0.000", formatPuntoDec);
            vel.Text = axisData.vel.ToString("0.000", formatPuntoDec);
            ea.Text = axisData.ea.ToString("0.000", formatPuntoDec);
            // Status codes 1 to 7 each map to one message; any other value, including 0, shows
            // "-".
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
                    stato.Text = lang.GetMessage (5023);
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
            // The matching radio is checked under the updating flag so the displayed mode changes
            // without sending a command. Any mode other than NORM shows as free.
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
        }

        /// <summary>
        /// Returns the stored value as text, or def when the key is null or the value is absent.
        /// </summary>
        private static string readReg(Microsoft.Win32.RegistryKey key, string name, string def)
        {
            if ((key != null) && (key.GetValue(name) != null))
            {
                return key.GetValue(name).ToString();
            }
            else
            {
                return def;
            }
        }


        /// <summary>
        /// CreateSubKey opens or creates each level under HKCU, so on the first run the path is
        /// created and every field takes its default. An RB value other than J, A or S leaves the
        /// radios as they are. The radio choice read here is later overwritten by
        /// AxisControl5_Load, which checks assolRb or stepRb from the constructor flags. Errors are
        /// logged and swallowed.
        /// </summary>
        private void ReadFieldsFromRegistry()
        {
            try
            {
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 1, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                using (Microsoft.Win32.RegistryKey rkS = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software"))
                using (Microsoft.Win32.RegistryKey rkT = rkS.CreateSubKey("T.P.A. S.p.A."))
                using (Microsoft.Win32.RegistryKey rkL = rkT.CreateSubKey("Lister"))
                using (Microsoft.Win32.RegistryKey rkA = rkL.CreateSubKey("AxisControl5"))
                using (Microsoft.Win32.RegistryKey rk1 = rkA.CreateSubKey(this.Text))
                {
                    if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 2, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
                    quotaNeg.Text = readReg(rk1, "QN", "0.0");
                    quotaPos.Text = readReg(rk1, "QP", "0.0");
                    inputVel.Text = readReg(rk1, "VEL", "2.0");
                    stepCb.Text = readReg(rk1, "STP", "0.1");
                    switch (readReg(rk1, "RB", "J"))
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
                if (BeamMainForm1.AG_bDebug){BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 3, 0, "ReadFieldsFromRegistry", "", "", 1, BeamMainForm1.AG_sLingua, false);}     
            }
            catch(Exception e)
            {
                BeamMainForm1.Funzioni.ScriveDebug("AxisControl5", 1, 0, "ReadFieldsFromRegistry-" +  e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Each field is parsed on its own, so one bad box doesn't stop the others from updating.
        /// </summary>
        private void readTextBox()
        {
            try
            {
                float val = float.Parse(inputVel.Text, formatPuntoDec);
                // A speed of zero or less is rejected: typing "0" or "-1" puts the previous value
                // back, for example "2" for the default 2.0f.
                if (val > 0.0f)
                {
                    varInputVel = val;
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
                // Any number is accepted as the step, including zero or a negative value; callers
                // apply the direction sign afterwards.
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
        /// Stores the same five values that ReadFieldsFromRegistry reads, under the subkey named by
        /// this.Text. The mode is saved as J or A, and as S whenever neither jog nor absolute is
        /// checked.
        /// </summary>
        private void WriteFieldsToRegistry()
        {
            Microsoft.Win32.RegistryKey rk1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").
                CreateSubKey("T.P.A. S.p.A.").
                CreateSubKey("Lister").
                CreateSubKey("AxisControl5").
                CreateSubKey(this.Text);
            rk1.SetValue("QN", quotaNeg.Text);
            rk1.SetValue("QP", quotaPos.Text);
            rk1.SetValue("VEL", inputVel.Text);
            rk1.SetValue("STP", stepCb.Text);
            if (jogRb.Checked)
            {
                rk1.SetValue("RB", "J");
            }
            else if (assolRb.Checked)
            {
                rk1.SetValue("RB", "A");
            }
            else
            {
                rk1.SetValue("RB", "S");
            }
        }

        /// <summary>
        /// Richiesta cambio quota posizione attuale port-a-port
        /// </summary>
        public void AxisSetValue(double val)
        {
            // The value goes to the axis as given, with no parsing or range check in this control.
            module.ipc.SendAxisSetValue(axisData.axis.MatrixLine, val);
        }

        #region Designer
        /// <summary>
        /// Several controls start hidden, including jogRb, quotaPos, inputVel and stepCb, and Load
        /// sets the visibility of assolRb and stepRb. All three mode radios share
        /// jogRb_CheckedChanged, and freeRb and normRb share normRb_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisControl5));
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
            this.start = new DevComponents.DotNetBar.ButtonX();
            this.plus = new DevComponents.DotNetBar.ButtonX();
            this.minus = new DevComponents.DotNetBar.ButtonX();
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.stop = new DevComponents.DotNetBar.ButtonX();
            this.movimentoGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // movimentoGB
            this.movimentoGB.Controls.Add(this.plus);
            this.movimentoGB.Controls.Add(this.stop);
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
            this.movimentoGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.movimentoGB.Location = new System.Drawing.Point(250, 0);
            this.movimentoGB.Name = "movimentoGB";
            this.movimentoGB.Size = new System.Drawing.Size(159, 221);
            this.movimentoGB.TabIndex = 13;
            this.movimentoGB.TabStop = false;
            this.movimentoGB.Text = "!5001";
            // quotaNeg
            this.quotaNeg.Border.Class = "";
            this.quotaNeg.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.quotaNeg.Enabled = false;
            this.quotaNeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quotaNeg.Location = new System.Drawing.Point(8, 47);
            this.quotaNeg.MinimumSize = new System.Drawing.Size(0, 25);
            this.quotaNeg.Name = "quotaNeg";
            this.quotaNeg.Size = new System.Drawing.Size(136, 25);
            this.quotaNeg.TabIndex = 1;
            this.quotaNeg.Text = "0.0";
            this.quotaNeg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaNeg_KeyPress);
            this.quotaNeg.Click += new System.EventHandler(this.quotaNeg_Click);
            // inputVel
            this.inputVel.Border.Class = "";
            this.inputVel.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputVel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputVel.Location = new System.Drawing.Point(32, 130);
            this.inputVel.Name = "inputVel";
            this.inputVel.Size = new System.Drawing.Size(88, 20);
            this.inputVel.TabIndex = 5;
            this.inputVel.Text = "2.0";
            this.inputVel.Visible = false;
            this.inputVel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inputVel_KeyPress);
            // quotaPos
            this.quotaPos.Border.Class = "";
            this.quotaPos.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.quotaPos.Enabled = false;
            this.quotaPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quotaPos.Location = new System.Drawing.Point(8, 201);
            this.quotaPos.Name = "quotaPos";
            this.quotaPos.Size = new System.Drawing.Size(136, 20);
            this.quotaPos.TabIndex = 3;
            this.quotaPos.Text = "0.0";
            this.quotaPos.Visible = false;
            this.quotaPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quotaPos_KeyPress);
            this.quotaPos.Click += new System.EventHandler(this.quotaPos_Click);
            // stepCb
            this.stepCb.Enabled = false;
            this.stepCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stepCb.Items.AddRange(new object[] {
            "0.01",
            "0.1",
            "0.5",
            "1.0",
            "2.0",
            "5.0",
            "10.0",
            "20.0"});
            this.stepCb.Location = new System.Drawing.Point(32, 235);
            this.stepCb.Name = "stepCb";
            this.stepCb.Size = new System.Drawing.Size(88, 21);
            this.stepCb.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.stepCb.TabIndex = 9;
            this.stepCb.Visible = false;
            this.stepCb.SelectedIndexChanged += new System.EventHandler(this.stepCb_SelectedIndexChanged);
            this.stepCb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyDown);
            this.stepCb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.stepCb_KeyUp);
            this.stepCb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.stepCb_KeyPress);
            // stepRb
            this.stepRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stepRb.Location = new System.Drawing.Point(24, 107);
            this.stepRb.Name = "stepRb";
            this.stepRb.Size = new System.Drawing.Size(104, 24);
            this.stepRb.TabIndex = 8;
            this.stepRb.Text = "!5007";
            this.stepRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
            this.stepRb.Click += new System.EventHandler(this.stepRb_Click);
            // assolRb
            this.assolRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assolRb.Location = new System.Drawing.Point(24, 82);
            this.assolRb.Name = "assolRb";
            this.assolRb.Size = new System.Drawing.Size(104, 24);
            this.assolRb.TabIndex = 7;
            this.assolRb.Text = "!5006";
            this.assolRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
            this.assolRb.Click += new System.EventHandler(this.assolRb_Click);
            // jogRb
            this.jogRb.Checked = true;
            this.jogRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.jogRb.Location = new System.Drawing.Point(24, 156);
            this.jogRb.Name = "jogRb";
            this.jogRb.Size = new System.Drawing.Size(104, 25);
            this.jogRb.TabIndex = 6;
            this.jogRb.TabStop = true;
            this.jogRb.Text = "!5005";
            this.jogRb.Visible = false;
            this.jogRb.CheckedChanged += new System.EventHandler(this.jogRb_CheckedChanged);
            // inputVelCap
            this.inputVelCap.BackgroundStyle.Class = "";
            this.inputVelCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputVelCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputVelCap.Location = new System.Drawing.Point(8, 108);
            this.inputVelCap.Name = "inputVelCap";
            this.inputVelCap.Size = new System.Drawing.Size(136, 16);
            this.inputVelCap.TabIndex = 4;
            this.inputVelCap.Text = "!5009";
            this.inputVelCap.TextAlignment = System.Drawing.StringAlignment.Center;
            this.inputVelCap.Visible = false;
            // label3
            this.label3.BackgroundStyle.Class = "";
            this.label3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 170);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 27);
            this.label3.TabIndex = 2;
            this.label3.Text = "!5003";
            this.label3.TextAlignment = System.Drawing.StringAlignment.Center;
            this.label3.Visible = false;
            // label1
            this.label1.BackgroundStyle.Class = "";
            this.label1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "!5022";
            this.label1.TextAlignment = System.Drawing.StringAlignment.Center;
            // quota
            this.quota.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.quota.BackgroundStyle.Class = "";
            this.quota.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.quota.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quota.ForeColor = System.Drawing.Color.Aqua;
            this.quota.Location = new System.Drawing.Point(8, 47);
            this.quota.Name = "quota";
            this.quota.Size = new System.Drawing.Size(225, 40);
            this.quota.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.quota.TabIndex = 1;
            this.quota.TextAlignment = System.Drawing.StringAlignment.Center;
            this.quota.Click += new System.EventHandler(this.quota_Click);
            // vel
            this.vel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vel.BackgroundStyle.Class = "";
            this.vel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.vel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.vel.ForeColor = System.Drawing.Color.Aqua;
            this.vel.Location = new System.Drawing.Point(8, 129);
            this.vel.Name = "vel";
            this.vel.Size = new System.Drawing.Size(104, 40);
            this.vel.TabIndex = 3;
            this.vel.TextAlignment = System.Drawing.StringAlignment.Center;
            // ea
            this.ea.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ea.BackgroundStyle.Class = "";
            this.ea.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ea.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.ea.ForeColor = System.Drawing.Color.Aqua;
            this.ea.Location = new System.Drawing.Point(129, 129);
            this.ea.Name = "ea";
            this.ea.Size = new System.Drawing.Size(104, 40);
            this.ea.TabIndex = 5;
            this.ea.TextAlignment = System.Drawing.StringAlignment.Center;
            this.ea.Visible = false;
            // quotaRealeCap
            this.quotaRealeCap.BackgroundStyle.Class = "";
            this.quotaRealeCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.quotaRealeCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quotaRealeCap.Location = new System.Drawing.Point(24, 25);
            this.quotaRealeCap.Name = "quotaRealeCap";
            this.quotaRealeCap.Size = new System.Drawing.Size(184, 16);
            this.quotaRealeCap.TabIndex = 0;
            this.quotaRealeCap.Text = "!5008";
            this.quotaRealeCap.TextAlignment = System.Drawing.StringAlignment.Center;
            // label5
            this.label5.BackgroundStyle.Class = "";
            this.label5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(129, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 4;
            this.label5.Text = "!5000";
            this.label5.TextAlignment = System.Drawing.StringAlignment.Center;
            this.label5.Visible = false;
            // velCap
            this.velCap.BackgroundStyle.Class = "";
            this.velCap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.velCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.velCap.Location = new System.Drawing.Point(-1, 107);
            this.velCap.Name = "velCap";
            this.velCap.Size = new System.Drawing.Size(125, 16);
            this.velCap.TabIndex = 2;
            this.velCap.Text = "!5009";
            this.velCap.TextAlignment = System.Drawing.StringAlignment.Center;
            // freeRb
            this.freeRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.freeRb.Location = new System.Drawing.Point(8, 175);
            this.freeRb.Name = "freeRb";
            this.freeRb.Size = new System.Drawing.Size(104, 16);
            this.freeRb.TabIndex = 6;
            this.freeRb.Text = "!5026";
            this.freeRb.Visible = false;
            this.freeRb.CheckedChanged += new System.EventHandler(this.normRb_CheckedChanged);
            // normRb
            this.normRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normRb.Location = new System.Drawing.Point(120, 144);
            this.normRb.Name = "normRb";
            this.normRb.Size = new System.Drawing.Size(104, 16);
            this.normRb.TabIndex = 7;
            this.normRb.Text = "!5027";
            this.normRb.Visible = false;
            this.normRb.CheckedChanged += new System.EventHandler(this.normRb_CheckedChanged);
            // label2
            this.label2.BackgroundStyle.Class = "";
            this.label2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "!5010";
            this.label2.Visible = false;
            // stato
            this.stato.BackgroundStyle.Class = "";
            this.stato.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.stato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stato.Location = new System.Drawing.Point(73, 175);
            this.stato.Name = "stato";
            this.stato.Size = new System.Drawing.Size(160, 16);
            this.stato.TabIndex = 9;
            this.stato.Visible = false;
            // numericUpDown1
            this.numericUpDown1.Location = new System.Drawing.Point(136, 160);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 0;
            // start
            this.start.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.start.Image = global::BeamBoard.Properties.Resources._1446589133_Play1Hot;
            this.start.Location = new System.Drawing.Point(169, 166);
            this.start.Name = "start";
            this.start.Size = new System.Drawing.Size(64, 24);
            this.start.TabIndex = 20;
            this.toolTipMain.SetToolTip(this.start, "Press \"+\"");
            this.start.Click += new System.EventHandler(this.start_Click);
            // plus
            this.plus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.plus.Image = ((System.Drawing.Image)(resources.GetObject("plus.Image")));
            this.plus.Location = new System.Drawing.Point(24, 130);
            this.plus.Name = "plus";
            this.plus.Size = new System.Drawing.Size(64, 24);
            this.plus.TabIndex = 18;
            this.toolTipMain.SetToolTip(this.plus, "Press \"+\"");
            this.plus.Click += new System.EventHandler(this.plus_Click);
            this.plus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plus_MouseDown);
            this.plus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plus_MouseUp);
            this.plus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.plus_KeyUp);
            // minus
            this.minus.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.minus.Image = ((System.Drawing.Image)(resources.GetObject("minus.Image")));
            this.minus.Location = new System.Drawing.Point(169, 130);
            this.minus.Name = "minus";
            this.minus.Size = new System.Drawing.Size(64, 24);
            this.minus.TabIndex = 17;
            this.toolTipMain.SetToolTip(this.minus, "Press \"-\"");
            this.minus.Click += new System.EventHandler(this.minus_Click);
            this.minus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minus_MouseDown);
            this.minus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.minus_MouseUp);
            this.minus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.minus_KeyUp);
            // styleManager1
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Windows7;
            // stop
            this.stop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.stop.Enabled = false;
            this.stop.Image = ((System.Drawing.Image)(resources.GetObject("stop.Image")));
            this.stop.Location = new System.Drawing.Point(24, 166);
            this.stop.Name = "stop";
            this.stop.Size = new System.Drawing.Size(64, 24);
            this.stop.TabIndex = 19;
            this.stop.Click += new System.EventHandler(this.stop_Click);
            // AxisControl5
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.start);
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
            this.Name = "AxisControl5";
            this.Size = new System.Drawing.Size(409, 221);
            this.FontChanged += new System.EventHandler(this.AxisControl5_FontChanged);
            this.Load += new System.EventHandler(this.AxisControl5_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AxisControl_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AxisControl_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AxisControl_KeyUp);
            this.movimentoGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        //         HANDLERS         //

        private void ipc_axisUpdate()
        {
            // Every axis update from ipc refreshes the readouts and the mode radios.
            updateFields();
        }


        /// <summary>
        /// Shared by all three mode radios, so it runs for both the unchecked and the newly checked
        /// radio. It reads only the current states, so both calls give the same result. The step
        /// size can be edited only in step mode. Stop and the target boxes are enabled only outside
        /// jog, because a jog stops on release.
        /// </summary>
        private void jogRb_CheckedChanged(object sender, EventArgs e)
        {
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
        /// Shared by freeRb and normRb. A user change sends Free when freeRb ends up checked and
        /// Normal otherwise; changes made by updateFields are skipped through the updating flag.
        /// </summary>
        private void normRb_CheckedChanged(object sender, EventArgs e)
        {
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
        /// Also clears started, so the next + or - key can start a new keyboard jog.
        /// </summary>
        private void stop_Click(object sender, System.EventArgs e)
        {
            module.ipc.SendAxisStop(axisData.axis.MatrixLine);
            started = false;
        }

        /// <summary>
        /// Only refreshes the parsed values; the motion is driven by MouseDown and MouseUp.
        /// </summary>
        private void plus_Click(object sender, System.EventArgs e)
        {
            readTextBox();
        }

        private void minus_Click(object sender, System.EventArgs e)
        {
            readTextBox();
        }


        /// <summary>
        /// Holding the button always jogs, whatever mode is selected. The current mode is saved in
        /// AG_bAssolStep (1 for step, 0 otherwise), then jog is checked, which also disables stop
        /// and the target boxes through jogRb_CheckedChanged. Finally a positive jog is sent at the
        /// parsed speed.
        /// </summary>
        private void plus_MouseDown(object sender, MouseEventArgs e)
        {
           AG_bAssolStep = 0;
           if (stepRb.Checked == true) AG_bAssolStep = 1;

            jogRb.Checked = true;
            assolRb.Checked = false;
            stepRb.Checked = false;

            if (jogRb.Checked)
            {
                readTextBox();
                module.ipc.SendAxisJogPos(axisData.axis.MatrixLine, varInputVel);
                jogmoving = true;
            }
        }

        /// <summary>
        /// Stops the jog only if one is running, then restores absolute or step from AG_bAssolStep,
        /// so jog is never left selected. For example, a press in step mode sends JogPos, then
        /// Stop, then checks stepRb again.
        /// </summary>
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

            jogRb.Checked = false;


            if (AG_bAssolStep == 0)
            {
                assolRb.Checked = true;
                stepRb.Checked = false;
            }
            else
            {
                assolRb.Checked = false;
                stepRb.Checked = true;
            }
        }

        /// <summary>
        /// Works like plus_MouseDown but sends a negative jog.
        /// </summary>
        private void minus_MouseDown(object sender, MouseEventArgs e)
        {
           AG_bAssolStep = 0;
           if (stepRb.Checked == true) AG_bAssolStep = 1;

            jogRb.Checked = true;
            assolRb.Checked = false;
            stepRb.Checked = false;

            if (jogRb.Checked)
            {
                readTextBox();
                module.ipc.SendAxisJogNeg(axisData.axis.MatrixLine, varInputVel);
                jogmoving = true;
            }

        }

        /// <summary>
        /// Same stop-and-restore sequence as plus_MouseUp.
        /// </summary>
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

            jogRb.Checked = false;
            if (AG_bAssolStep == 0)
            {
                assolRb.Checked = true;
                stepRb.Checked = false;
            }
            else
            {
                assolRb.Checked = false;
                stepRb.Checked = true;
            }
        }

        /// <summary>
        /// Space sends stop in any mode, so it also halts absolute and step moves started from the
        /// keys or the start button.
        /// </summary>
        private void AxisControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                module.ipc.SendAxisStop(axisData.axis.MatrixLine);
                started = false;
            }
        }

        /// <summary>
        /// Releasing Ctrl while this button has focus ends a running jog; other keys are ignored
        /// here.
        /// </summary>
        private void minus_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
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
        /// Releasing Ctrl while this button has focus ends a running jog, as in minus_KeyUp.
        /// </summary>
        private void plus_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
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
        /// Any key release clears autorep, which lets KeyDown act again; only +, - and Ctrl also
        /// stop a running jog.
        /// </summary>
        private void AxisControl_KeyUp(object sender, KeyEventArgs e)
        {
            autorep = false;
            if ((e.KeyCode == Keys.Add) || (e.KeyCode == Keys.Subtract) || (e.KeyCode == Keys.ControlKey))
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
        /// The numeric-keypad + and - keys send one command per press, because autorep ignores
        /// auto-repeated KeyDown events until KeyUp. In jog mode the jog starts once and stops on
        /// KeyUp. In absolute mode + moves to quotaPos and - moves to quotaNeg. In step mode the
        /// axis moves by plus or minus varStep; for example, a step of 0.5 with - sends -0.5.
        /// Nothing is sent while _enabled is false.
        /// </summary>
        private void AxisControl_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Add) && (_enabled) && (!autorep))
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
            if ((e.KeyCode == Keys.Subtract) && (_enabled) && (!autorep))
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
        /// The set-value dialog opens only when the synoptic password level is above 0 and the axis
        /// is enabled. At level 0 or below a warning is shown instead, unless the synoptic form is
        /// closing.
        /// </summary>
        private void quota_Click(object sender, System.EventArgs e)
        {
            if (synoptic.PasswordLevel <= 0)
            {
                if (!synoptic.AG_bFormClosing)
                {
                    MessageBox.Show(this.ParentForm, synoptic.synLang.GetMessage(6003), synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            if (axisData.enabled)
            {
                setValDlg.ShowDialog(this);
            }
        }
        /// <summary>
        /// Blocks every character except digits, '-', '.' and backspace (code 8). Placement isn't
        /// checked, so text like "1-.2" can be typed; readTextBox rejects it later.
        /// </summary>
        private void checkKeypress(TextBox tb, KeyPressEventArgs e)
        {
            if (!(Char.IsNumber(e.KeyChar) || e.KeyChar == '-' || e.KeyChar == '.' || e.KeyChar == 8))
            {
                e.Handled = true;
            }
        }

        private void inputVel_KeyPress(object sender, KeyPressEventArgs e)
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
        /// Uses the same character filter as checkKeypress, applied to the step combo box.
        /// </summary>
        private void stepCb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsNumber(e.KeyChar) || e.KeyChar == '-' || e.KeyChar == '.' || e.KeyChar == 8))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Forwarded so +, - and Ctrl keep working while the step box has focus.
        /// </summary>
        private void stepCb_KeyDown(object sender, KeyEventArgs e)
        {
            AxisControl_KeyDown(sender, e);
        }

        private void stepCb_KeyUp(object sender, KeyEventArgs e)
        {
            AxisControl_KeyUp(sender, e);
        }

        private void assolRb_Click(object sender, EventArgs e)
        {
        }

        private void stepRb_Click(object sender, EventArgs e)
        {
        }

        private void quotaNeg_Click(object sender, EventArgs e)
        {
        }

        private void quotaPos_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Plain font built from the constructor's family and size; Dispose frees it.
        /// </summary>
        public Font AG_fontBarraMessaggi;
        public Font AG_fontBarraMessaggiBold;
        /// <summary>
        /// Mode saved by the +/- MouseDown handlers: 1 means step was checked, and 0 means anything
        /// else, which MouseUp restores as absolute.
        /// </summary>
        byte AG_bAssolStep = 0;
        /// <summary>
        /// Constructor flags: 0 hides the matching radio and any other value shows it. Load also
        /// uses them to choose the starting mode.
        /// </summary>
        private int nRBAssoluto;
        private int nRBStep;
        public BeamMainForm BeamMainForm1;
        /// <summary>
        /// Tag must be non-null by Load, because its text is read first.
        /// </summary>
        private void AxisControl5_Load(object sender, EventArgs e)
        {
            string tt = this.Tag.ToString();

            if (nRBAssoluto == 0)
            {
                assolRb.Visible = false;
            }
            else
            {
                assolRb.Visible = true;
            }

            if (nRBStep == 0)
            {
                stepRb.Visible = false;
            }
            else
            {
                stepRb.Visible = true;
            }

            // Step is selected only when nRBStep is 1 and nRBAssoluto is 0; every other
            // combination selects absolute. With flags 0 and 0, for example, assolRb is checked
            // while hidden.
            jogRb.Checked = false;
            if ((nRBStep == 1) && (nRBAssoluto == 0))
            {
                assolRb.Checked = false;
                stepRb.Checked = true;
            }
            else
            {
                assolRb.Checked = true;
                stepRb.Checked = false;
            }

        }

        /// <summary>
        /// In absolute mode the axis moves to the value in quotaNeg. Otherwise it sends a step of
        /// minus that value: quotaNeg "5" gives a step of -5. The step combo value isn't used here.
        /// </summary>
        private void start_Click(object sender, EventArgs e)
        {
            readTextBox();
            if (assolRb.Checked)
            {
                module.ipc.SendAxisAbsolute(axisData.axis.MatrixLine, varInputVel, varQuotaNeg);
            }
            else
            {
                module.ipc.SendAxisStep(axisData.axis.MatrixLine, varInputVel, varQuotaNeg * -1);
            }
        }

        private void stepCb_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any font change is reset to the bold message font, so the control keeps the font set up
        /// in the constructor.
        /// </summary>
        private void AxisControl5_FontChanged(object sender, EventArgs e)
        {
            this.Font = this.AG_fontBarraMessaggiBold;
        }
    }
}
