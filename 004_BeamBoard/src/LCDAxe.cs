/*
 * Shows one number beside a caption inside a gauge container that fills the whole control. Value,
 * Caption and Decimals find the numeric indicator "quota" and the label "caption" by name, so
 * these names must match the ones set in InitializeComponent. Writes to Value are posted to the
 * control's thread once it has a handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Gauges;
using Dundas.Gauges.WinControl;

namespace BeamBoard
{
    /// Display Axe Control
    public class LCDAxe : UserControl
    {
        private delegate void SetAxeValue();
        private SetAxeValue setAxeValueDelegate;

        public LCDAxe()
        {
            setAxeValueDelegate = SetAxeValueMethod;
            InitializeComponent();
            
            //for SYNOPTIC colors
            gaugeContainer.BackFrame.BackColor = SynopticPage.AxisBackColor;			
			gaugeContainer.BackFrame.BackGradientEndColor = SynopticPage.AxisBackGradientEndColor;			
			gaugeContainer.NumericIndicators["quota"].DecimalColor = SynopticPage.AxisDecimalColor;			
			gaugeContainer.NumericIndicators["quota"].DigitColor = SynopticPage.AxisDigitColor;				
        }

        /// <summary>
        /// Holds the value a write passes to SetAxeValueMethod; if several writes happen before the
        /// posted call runs, only the last one is shown.
        /// </summary>
        private double _value;

        private void SetAxeValueMethod()
        {
            gaugeContainer.NumericIndicators["quota"].Value = _value;
        }

        public double Value
        {
            
            get
            {
                // Reads the indicator, not _value, so right after a posted write it can still
                // return the old number.
                return gaugeContainer.NumericIndicators["quota"].Value;
            }
            set
            {
                _value = value;
                // Once the handle exists, BeginInvoke queues the update and returns without
                // waiting, so any thread may set Value; before that the update runs at once.
                if (IsHandleCreated) BeginInvoke(setAxeValueDelegate); else SetAxeValueMethod();
            }
        }

        public string Caption
        {
            get
            {
                return gaugeContainer.Labels["caption"].Text;
            }
            set
            {
                gaugeContainer.Labels["caption"].Text = value;
            }
        }

        public Size GetSize
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        public int Decimals 
        { 
            get
            {
                return gaugeContainer.NumericIndicators["quota"].Decimals;
            } 
            set
            {
                gaugeContainer.NumericIndicators["quota"].Decimals = value;

                // Only 0, 1 and 2 get a format. Any other count changes Decimals but keeps the
                // current format, which starts as "#####.0". For example, Decimals = 2 picks
                // "####0.00", so 3.5 shows as 3.50.
                switch (gaugeContainer.NumericIndicators["quota"].Decimals)
                {
                    case 0:
                        gaugeContainer.NumericIndicators["quota"].FormatString = "#####0";
                        break;
                    case 1:
                        gaugeContainer.NumericIndicators["quota"].FormatString = "####0.0";
                        break;
                    case 2:
                        gaugeContainer.NumericIndicators["quota"].FormatString = "####0.00";
                        break;
                }
            } 
        }

        private void gaugeContainer_DoubleClick(object sender, EventArgs e)
        {
            // The docked gauge covers the whole control and receives every double click, so
            // raising the event here lets handlers attached to LCDAxe still fire.
            this.OnDoubleClick(e);
        }

        private IContainer components = null;
        private GaugeContainer gaugeContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            GaugeLabel gaugeLabel1 = new GaugeLabel();
            NumericIndicator numericIndicator1 = new NumericIndicator();
            InputValue inputValue1 = new InputValue();
            this.gaugeContainer = new GaugeContainer();
            ((ISupportInitialize)(this.gaugeContainer)).BeginInit();
            this.SuspendLayout();
            // 
            // gaugeContainer
            // 
            this.gaugeContainer.BackFrame.BackColor = Color.Black;
            this.gaugeContainer.BackFrame.BackGradientEndColor = Color.DimGray;
            this.gaugeContainer.BackFrame.BackGradientType = GradientType.HorizontalCenter;
            this.gaugeContainer.BackFrame.BorderColor = Color.White;
            this.gaugeContainer.BackFrame.BorderWidth = 1;
            this.gaugeContainer.BackFrame.FrameGradientEndColor = Color.Black;
            this.gaugeContainer.BackFrame.FrameShape = BackFrameShape.RoundedRectangular;
            this.gaugeContainer.BackFrame.FrameStyle = BackFrameStyle.Simple;
            this.gaugeContainer.BackFrame.FrameWidth = 5F;
            this.gaugeContainer.BackFrame.ShadowOffset = 3F;
            this.gaugeContainer.CausesValidation = false;
            this.gaugeContainer.Dock = DockStyle.Fill;
            this.gaugeContainer.InternalBackgroundPaint = false;
            gaugeLabel1.BackColor = Color.Empty;
            gaugeLabel1.BackGradientEndColor = Color.Empty;
            gaugeLabel1.Font = new Font("Courier New", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            gaugeLabel1.Location.X = 0F;
            gaugeLabel1.Location.Y = 5F;
            gaugeLabel1.Name = "caption";
            gaugeLabel1.Parent = "";
            gaugeLabel1.ResizeMode = ResizeMode.AutoFit;
            gaugeLabel1.Size.Height = 100F;
            gaugeLabel1.Size.Width = 50F;
            gaugeLabel1.Text = "X2";
            gaugeLabel1.TextColor = Color.Red;
            this.gaugeContainer.Labels.Add(gaugeLabel1);
            this.gaugeContainer.Location = new Point(0, 0);
            this.gaugeContainer.Name = "gaugeContainer";
            numericIndicator1.BackColor = Color.Transparent;
            numericIndicator1.BackGradientEndColor = Color.DimGray;
            numericIndicator1.BackGradientType = GradientType.None;
            numericIndicator1.BorderColor = Color.White;
            numericIndicator1.BorderWidth = 0;
            numericIndicator1.DecimalColor = Color.Gold;
            numericIndicator1.DigitColor = Color.White;
            numericIndicator1.FormatString = "#####.0";
            numericIndicator1.IndicatorStyle = NumericIndicatorStyle.Mechanical;
            numericIndicator1.LedDimColor = Color.Empty;
            numericIndicator1.Location.X = 20F;
            numericIndicator1.Location.Y = 0F;
            numericIndicator1.Name = "quota";
            numericIndicator1.Parent = "";
            numericIndicator1.SeparatorColor = Color.White;
            numericIndicator1.ShowDecimalPoint = true;
            numericIndicator1.ShowLeadingZeros = false;
            numericIndicator1.Size.Height = 99F;
            numericIndicator1.Size.Width = 80F;
            numericIndicator1.Style = NumericIndicatorStyle.Mechanical;
            numericIndicator1.Value = -12345D;
            this.gaugeContainer.NumericIndicators.Add(numericIndicator1);
            this.gaugeContainer.RefreshRate = 10D;
            this.gaugeContainer.Size = new Size(150, 30);
            this.gaugeContainer.TabIndex = 6;
            this.gaugeContainer.TextAntiAliasingQuality = TextAntiAliasingQuality.Normal;
            inputValue1.Name = "Default";
            this.gaugeContainer.Values.Add(inputValue1);
            this.gaugeContainer.DoubleClick += new EventHandler(this.gaugeContainer_DoubleClick);
            // 
            // LCDAxe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gaugeContainer);
            this.DoubleBuffered = true;
            this.Name = "LCDAxe";
            this.Size = new Size(150, 30);
            ((ISupportInitialize)(this.gaugeContainer)).EndInit();
            this.ResumeLayout(false);
        }
    } 
}
