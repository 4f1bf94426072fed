// Stand-in for SourceGrid.Cells.Controllers (third-party grid, not served by any registry): the
// tool-tip controller, which shows a cell's ToolTipText while the mouse is over it.
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnMouseEnter(Cell cell, Control control);

        void OnMouseLeave(Cell cell, Control control);
    }

    public class ToolTipText : IController
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public ToolTipIcon ToolTipIcon { get; set; }

        public string ToolTipTitle { get; set; }

        public bool IsBalloon { get; set; }

        public void OnMouseEnter(Cell cell, Control control)
        {
            if (string.IsNullOrEmpty(cell.ToolTipText))
                return;
            _toolTip.ToolTipIcon = ToolTipIcon;
            _toolTip.ToolTipTitle = ToolTipTitle ?? string.Empty;
            _toolTip.IsBalloon = IsBalloon;
            _toolTip.SetToolTip(control, cell.ToolTipText);
        }

        public void OnMouseLeave(Cell cell, Control control)
        {
            _toolTip.SetToolTip(control, null);
        }
    }
}
