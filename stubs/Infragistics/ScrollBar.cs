// Stand-in for Infragistics.Win.UltraWinScrollBar (third-party control, not served by any registry):
// a scroll bar whose orientation is a setting, on the WinForms HScrollBar/VScrollBar.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class UltraScrollBar : Control
    {
        private ScrollBar _bar;

        public UltraScrollBar()
        {
            ScrollBarInfo = new ScrollBarInfo(this);
            SetBar(new HScrollBar());
        }

        public event EventHandler ValueChanged;

        public ScrollBarInfo ScrollBarInfo { get; private set; }

        /// <summary>The size the bar has when it does not size itself.</summary>
        public Size NonAutoSize
        {
            get { return Size; }
            set { Size = value; }
        }

        public int Value
        {
            get { return _bar.Value; }
            set { _bar.Value = value; }
        }

        public int Minimum
        {
            get { return _bar.Minimum; }
            set { _bar.Minimum = value; }
        }

        public int Maximum
        {
            get { return _bar.Maximum; }
            set { _bar.Maximum = value; }
        }

        public int SmallChange
        {
            get { return _bar.SmallChange; }
            set { _bar.SmallChange = value; }
        }

        public int LargeChange
        {
            get { return _bar.LargeChange; }
            set { _bar.LargeChange = value; }
        }

        internal void SetOrientation(Orientation orientation)
        {
            if ((orientation == Orientation.Vertical) != (_bar is VScrollBar))
                SetBar(orientation == Orientation.Vertical ? (ScrollBar)new VScrollBar() : new HScrollBar());
        }

        private void SetBar(ScrollBar bar)
        {
            ScrollBar old = _bar;
            if (old != null)
            {
                bar.Minimum = old.Minimum;
                bar.Maximum = old.Maximum;
                bar.SmallChange = old.SmallChange;
                bar.LargeChange = old.LargeChange;
                bar.Value = old.Value;
                Controls.Remove(old);
                old.Dispose();
            }
            _bar = bar;
            bar.Dock = DockStyle.Fill;
            bar.ValueChanged += (s, e) =>
            {
                if (ValueChanged != null)
                    ValueChanged(this, e);
            };
            Controls.Add(bar);
        }

        internal ScrollBar Bar
        {
            get { return _bar; }
        }
    }

    public class ScrollBarInfo
    {
        private readonly UltraScrollBar _owner;
        private Orientation _orientation = Orientation.Horizontal;

        internal ScrollBarInfo(UltraScrollBar owner)
        {
            _owner = owner;
        }

        public bool Enabled
        {
            get { return _owner.Bar.Enabled; }
            set { _owner.Bar.Enabled = value; }
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; _owner.SetOrientation(value); }
        }

        /// <summary>Whether a click on the bar takes the focus.</summary>
        public bool SetFocusOnClick
        {
            // Here this reads and sets the TabStop of the inner WinForms bar, which controls
            // whether the Tab key reaches the bar and not what a mouse click does, as the setting
            // does in Infragistics.
            get { return _owner.Bar.TabStop; }
            set { _owner.Bar.TabStop = value; }
        }
    }
}
