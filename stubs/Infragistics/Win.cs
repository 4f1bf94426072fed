// Stand-in for Infragistics.Win (third-party controls, not served by any registry): the shared
// appearance object, the three-state boolean, border styles and the value list the callers name.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised, Rounded1, Rounded4 }

    /// <summary>Colours and image of an element; the control that owns it listens to Changed.</summary>
    public class Appearance
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private object _image;

        public event EventHandler Changed;

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; OnChanged(); }
        }

        /// <summary>An Image, or an Icon.</summary>
        public object Image
        {
            get { return _image; }
            set { _image = value; OnChanged(); }
        }

        /// <summary>Back to no colours and no image.</summary>
        public void Reset()
        {
            _backColor = Color.Empty;
            _foreColor = Color.Empty;
            _image = null;
            OnChanged();
        }

        internal Image ImageAsBitmap()
        {
            Icon icon = _image as Icon;
            return icon != null ? icon.ToBitmap() : _image as Image;
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>A list of values offered by a grid column; the callers only declare it.</summary>
    public class ValueList
    {
    }
}

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>A check-box column of a DataGridView.</summary>
    public class UltraCheckEditorColumn : System.Windows.Forms.DataGridViewCheckBoxColumn
    {
    }
}
