// Stand-in for the Dundas gauge control (outside UI library no registry serves): a container of numeric
// indicators and labels. Plain WinForms painting: each indicator writes its value with its FormatString,
// each label its text, over the frame's back colour.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Gauges;

namespace Dundas.Gauges
{
    public enum GradientType { None, HorizontalCenter }
    public enum BackFrameShape { RoundedRectangular }
    public enum BackFrameStyle { Simple }
    public enum NumericIndicatorStyle { Mechanical }
    public enum ResizeMode { None, AutoFit }
    public enum TextAntiAliasingQuality { Normal }
}

namespace Dundas.Gauges.WinControl
{
    /// <summary>A position in percent of the container.</summary>
    public class GaugeLocation
    {
        public float X { get; set; }
        public float Y { get; set; }
    }

    /// <summary>A size in percent of the container.</summary>
    public class GaugeSize
    {
        public float Width { get; set; }
        public float Height { get; set; }
    }

    /// <summary>The frame and background of the container.</summary>
    public class BackFrame
    {
        public Color BackColor { get; set; } = Color.Black;
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Color FrameGradientEndColor { get; set; }
        public BackFrameShape FrameShape { get; set; }
        public BackFrameStyle FrameStyle { get; set; }
        public float FrameWidth { get; set; }
        public float ShadowOffset { get; set; }
    }

    /// <summary>What indicators and labels share: a name, a place and a size in the container.</summary>
    public abstract class GaugeElement
    {
        public string Name { get; set; } = "";
        public string Parent { get; set; } = "";
        public GaugeLocation Location { get; } = new GaugeLocation();
        public GaugeSize Size { get; } = new GaugeSize();
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        internal GaugeContainer Container { get; set; }

        internal RectangleF Bounds(Rectangle area) => new RectangleF(
            area.X + area.Width * Location.X / 100f, area.Y + area.Height * Location.Y / 100f,
            area.Width * Size.Width / 100f, area.Height * Size.Height / 100f);

        internal abstract void Paint(Graphics g, Rectangle area);
        protected void Changed() => Container?.Invalidate();
    }

    /// <summary>Shows a number.</summary>
    public class NumericIndicator : GaugeElement
    {
        private double _value;
        private int _decimals;
        private string _formatString = "";
        private Color _digitColor = Color.White;
        private Color _decimalColor = Color.White;

        public double Value { get => _value; set { _value = value; Changed(); } }
        public int Decimals { get => _decimals; set { _decimals = value; Changed(); } }
        public string FormatString { get => _formatString; set { _formatString = value ?? ""; Changed(); } }
        public Color DigitColor { get => _digitColor; set { _digitColor = value; Changed(); } }
        public Color DecimalColor { get => _decimalColor; set { _decimalColor = value; Changed(); } }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public NumericIndicatorStyle IndicatorStyle { get; set; }
        public NumericIndicatorStyle Style { get => IndicatorStyle; set => IndicatorStyle = value; }
        public Color LedDimColor { get; set; }
        public Color SeparatorColor { get; set; }
        public bool ShowDecimalPoint { get; set; }
        public bool ShowLeadingZeros { get; set; }

        /// <summary>The value as shown: FormatString when set, otherwise with Decimals digits.</summary>
        private string Text => _formatString.Length > 0 ? _value.ToString(_formatString) : _value.ToString("F" + Math.Max(0, _decimals));

        /// <summary>
        /// The value is drawn as plain bold monospace text, so IndicatorStyle, LedDimColor,
        /// SeparatorColor, ShowDecimalPoint and ShowLeadingZeros are only stored, unlike Dundas,
        /// which draws the digits in the chosen indicator style.
        /// </summary>
        internal override void Paint(Graphics g, Rectangle area)
        {
            RectangleF r = Bounds(area);
            string text = Text;
            int point = text.IndexOfAny(new[] { '.', ',' });
            using (var font = FitFont(g, text, r, FontFamily.GenericMonospace, FontStyle.Bold))
            using (var digits = new SolidBrush(_digitColor))
            using (var decimals = new SolidBrush(_decimalColor))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                if (point < 0) { g.DrawString(text, font, digits, r, format); return; }
                string tail = text.Substring(point);
                float tailWidth = g.MeasureString(tail, font).Width;
                g.DrawString(tail, font, decimals, r, format);
                g.DrawString(text.Substring(0, point), font, digits, new RectangleF(r.X, r.Y, Math.Max(1, r.Width - tailWidth), r.Height), format);
            }
        }

