// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): single controls. Each is the
// plain WinForms control of the same job with the extra properties the forms set.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A push button that can stay checked (drawn with a frame while Checked).</summary>
    public class ButtonX : Button
    {
        private bool _checked;
        private string _tooltip = "";

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public eButtonColor ColorTable { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string Tooltip { get => _tooltip; set { _tooltip = value ?? ""; BaseItem.ToolTips.SetToolTip(this, _tooltip); } }
        private bool _pulsing;

        /// <summary>Draws attention to the button (an orange frame) until StopPulse.</summary>
        public void Pulse() => Pulse(0);
        public void Pulse(int count) { _pulsing = true; Invalidate(); }
        public void StopPulse() { _pulsing = false; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_checked && !_pulsing) return;
            using (var pen = new Pen(_pulsing ? Color.Orange : SystemColors.Highlight, 3))
                e.Graphics.DrawRectangle(pen, 2, 2, Width - 5, Height - 5);
        }

        /// <summary>Runs the Click handlers before the button's DialogResult closes its modal dialog, as Windows Forms does
        /// (Mono closes a modal form as soon as its DialogResult is set, before Click).</summary>
        protected override void OnClick(EventArgs e)
        {
            DialogResult result = DialogResult;
            Form form = FindForm();
            if (result == DialogResult.None || form == null || !form.Modal)
            {
                base.OnClick(e);
                return;
            }
            DialogResult = DialogResult.None;
            try { base.OnClick(e); }
            finally { DialogResult = result; }
            if (form.Visible && form.DialogResult == DialogResult.None)
                form.DialogResult = result;
        }
    }

    /// <summary>A label.</summary>
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public StringAlignment TextAlignment
        {
            get => TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near;
            set => TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A text box.</summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    /// <summary>A check box.</summary>
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        /// <summary>The value that stands for the check state: "Y" checked, "N" not.</summary>
        public object CheckValue
        {
            get => Checked ? "Y" : "N";
            set => Checked = Equals(value, "Y") || Equals(value, true);
        }
    }

    /// <summary>A combo box.</summary>
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A panel with a title, drawn as a group box.</summary>
    public class GroupPanel : GroupBox
    {
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public bool DrawTitleBox { get; set; }
    }
}
