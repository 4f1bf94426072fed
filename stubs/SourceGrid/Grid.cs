// Stand-in for SourceGrid.Grid (third-party grid, not served by any registry): a cell matrix shown
// through a DataGridView in virtual mode. Only the members that 016 frmViewer calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum CellOptimizeMode { Default, ForRows, ForColumns }

    public enum GridSelectionMode { Cell, Row, Column }

    public class Grid : UserControl
    {
        /// <summary>
        /// Cells reach the screen through a DataGridView in virtual mode, whereas SourceGrid's Grid
        /// draws its own cells. Values come from CellValueNeeded, colours and fonts from
        /// CellFormatting, and mouse entry and exit from CellMouseEnter and CellMouseLeave.
        /// </summary>
        private readonly DataGridView _view = new DataGridView();
        private readonly List<GridRow> _rows = new List<GridRow>();
        private int _columnsCount;
        private int _fixedColumns;
        private int _fixedRows;
        private GridSelectionMode _selectionMode = GridSelectionMode.Cell;
        private readonly RowsCollection _rowsCollection;

        public Grid()
        {
            _rowsCollection = new RowsCollection(this);
            _view.Dock = DockStyle.Fill;
            _view.VirtualMode = true;
            _view.ReadOnly = true;
            _view.AllowUserToAddRows = false;
            _view.AllowUserToDeleteRows = false;
            _view.ColumnHeadersVisible = false;
            _view.RowHeadersVisible = false;
            _view.ShowCellToolTips = false;
            _view.CellValueNeeded += (s, e) =>
            {
                Cells.Cell c = CellAt(e.RowIndex, e.ColumnIndex);
                e.Value = c == null ? null : c.Value;
            };
            _view.CellFormatting += (s, e) =>
            {
                Cells.Cell c = CellAt(e.RowIndex, e.ColumnIndex);
                if (c != null && c.View != null)
                    c.View.ApplyTo(e.CellStyle);
            };
            _view.SelectionChanged += (s, e) =>
            {
                // Fixed (header) rows are not selected.
                var fixedCells = new List<DataGridViewCell>();
                foreach (DataGridViewCell c in _view.SelectedCells)
                    if (c.RowIndex < _fixedRows)
                        fixedCells.Add(c);
                foreach (DataGridViewCell c in fixedCells)
                    c.Selected = false;
            };
            _view.CellMouseEnter += (s, e) =>
            {
                Cells.Cell c = CellAt(e.RowIndex, e.ColumnIndex);
                if (c != null)
                    foreach (Cells.Controllers.IController ctl in c.Controllers)
                        ctl.OnMouseEnter(c, _view);
            };
            _view.CellMouseLeave += (s, e) =>
            {
                Cells.Cell c = CellAt(e.RowIndex, e.ColumnIndex);
                if (c != null)
                    foreach (Cells.Controllers.IController ctl in c.Controllers)
                        ctl.OnMouseLeave(c, _view);
            };
            Controls.Add(_view);
        }

        public string ToolTipText { get; set; }

        public CellOptimizeMode OptimizeMode { get; set; }

        public GridSelectionMode SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                _view.SelectionMode = value == GridSelectionMode.Row ? DataGridViewSelectionMode.FullRowSelect
                    : value == GridSelectionMode.Column ? DataGridViewSelectionMode.ColumnHeaderSelect
                    : DataGridViewSelectionMode.CellSelect;
            }
        }

        public int ColumnsCount
        {
            get { return _columnsCount; }
            set
            {
                _columnsCount = value;
                foreach (GridRow r in _rows)
                    r.Resize(value);
                _view.ColumnCount = value;
                ApplyFixed();
            }
        }

        public int RowsCount
        {
            get { return _rows.Count; }
            set
            {
                while (_rows.Count > value)
                    _rows.RemoveAt(_rows.Count - 1);
                while (_rows.Count < value)
                    _rows.Add(new GridRow(this));
                SyncRows();
            }
        }

        public int FixedColumns
        {
            get { return _fixedColumns; }
            set { _fixedColumns = value; ApplyFixed(); }
        }

        public int FixedRows
        {
            get { return _fixedRows; }
            set { _fixedRows = value; ApplyFixed(); }
        }

        public RowsCollection Rows
        {
            get { return _rowsCollection; }
        }

        /// <summary>The cell at row r, column c; null where none was assigned.</summary>
        public Cells.Cell this[int r, int c]
        {
            get { return _rows[r].Cells[c]; }
            set
            {
                _rows[r].Cells[c] = value;
                if (value != null)
                    value.Grid = this;
                InvalidateCell(r, c);
            }
        }

        /// <summary>Sizes every column and row to its content.</summary>
        public void AutoSizeCells()
        {
            if (_view.ColumnCount == 0 || _view.RowCount == 0)
                return;
            _view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            _view.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        }

        internal void InvalidateCell(Cells.Cell cell)
        {
            for (int r = 0; r < _rows.Count; r++)
            {
                int c = Array.IndexOf(_rows[r].Cells, cell);
                if (c >= 0)
                    InvalidateCell(r, c);
            }
        }

        private void InvalidateCell(int r, int c)
        {
            if (r < _view.RowCount && c < _view.ColumnCount)
                _view.InvalidateCell(c, r);
        }

        private Cells.Cell CellAt(int r, int c)
        {
            if (r < 0 || c < 0 || r >= _rows.Count || c >= _columnsCount)
                return null;
            return _rows[r].Cells[c];
        }

        private void SyncRows()
        {
            _view.RowCount = _rows.Count;
            ApplyFixed();
            _view.Invalidate();
        }

        private void ApplyFixed()
        {
            for (int c = 0; c < _view.ColumnCount; c++)
                _view.Columns[c].Frozen = c < _fixedColumns;
            for (int r = 0; r < _view.RowCount && r <= _fixedRows; r++)
                _view.Rows[r].Frozen = r < _fixedRows;
        }

        public class GridRow
        {
            private readonly Grid _grid;
            internal Cells.Cell[] Cells;

            internal GridRow(Grid grid)
            {
                _grid = grid;
                Cells = new Cells.Cell[grid._columnsCount];
            }

            internal void Resize(int columns)
            {
                Array.Resize(ref Cells, columns);
            }

            public int Height
            {
                get
                {
                    int i = _grid._rows.IndexOf(this);
                    return i < _grid._view.RowCount ? _grid._view.Rows[i].Height : _grid._view.RowTemplate.Height;
                }
            }
        }

        public class RowsCollection : IEnumerable
        {
            private readonly Grid _grid;

            internal RowsCollection(Grid grid)
            {
                _grid = grid;
            }

            public GridRow this[int index]
            {
                get { return _grid._rows[index]; }
            }

            /// <summary>Inserts an empty row at index; the rows below move down.</summary>
            public void Insert(int index)
            {
                _grid._rows.Insert(index, new GridRow(_grid));
                _grid.SyncRows();
            }

            public IEnumerator GetEnumerator()
            {
                return _grid._rows.GetEnumerator();
            }
        }
    }
}
