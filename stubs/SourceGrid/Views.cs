// Stand-in for SourceGrid.Cells.Views (third-party grid, not served by any registry): how a cell is
// drawn (font and background), applied to the DataGridView cell style.
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing.VisualElements;

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        public Font Font { get; set; }

        public IVisualElement Background { get; set; }

        protected virtual Color DefaultBackColor
        {
            get { return SystemColors.Window; }
        }

        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (Font != null)
                style.Font = Font;
            style.BackColor = Background != null ? Background.BackColor : DefaultBackColor;
        }
    }

    public class ColumnHeader : Cell
    {
        protected override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }
    }

    public class RowHeader : Cell
    {
        protected override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }
    }
}