        /// <summary>The largest font, up to 60% of the height, in which the text fits the width.</summary>
        internal static Font FitFont(Graphics g, string text, RectangleF r, FontFamily family, FontStyle style)
        {
            float size = Math.Max(6f, r.Height * 0.6f);
            var font = new Font(family, size, style, GraphicsUnit.Pixel);
            float width = g.MeasureString(text, font).Width;
            if (width <= r.Width || width <= 0) return font;
            font.Dispose();
            return new Font(family, Math.Max(4f, size * r.Width / width), style, GraphicsUnit.Pixel);
        }
    }

    /// <summary>Shows a text.</summary>
    public class GaugeLabel : GaugeElement
    {
        private string _text = "";

        public string Text { get => _text; set { _text = value ?? ""; Changed(); } }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Color TextColor { get; set; } = Color.Black;
        public ResizeMode ResizeMode { get; set; }

        internal override void Paint(Graphics g, Rectangle area)
        {
            RectangleF r = Bounds(area);
            Font font = Font;
            bool fit = ResizeMode == ResizeMode.AutoFit && r.Height > 0;
            if (fit) font = NumericIndicator.FitFont(g, _text, r, Font.FontFamily, Font.Style);
            using (var brush = new SolidBrush(TextColor))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center })
                g.DrawString(_text, font, brush, r, format);
            if (fit) font.Dispose();
        }
    }

    /// <summary>An input value of the container.</summary>
    public class InputValue
    {
        public string Name { get; set; } = "";
    }

    /// <summary>Elements of the container, found by index or name.</summary>
    public class GaugeElementCollection<T> : Collection<T> where T : GaugeElement
    {
        private readonly GaugeContainer _owner;

        internal GaugeElementCollection(GaugeContainer owner) { _owner = owner; }

        public T this[string name]
        {
            get
            {
                foreach (T item in this) if (item.Name == name) return item;
                throw new ArgumentException("No element named " + name);
            }
        }

        protected override void InsertItem(int index, T item) { item.Container = _owner; base.InsertItem(index, item); _owner.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _owner.Invalidate(); }
    }

    /// <summary>The gauge control.</summary>
    public class GaugeContainer : Control, ISupportInitialize
    {
        public GaugeContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            NumericIndicators = new GaugeElementCollection<NumericIndicator>(this);
            Labels = new GaugeElementCollection<GaugeLabel>(this);
        }

        public BackFrame BackFrame { get; } = new BackFrame();
        public GaugeElementCollection<NumericIndicator> NumericIndicators { get; }
        public GaugeElementCollection<GaugeLabel> Labels { get; }
        public Collection<InputValue> Values { get; } = new Collection<InputValue>();
        public bool InternalBackgroundPaint { get; set; }
        public double RefreshRate { get; set; }
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; }

        /// <summary>
        /// Only the frame's BackColor and a square border of BorderColor and BorderWidth are
        /// painted. The gradients, frame shape, frame style, frame width and shadow are kept but
        /// not drawn, unlike Dundas, which renders the back frame with them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = ClientRectangle;
            using (var back = new SolidBrush(BackFrame.BackColor))
                e.Graphics.FillRectangle(back, area);
            if (BackFrame.BorderWidth > 0)
                using (var border = new Pen(BackFrame.BorderColor, BackFrame.BorderWidth))
                    e.Graphics.DrawRectangle(border, 0, 0, area.Width - 1, area.Height - 1);
            foreach (GaugeLabel label in Labels) label.Paint(e.Graphics, area);
            foreach (NumericIndicator indicator in NumericIndicators) indicator.Paint(e.Graphics, area);
        }

        public void BeginInit() { }
        public void EndInit() => Invalidate();
    }
}
