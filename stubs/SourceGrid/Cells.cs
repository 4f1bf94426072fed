// Stand-in for SourceGrid.Cells (third-party grid, not served by any registry): the cell kinds that
// 016 frmViewer puts into a Grid. A cell holds its value, view, tool-tip text and controllers.
using System.Collections.Generic;

namespace SourceGrid.Cells
{
    public class Cell
    {
        private object _value;
        private Views.Cell _view;
        internal readonly List<Controllers.IController> Controllers = new List<Controllers.IController>();
        internal Grid Grid;

        public Cell()
            : this(null)
        {
        }

        public Cell(object value)
        {
            _value = value;
            _view = new Views.Cell();
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; Changed(); }
        }

        public Views.Cell View
        {
            get { return _view; }
            set { _view = value; Changed(); }
        }

        public string ToolTipText { get; set; }

        public void AddController(Controllers.IController controller)
        {
            Controllers.Add(controller);
        }

        private void Changed()
        {
            if (Grid != null)
                Grid.InvalidateCell(this);
        }
    }

    /// <summary>A column header cell.</summary>
    public class Header : Cell
    {
        public Header(object value)
            : base(value)
        {
            View = new Views.ColumnHeader();
        }
    }

    /// <summary>A row header cell.</summary>
    public class RowHeader : Cell
    {
        public RowHeader(object value)
            : base(value)
        {
            View = new Views.RowHeader();
        }
    }
}
