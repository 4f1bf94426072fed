// Stand-in for Infragistics.Win.UltraWinGrid (third-party grid, not served by any registry): UltraGrid
// on DataGridView. The layout (bands, columns, override) is kept as settings that are applied to the
// DataGridView columns made from the data source's fields. Only the members that the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }

    public enum AllowColSizing { Default, None, Free, Synchronized }

    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }

    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

    public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }

    public enum ViewStyle { SingleBand, MultiBand }

    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

    public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }

    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    public enum ColumnStyle { Default, Edit, Button, EditButton, CheckBox, DropDown, DropDownList }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    /// <summary>
    /// UltraGrid derives from DataGridView here, so every DataGridView member is exposed as well,
    /// unlike the Infragistics UltraGrid, which does not derive from it. Bound data shows as one
    /// flat band, and ViewStyle is only stored, whereas Infragistics adds child bands for related
    /// child lists.
    /// </summary>
    public class UltraGrid : DataGridView
    {
        private readonly UltraGridLayout _layout;
        private readonly RowsCollection _rows;
        private IBindingList _boundList;
        private readonly Dictionary<int, Appearance> _rowAppearances = new Dictionary<int, Appearance>();

        public UltraGrid()
        {
            _layout = new UltraGridLayout(this);
            _rows = new RowsCollection(this);
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && DoubleClickRow != null)
                    DoubleClickRow(this, new DoubleClickRowEventArgs(_rows[e.RowIndex]));
            };
            CellFormatting += (s, e) =>
            {
                Appearance a;
                if (e.RowIndex >= 0 && _rowAppearances.TryGetValue(e.RowIndex, out a))
                {
                    if (!a.BackColor.IsEmpty)
                        e.CellStyle.BackColor = a.BackColor;
                    if (!a.ForeColor.IsEmpty)
                        e.CellStyle.ForeColor = a.ForeColor;
                }
            };
            CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewButtonColumn
                    && ClickCellButton != null)
                    ClickCellButton(this, new CellEventArgs(_rows[e.RowIndex].Cells[e.ColumnIndex]));
            };
        }

        public event DoubleClickRowEventHandler DoubleClickRow;

        public event CellEventHandler ClickCellButton;

        public UltraGridLayout DisplayLayout
        {
            get { return _layout; }
        }

        /// <summary>The rows of the root band.</summary>
        public new RowsCollection Rows
        {
            get { return _rows; }
        }

        /// <summary>Binds the grid; one column is made for each field of the list's items, also for fields added later.</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                IBindingList old = _boundList;
                if (old != null)
                    old.ListChanged -= OnBoundListChanged;
                _boundList = List(value) as IBindingList;
                if (_boundList != null)
                    _boundList.ListChanged += OnBoundListChanged;
                if (value != null && BindingContext == null)
                    BindingContext = new BindingContext();
                Bind(value);
            }
        }

        private void OnBoundListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded
                || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                Bind(base.DataSource);
        }

        internal Appearance RowAppearance(int index)
        {
            Appearance a;
            if (!_rowAppearances.TryGetValue(index, out a))
            {
                _rowAppearances[index] = a = new Appearance();
                a.Changed += (s, e) => InvalidateRow(index);
            }
            return a;
        }

        private void Bind(object source)
        {
            _rowAppearances.Clear();
            base.DataSource = null;
            Columns.Clear();
            if (source != null)
            {
                foreach (PropertyDescriptor p in ItemProperties(List(source)))
                {
                    var column = new DataGridViewTextBoxColumn();
                    column.Name = p.Name;
                    column.DataPropertyName = p.Name;
                    column.HeaderText = p.Name;
                    column.ValueType = p.PropertyType;
                    Columns.Add(column);
                }
            }
            _layout.Bands[0].Bind();
            base.DataSource = source;
        }

        private static object List(object source)
        {
            IListSource listSource = source as IListSource;
            return listSource != null ? listSource.GetList() : source;
        }

        /// <summary>The fields of the list's items: from the list itself, its first item, or its item type.</summary>
        private static PropertyDescriptorCollection ItemProperties(object list)
        {
            ITypedList typed = list as ITypedList;
            if (typed != null)
                return typed.GetItemProperties(null);
            IList items = list as IList;
            if (items != null && items.Count > 0)
                return TypeDescriptor.GetProperties(items[0]);
            var indexer = list == null ? null : list.GetType().GetProperty("Item", new[] { typeof(int) });
            if (indexer != null && indexer.PropertyType != typeof(object))
                return TypeDescriptor.GetProperties(indexer.PropertyType);
            return PropertyDescriptorCollection.Empty;
        }

        internal DataGridViewRow ViewRow(int index)
        {
            return base.Rows[index];
        }

        internal int ViewRowCount
        {
            get { return base.Rows.Count; }
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid _grid;
        private UIElementBorderStyle _borderStyle;
        private AutoFitStyle _autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            _grid = grid;
            Bands = new BandsCollection(grid);
            Override = new UltraGridOverride(grid);
            AddNewBox = new PromptBox();
            GroupByBox = new PromptBox();
            BandsSerializer = new BandsSerializerCollection(Bands);
        }

        public BandsCollection Bands { get; private set; }

        public UltraGridOverride Override { get; private set; }

        public PromptBox AddNewBox { get; private set; }

        public PromptBox GroupByBox { get; private set; }

        public BandsSerializerCollection BandsSerializer { get; private set; }

        public ViewStyle ViewStyle { get; set; }

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }

        /// <summary>
        /// ExtendLastColumn maps to no autosizing here, whereas Infragistics widens the last column
        /// to fill the grid.
        /// </summary>
        public AutoFitStyle AutoFitStyle
        {
            get { return _autoFitStyle; }
            set
            {
                _autoFitStyle = value;
                _grid.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns
                    ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }

        public UIElementBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                _grid.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : value == UIElementBorderStyle.Inset ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }

    /// <summary>The add-new and group-by areas; the DataGridView has neither, so only the text is kept.</summary>
    public class PromptBox
    {
        public string Prompt { get; set; }
    }

    public class UltraGridOverride
    {
        private readonly UltraGrid _grid;
        private SelectType _selectTypeRow, _selectTypeCol, _selectTypeCell;
        private AllowColMoving _allowColMoving;
        private AllowColSizing _allowColSizing;
        private DefaultableBoolean _allowUpdate, _allowDelete, _rowSelectors;
        private RowSizing _rowSizing;
        private string _nullText;

        internal UltraGridOverride(UltraGrid grid)
        {
            _grid = grid;
            RowAppearance = new Appearance();
            RowAppearance.Changed += (s, e) =>
            {
                if (_grid == null)
                    return;
                _grid.RowsDefaultCellStyle.BackColor = RowAppearance.BackColor;
                _grid.RowsDefaultCellStyle.ForeColor = RowAppearance.ForeColor;
                _grid.Invalidate();
            };
        }

        public Appearance RowAppearance { get; private set; }

        public AllowColSwapping AllowColSwapping { get; set; }

        public SelectType SelectTypeRow
        {
            get { return _selectTypeRow; }
            set { _selectTypeRow = value; ApplySelection(); }
        }

        public SelectType SelectTypeCol
        {
            get { return _selectTypeCol; }
            set { _selectTypeCol = value; ApplySelection(); }
        }

        public SelectType SelectTypeCell
        {
            get { return _selectTypeCell; }
            set { _selectTypeCell = value; ApplySelection(); }
        }

        public AllowColMoving AllowColMoving
        {
            get { return _allowColMoving; }
            set { _allowColMoving = value; _grid.AllowUserToOrderColumns = value != AllowColMoving.NotAllowed; }
        }

        public AllowColSizing AllowColSizing
        {
            get { return _allowColSizing; }
            set { _allowColSizing = value; _grid.AllowUserToResizeColumns = value != AllowColSizing.None; }
        }

        public DefaultableBoolean AllowUpdate
        {
            get { return _allowUpdate; }
            set { _allowUpdate = value; _grid.ReadOnly = value == DefaultableBoolean.False; }
        }

        public DefaultableBoolean AllowDelete
        {
            get { return _allowDelete; }
            set { _allowDelete = value; _grid.AllowUserToDeleteRows = value != DefaultableBoolean.False; }
        }

        public DefaultableBoolean RowSelectors
        {
            get { return _rowSelectors; }
            set { _rowSelectors = value; _grid.RowHeadersVisible = value != DefaultableBoolean.False; }
        }

        public RowSizing RowSizing
        {
            get { return _rowSizing; }
            set { _rowSizing = value; _grid.AllowUserToResizeRows = value != RowSizing.Fixed && value != RowSizing.AutoFixed; }
        }

        public string NullText
        {
            get { return _nullText; }
            set { _nullText = value; _grid.DefaultCellStyle.NullValue = value; }
        }

        private void ApplySelection()
        {
            bool rows = _selectTypeRow != SelectType.None;
            bool cells = _selectTypeCell != SelectType.None;
            bool cols = _selectTypeCol != SelectType.None && _selectTypeCol != SelectType.Default;
            _grid.SelectionMode = rows && cells ? DataGridViewSelectionMode.RowHeaderSelect
                : rows ? DataGridViewSelectionMode.FullRowSelect
                : cols && !cells ? DataGridViewSelectionMode.FullColumnSelect
                : DataGridViewSelectionMode.CellSelect;
            _grid.MultiSelect = _selectTypeRow == SelectType.Extended || _selectTypeCell == SelectType.Extended
                || _selectTypeRow == SelectType.Default || _selectTypeCell == SelectType.Default;
        }
    }

    public class BandsCollection : IEnumerable
    {
        private readonly UltraGrid _grid;
        private readonly List<UltraGridBand> _bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return Math.Max(1, _bands.Count); }
        }

        /// <summary>Band 0 is the root band of the bound list, made on first use.</summary>
        public UltraGridBand this[int index]
        {
            get
            {
                if (_bands.Count == 0)
                    SetRoot(new UltraGridBand(string.Empty, -1));
                return _bands[index];
            }
        }

        internal void SetRoot(UltraGridBand band)
        {
            if (_bands.Count == 0)
                _bands.Add(band);
            else
                _bands[0] = band;
            band.Attach(_grid);
        }

        public IEnumerator GetEnumerator()
        {
            if (_bands.Count == 0)
                SetRoot(new UltraGridBand(string.Empty, -1));
            return _bands.GetEnumerator();
        }
    }

    /// <summary>Bands laid out at design time; the one added becomes the root band.</summary>
    public class BandsSerializerCollection
    {
        private readonly BandsCollection _bands;

        internal BandsSerializerCollection(BandsCollection bands)
        {
            _bands = bands;
        }

        /// <summary>
        /// Each call replaces band 0 rather than adding a band, so only the last band added
        /// survives, unlike Infragistics, which keeps every serialized band.
        /// </summary>
        public void Add(UltraGridBand band)
        {
            _bands.SetRoot(band);
        }
    }

    public class UltraGridBand
    {
        private UltraGrid _grid;

        /// <summary>
        /// parentIndex is ignored, so every band built here acts as a root band, whereas in
        /// Infragistics it links the band to its parent band.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection(this);
            Override = new UltraGridOverride(null);
        }

        public string Key { get; private set; }

        public ColumnsCollection Columns { get; private set; }

        public UltraGridOverride Override { get; private set; }

        internal UltraGrid Grid
        {
            get { return _grid; }
        }

        internal void Attach(UltraGrid grid)
        {
            _grid = grid;
            Override = new UltraGridOverride(grid);
            Bind();
        }

        /// <summary>Links the band's columns to the grid's columns by key, making a column for every new field.</summary>
        internal void Bind()
        {
            if (_grid == null)
                return;
            foreach (DataGridViewColumn view in _grid.Columns)
            {
                UltraGridColumn column = Columns[view.Name];
                if (column == null)
                {
                    column = new UltraGridColumn(view.Name);
                    Columns.Add(column);
                }
            }
            foreach (UltraGridColumn column in Columns)
                column.Link(_grid.Columns.Contains(column.Key) ? _grid.Columns[column.Key] : null);
        }
    }

    public class ColumnsCollection : IEnumerable
    {
        private readonly UltraGridBand _band;
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public UltraGridColumn this[int index]
        {
            get { return _columns[index]; }
        }

        /// <summary>The column with that key, or null.</summary>
        public UltraGridColumn this[string key]
        {
            get { return _columns.Find(c => c.Key == key); }
        }

        public void Add(UltraGridColumn column)
        {
            _columns.Add(column);
        }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn c in columns)
                Add(c);
            _band.Bind();
        }

        public IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }
    }

    public class UltraGridColumn
    {
        private DataGridViewColumn _view;
        private int _width = -1;
        private Activation _cellActivation;
        private ColumnStyle _style;
        private ColumnAutoSizeMode _autoSizeMode;

        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new ColumnHeader(this);
        }

        public string Key { get; private set; }

        public ColumnHeader Header { get; private set; }

        internal DataGridViewColumn View
        {
            get { return _view; }
        }

        public int Width
        {
            get { return _view != null ? _view.Width : _width; }
            set { _width = value; Apply(); }
        }

        public Activation CellActivation
        {
            get { return _cellActivation; }
            set { _cellActivation = value; Apply(); }
        }

        public ColumnStyle Style
        {
            get { return _style; }
            set { _style = value; Apply(); }
        }

        public ColumnAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set { _autoSizeMode = value; Apply(); }
        }

        /// <summary>Sizes the column to its content.</summary>
        public void PerformAutoResize()
        {
            if (_view != null && _view.DataGridView != null)
                _view.DataGridView.AutoResizeColumn(_view.Index, DataGridViewAutoSizeColumnMode.AllCells);
        }

        internal void Link(DataGridViewColumn view)
        {
            _view = view;
            Apply();
        }

        /// <summary>
        /// Of the column styles, only Button changes the cell type here. CheckBox, DropDown and the
        /// other styles stay text columns, where Infragistics gives them check box or drop-down
        /// editors. Every Activation but AllowEdit only makes the column read-only, so Disabled
        /// cells are neither greyed out nor kept from getting focus as they are in Infragistics.
        /// </summary>
        internal void Apply()
        {
            if (_view == null)
                return;
            if (_style == ColumnStyle.Button && !(_view is DataGridViewButtonColumn))
            {
                DataGridView grid = _view.DataGridView;
                var button = new DataGridViewButtonColumn();
                button.Name = _view.Name;
                button.DataPropertyName = _view.DataPropertyName;
                button.HeaderText = _view.HeaderText;
                button.ValueType = _view.ValueType;
                int index = _view.Index;
                int display = _view.DisplayIndex;
                grid.Columns.RemoveAt(index);
                grid.Columns.Insert(index, button);
                button.DisplayIndex = display;
                _view = button;
            }
            if (_width >= 0)
                _view.Width = _width;
            _view.ReadOnly = _cellActivation != Activation.AllowEdit;
            _view.AutoSizeMode = _autoSizeMode == ColumnAutoSizeMode.AllRowsInBand ? DataGridViewAutoSizeColumnMode.AllCells
                : _autoSizeMode == ColumnAutoSizeMode.VisibleRows ? DataGridViewAutoSizeColumnMode.DisplayedCells
                : DataGridViewAutoSizeColumnMode.NotSet;
            Header.Apply();
        }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn _column;
        private string _caption;
        private int _visiblePosition = -1;

        internal ColumnHeader(UltraGridColumn column)
        {
            _column = column;
        }

        /// <summary>The text shown; the column's key until set.</summary>
        public string Caption
        {
            get { return _caption ?? _column.Key; }
            set { _caption = value; Apply(); }
        }

        public int VisiblePosition
        {
            get { return _column.View != null ? _column.View.DisplayIndex : _visiblePosition; }
            set { _visiblePosition = value; Apply(); }
        }

        internal void Apply()
        {
            DataGridViewColumn view = _column.View;
            if (view == null)
                return;
            view.HeaderText = Caption;
            if (_visiblePosition >= 0 && view.DataGridView != null)
            {
                var order = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn c in view.DataGridView.Columns)
                    if (c != view)
                        order.Add(c);
                order.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));
                order.Insert(Math.Min(_visiblePosition, order.Count), view);
                // Mono renumbers all columns by value after each change (and takes values past the end);
                // .NET shifts the others: each way, this sequence leaves the columns in that order.
                int offset = Type.GetType("Mono.Runtime") != null ? order.Count : 0;
                for (int i = 0; i < order.Count; i++)
                    order[i].DisplayIndex = offset + i;
            }
        }
    }

    public class RowsCollection : IEnumerable
    {
        private readonly UltraGrid _grid;

        internal RowsCollection(UltraGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.ViewRowCount; }
        }

        /// <summary>
        /// Each read builds a new UltraGridRow, so two reads of the same row give different
        /// objects, unlike Infragistics, whose row objects persist. Compare rows by Index.
        /// </summary>
        public UltraGridRow this[int index]
        {
            get { return new UltraGridRow(_grid, index); }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return new UltraGridRow(_grid, i);
        }
    }

    public class UltraGridRow
    {
        private readonly UltraGrid _grid;

        internal UltraGridRow(UltraGrid grid, int index)
        {
            _grid = grid;
            Index = index;
            Cells = new CellsCollection(grid, this);
        }

        internal DataGridViewRow View
        {
            get { return _grid.ViewRow(Index); }
        }

        public int Index { get; private set; }

        public CellsCollection Cells { get; private set; }

        /// <summary>Colours of this row's cells, kept by the grid while it stays bound to the same list.</summary>
        public Appearance CellAppearance
        {
            // Appearances are keyed by row index, and Bind drops them on every rebind. When the
            // rows are reordered, a colour therefore stays at its position instead of following
            // its data, unlike Infragistics, where the appearance belongs to the row.
            get { return _grid.RowAppearance(Index); }
        }
    }

    public class CellsCollection
    {
        private readonly UltraGrid _grid;
        private readonly UltraGridRow _row;

        internal CellsCollection(UltraGrid grid, UltraGridRow row)
        {
            _grid = grid;
            _row = row;
        }

        public int Count
        {
            get { return _row.View.Cells.Count; }
        }

        public UltraGridCell this[int index]
        {
            get { return new UltraGridCell(_grid, _row, _row.View.Cells[index]); }
        }

        public UltraGridCell this[string key]
        {
            get { return new UltraGridCell(_grid, _row, _row.View.Cells[key]); }
        }

        public UltraGridCell this[UltraGridColumn column]
        {
            get { return this[column.Key]; }
        }
    }

    public class UltraGridCell
    {
        private readonly UltraGrid _grid;
        private readonly DataGridViewCell _view;

        internal UltraGridCell(UltraGrid grid, UltraGridRow row, DataGridViewCell view)
        {
            _grid = grid;
            _view = view;
            Row = row;
        }

        public UltraGridRow Row { get; private set; }

        public object Value
        {
            get { return _view.Value; }
            set { _view.Value = value; }
        }

        public bool Selected
        {
            get { return _view.Selected; }
            set { _view.Selected = value; }
        }

        /// <summary>True when the cell is the grid's current cell; setting it moves the current cell there.</summary>
        public bool Activated
        {
            get { return _grid.CurrentCell == _view; }
            set
            {
                if (value)
                    _grid.CurrentCell = _view;
            }
        }
    }
}
