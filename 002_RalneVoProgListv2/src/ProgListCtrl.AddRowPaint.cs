/*
 * Adds machining programs and program lists as rows of one flat row collection and paints the
 * visible part of it between a header line and two scrollbars. A list row sits in that collection
 * directly followed by its child rows, read from the list file's Row elements. The top-level row
 * collection maps a 1-based top-level position to an insertion index. AddRow and OnPaint share the
 * redraw flag and the vertical scrollbar range. Status values obtained for each program's path are
 * compared with the stored compiled and saved values to flag programs changed since then.
 */
using System;
using System.IO;
using System.Globalization;
using RalneVo.PreviewInterface.v2;
using RalneVo.FieldSelector.v2;
using RalneVo.Share.v2;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Utility_ = RalneVo.ClassLibraries.Utility;


namespace RalneVo.ProgList.v2
{
	public partial class ProgListCtrl : System.Windows.Forms.UserControl
	{
        static System.Drawing.Bitmap _podOff = null;
        static System.Drawing.Bitmap _podOn = null;

        private static bool _enabledBanchMenu = false;
        private static RalneVo.PreviewInterface.v2.IOpenFileDialogPreview _openDlg = null;
        private static RalneVo.ClassLibraries.PrinefenLanguage _lang = null;
        private static RalneVo.ClassLibraries.PrinefenLanguage _cncboardLang = null;
        /// <summary>
        /// Both directories are read once when the type is first used, and every instance shares them.
        /// </summary>
        private static string _baseDir = RalneVo.ClassLibraries.PrinefenIni.GetDirProduct();
        private static string _baseListDir = RalneVo.ClassLibraries.PrinefenIni.GetDirList();

        /// <summary>
        /// AddRow uses this shared object only for its LoadBench call, which fills the benchData of
        /// the list row being read.
        /// </summary>
        private static RalneVo.WorkBed.v2.BenchPosition _benchData = new RalneVo.WorkBed.v2.BenchPosition();
        private static string _applicationRegistryName = "Lister";
        private static bool _bShowVariableColumn = true;
        private static bool _getLastDirectoryProgram = false;
        private static bool _saveDeviceInLis = false;

        /// <summary>
        /// Inserts a program, a list with its children, or, when enabled in the ini file, any other
        /// file as a new row before top-level position Row (1-based), and returns the new row or
        /// null on failure. Data holds "key=value" entries: keys starting with '@' name variables,
        /// keys starting with '#' give field numbers.
        /// </summary>
        public RowData AddRow(long Row, string[] Data)
        {
            string path = RalneVo.ClassLibraries.PrinefenIni.GetDirProduct();
            string LSXpath = path + "\\LSX";

            string FileName = FindFileName(Data);
            _redraw = true;

            int RowPos;
            // Example: with four top-level rows, Row 0, Row 5 or an empty top-level collection all
            // append at the end; Row 2 whose top-level entry has genIndex 5 inserts at index 4,
            // right before that row.
            if (Row > this._level1Rows.Count || this._level1Rows.Count == 0 || Row < 1)
            {
                RowPos = this._rows.Count; // add as a new row at the end
            }
            else
            {
                // Get the real row at which to insert
                var level1Info = (RowData)this._level1Rows[(int)Row - 1];
                RowPos = level1Info.genIndex - 1; // we want the index, indices start in 0 but loop for construct in 1
            }

            // An empty result means the file could not be resolved: the message is shown and
            // nothing is inserted.
            string fullFileName = ProgListCtrl.FullFileName(FileName, true);
            if (fullFileName == "")
            {
                MessageBox.Show(this, "File " + FileName + " doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            FileName = fullFileName;
            string CompactFileName = ProgListCtrl.CompactFileName(FileName);

            // The extension decides the branch: program rows first, then lists, and any other file
            // only through the generic-lister setting.
            if (IsProgram(FileName))
            {
                // The row is filled with defaults and then with the file and Data values; when
                // InsertDatainRow fails the flat row collection is left untouched and null is
                // returned.
                RowData lRow = new RowData(ColumnData.ColumnsCount);
                LoadRowDefault(lRow, false);
                if (InsertDatainRow(FileName, CompactFileName, lRow, Data, true))
                {
                    _rows.Insert(RowPos, lRow);

                    // The vertical bar is shown once the rows plus two row heights exceed the
                    // control height, for example 20 rows at height 18 give 396, more than 312;
                    // this method never hides it again.
                    vScrollBar1.Maximum = _rows.Count;
                    if ((_rows.Count + 2) * _rowHeigth > this.Height)
                    {
                        this.vScrollBar1.Visible = true;
                    }

                    // Every branch of this method calls AdjustIndex after inserting, before any
                    // redraw.
                    AdjustIndex();

                    if (ListInStart)
                    {
                        LoadExeList();
                    }

                    if (EnabledGraphics)
                    {
                        Invalidate();
                    }

                    if (_showFieldForm)
                    {
                        // Only the first Fields column that is fixed or not scrolled away is
                        // considered, and the loop stops there whether or not a dialog opens.
                        // Example: three fixed columns and two scrolled off means columns 0 to 2
                        // and 5 onward are checked, 3 and 4 skipped.
                        for (int i = 0; i < ColumnData.Columns.Count; i++)
                        {
                            if (i < ColumnData.FixedColumnsCount || i >= ColumnData.FixedColumnsCount + _firstVisibleCol)
                            {
                                ColumnData col = (ColumnData)ColumnData.Columns[i];
                                if (col.dataType == (int)DataType.Fields && !_F2KeyPressed)
                                {
                                    if (fieldSelector.IsOkArea(lRow.cells[i].value.ToString()))
                                    {
                                        break;
                                    }

                                    ShowField(lRow.cells[i]);
                                    break;
                                }
                            }
                        }
                    }
                    // CheckField runs after each successful program or list addition, but not in
                    // the generic-lister branch.
                    CheckField();
                    return lRow;
                }
                return null;
            }
            else
            {
                if (IsList(FileName))
                {
                    int index = 1;
                    RowData lRow = new RowData(ColumnData.ColumnsCount);

                    // The list row gets its defaults with the list flag set, and takes the compact
                    // name and full path only when a file-name column exists.
                    LoadRowDefault(lRow, true);

                    if (ColumnData.FileNameColKey != -1)
                    {
                        lRow.cells[ColumnData.FileNameColKey].value = CompactFileName;
                        lRow.fullFileName = FileName;
                    }
                    InsertDataInList(lRow, Data);

                    lRow.islist = true;
                    lRow.expanded = true;
                    // The list row is inserted before its file is read, which is why every failure
                    // path below must remove it again through CutRows.
                    _rows.Insert(RowPos, lRow);

                    // Open the file
                    XmlReaderSettings config = new XmlReaderSettings();

                    config.IgnoreWhitespace = true;
                    XmlReader file = XmlReader.Create(FileName, config);

                    // One counter passed by reference to every LoadBench call of this list.
                    int iSeg = 0;
                    try
                    {
                        while (file.Read())
                        {
                            if (file.NodeType == XmlNodeType.Element && file.Name == "Rows")
                            {
                            }
                            else
                            {
                                if (file.NodeType == XmlNodeType.Element && file.Name == "Row")
                                {
                                    // The FileName attribute is resolved with the second argument
                                    // false; an empty result aborts the whole list.
                                    string fileName = file.GetAttribute("FileName");
                                    string fn = ProgListCtrl.FullFileName(fileName, false);
                                    // Returning here still runs the finally block, so the reader
                                    // is closed; the cut also takes any children already inserted.
                                    if (fn == "")
                                    {
                                        MessageBox.Show(this, "File " + fileName + " in list " + FileName + " doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        _selectedRows.Clear();
                                        _selectedRows.Add(lRow);
                                        CutRows();
                                        _clipRows.Clear();
                                        return null;
                                    }
                                    else
                                    {
                                        if (fn != "")
                                        {
                                            // Each child links to the list row as its father, and
                                            // the list row is flagged as having children before
                                            // the child's data is read.
                                            RowData row = new RowData(ColumnData.ColumnsCount);

                                            LoadRowDefault(row, false);
                                            row.isChild = true;
                                            lRow.hasChild = true;
                                            row.father = lRow;
                                            // Read consumes the child's data from the current
                                            // reader position; a false result removes the list row
                                            // the same way as a missing file.
                                            if (!row.Read(fn, fileName, file, false))
                                            {
                                                _selectedRows.Clear();
                                                _selectedRows.Add(lRow);
                                                CutRows();
                                                _clipRows.Clear();
                                                return null;
                                            }
                                            lRow.sons.Add(row);
                                            // Children keep file order right after the list row:
                                            // with the list row at index 4, the first child goes
                                            // to 5 and the second to 6, their index values being 1
                                            // and 2.
                                            _rows.Insert(RowPos + index, row);
                                            row.index = index;
                                            ++index;
                                        }
                                    }
                                }
                                else if (file.NodeType == XmlNodeType.Element && file.Name == "Bench")
                                {
                                    // Each Bench element gets a fresh object, so a later Bench
                                    // element replaces an earlier one; hasBanchData is set only
                                    // after LoadBench succeeds.
                                    lRow.benchData = new RalneVo.WorkBed.v2.BenchPosition();

                                    if (!_benchData.LoadBench(file, ref lRow.benchData, ref iSeg))
                                    {
                                        MessageBox.Show(this, "List File " + FileName + " Failed to load Bench data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        _selectedRows.Clear();
                                        _selectedRows.Add(lRow);
                                        CutRows();
                                        _clipRows.Clear();
                                        return null;
                                    }
                                    lRow.hasBanchData = true;
                                }
                            }
                        }

                        // hasChild is set only when a Row element was added, so the son collection
                        // is not empty here and its last entry gets lastChild.
                        if (lRow.hasChild)
                        {
                            RowData last = (RowData)lRow.sons[lRow.sons.Count - 1];
                            last.lastChild = true;
                        }

                        vScrollBar1.Maximum = _rows.Count;
                        if ((_rows.Count + 2) * _rowHeigth > this.Height)
                        {
                            this.vScrollBar1.Visible = true;
                        }

                        if (ListInStart)
                        {
                            LoadExeList();
                        }

                        AdjustIndex();

                        if (EnabledGraphics)
                        {
                            Invalidate();
                        }

                        CheckField();

                        // Return the added row
                        return lRow;
                    }
                    catch
                    {
                        // Any exception while reading yields null; the reader is still closed by
                        // the finally block.
                        _selectedRows.Clear();
                        _selectedRows.Add(lRow);
                        CutRows();
                        _clipRows.Clear();
                        return null;
                    }
                    finally
                    {
                        file.Close();
                    }
                }
                else
                {
                    // Files of any other type are accepted only when GenericLister in the CNCBOARD
                    // section equals "1"; otherwise null is returned and nothing is inserted.
                    if (RalneVo.ClassLibraries.PrinefenIni.GetIniStringInSection("CNCBOARD", "GenericLister", "0") == "1")
                    {
                        RowData row = new RowData(ColumnData.ColumnsCount);
                        // The compact name goes to LoadRowDefault, while every Program-type cell
                        // holds the full path.
                        LoadRowDefault(row, false, CompactFileName);
                        row.fullFileName = FileName;

                        foreach (CellData Cell in row.cells)
                        {
                            if (Cell.column.dataType == (int)DataType.Program)
                            {
                                Cell.value = FileName;
                            }
                        }

                        // The row is inserted before its values are applied; this branch does not
                        // touch the scrollbar, LoadExeList, Invalidate or CheckField.
                        _rows.Insert(RowPos, row);
                        AdjustIndex();
                        // Each entry is split at its first '=': "#12=5.5" gives key "#12" and
                        // value "5.5", and "@LEN=300=2" gives key "@LEN" and value "300=2". Empty
                        // entries and empty values are skipped.
                        foreach (string Field in Data)
                        {
                            if (Field != "")
                            {
                                string[] elem = new string[] { Field.Substring(0, Field.IndexOf("=")), Field.Substring(Field.IndexOf("=") + 1) };
                                string Value = "";
                                string Key = elem[0];
                                if (elem[1] != null)
                                {
                                    Value = elem[1];
                                }

                                if (Value != "")
                                {
                                    int col;
                                    int Position = -1;
                                    int sIndex = 0;

                                    // Variable keys are matched against varCaptions split on "||",
                                    // comparing the text before each '='. Example: "A=x||LEN=y"
                                    // with key "@LEN" gives position 1, which FindVarPosition maps
                                    // to a column.
                                    if (Key.StartsWith("@"))
                                    {
                                        string[] info = row.varCaptions.Split(new string[] { "||" }, StringSplitOptions.None);

                                        foreach (string s in info)
                                        {
                                            if (s.Split('=')[0] == Key.TrimStart(new char[] { '@' })) // is the variable name
                                            {
                                                Position = sIndex;
                                                break;
                                            }

                                            sIndex++;
                                        }

                                        if (Position != -1)
                                        {
                                            col = ColumnData.FindVarPosition(Position);
                                            if (col != -1)
                                            {
                                                row.cells[col].value = TypeConversion.StringToValue(row.cells[col].type, Value, row.cells[col].column.decimals);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A key that isn't a number makes Int32.Parse throw, and
                                        // nothing here catches it, so the exception leaves AddRow
                                        // after the row was inserted.
                                        col = ColumnData.FindColPosition(Int32.Parse(Key.TrimStart(new char[] { '#' })));

                                        if (col != -1)
                                        {
                                            // A value is applied when the column is marked
                                            // loadFromFile or when the load-row flag is off.
                                            if (row.cells[col].column.loadFromFile || !_loadRow)
                                            {
                                                // A non-zero msgStart marks a combo column whose
                                                // value is a 1-based item number: 3 selects
                                                // ComboItems[2] and stores 3 as tag. For Fields
                                                // columns a number above msgCount must name a
                                                // fictitious field, otherwise an exception is
                                                // thrown.
                                                if (row.cells[col].column.msgStart != 0)
                                                {
                                                    int Val;

                                                    if (!Int32.TryParse(Value, out Val))
                                                    {
                                                        MessageBox.Show("Invalid Format in row " + (row.index + 1) + " field=" + Int32.Parse(Key.TrimStart(new char[] { '#' })));
                                                    }
                                                    else
                                                    {
                                                        if (row.cells[col].column.dataType == (int)DataType.Fields && Val > row.cells[col].column.msgCount)
                                                        {
                                                            if (ColumnData.ExistFictitusField(Val))
                                                            {
                                                                row.cells[col].value = ColumnData.FictitusFieldName(Val);
                                                                row.cells[col].tag = Val;
                                                            }
                                                            else
                                                            {
                                                                throw new Exception("Combo element out of range in row " + (row.index + 1) + " field=" + row.cells[col].column.dataType);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            row.cells[col].value = row.cells[col].column.ComboItems[Val - 1];
                                                            row.cells[col].tag = Val;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        row.cells[col].value = TypeConversion.StringToValue(row.cells[col].type, Value, row.cells[col].column.decimals);
                                                    }
                                                    catch
                                                    {
                                                        // With list dimensions enabled, a size column whose
                                                        // text doesn't convert keeps it as a string; any
                                                        // other failed conversion shows a message and
                                                        // returns the row with the remaining entries
                                                        // unapplied.
                                                        if (ColumnData.EnabledListDimensions && (row.cells[col].column.dataType == ((int)DataType.Xsize) || row.cells[col].column.dataType == ((int)DataType.Ysize) || row.cells[col].column.dataType == ((int)DataType.Zsize) || row.cells[col].column.dataType == ((int)DataType.Xsizerot) || row.cells[col].column.dataType == ((int)DataType.Ysizerot) || row.cells[col].column.dataType == ((int)DataType.Zsizerot)))
                                                        {
                                                            row.cells[col].value = TypeConversion.StringToValue("String", Value, row.cells[col].column.decimals);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show("Invalid Format in row " + (row.index + 1) + " field=" + Int32.Parse(Key.TrimStart(new char[] { '#' })));
                                                            return row;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        return row;
                    }
                    return null;
                }
            }
        }

		/// <summary>
		/// Case-insensitive check against the four program extensions; an empty name returns false
		/// before Path.GetExtension is called.
		/// </summary>
		public static bool IsProgram(string fileName)
		{
			return (fileName != "" && ((Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".CNC") ||
				(Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".TCN") ||
				(Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".DXF") ||
				(Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".ISO")));
		}

		/// <summary>
		/// Same test for the three list extensions; AddRow tests IsProgram first, and no extension
		/// appears in both.
		/// </summary>
		public static bool IsList(string fileName)
		{
			return (fileName != "" && ((Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".XMLVEN") ||
				(Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".XMLST") ||
				(Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".LST")));
		}

		/// <summary>
		/// Does nothing until field information is loaded; on OK the dialog's settings replace
		/// ColumnData.MirrorSettings and are also assigned through a MirrorOptions sized to their
		/// length.
		/// </summary>
		public void ShowMirrorForm(string configurationFile)
		{
			if (!ColumnData.FieldInformationLoaded)
			{
				return;
			}

			MirrorForm mirrorForm = new MirrorForm(ColumnData.FieldsText.ToArray(), ColumnData.MirrorSettings);
            if (mirrorForm.ShowDialog() == DialogResult.OK)
            {
                bool[] chan = mirrorForm.GetMirrorSettings();
                ColumnData.MirrorSettings = chan;
                new MirrorOptions(chan.Length).MirrorSettings = chan;
            }
            mirrorForm.Dispose();
		}

		/// <summary>
		/// For each non-list row, including list children, obtains a status value for its path.
		/// ChangedID records a difference from SavedID; a difference from CompiledID clears disable
		/// and sequence info, adopts the new value and sets Modified. Modified is never reset here,
		/// and the control always repaints.
		/// </summary>
		public void CheckProgramsChanged()
		{
            long newStatus;
            bool dataChanged = false;

            foreach (RowData row in _rows)
			{
				if (!row.islist)
				{
                    Utility_.FilePrinefenCadInfoSave(row.fullFileName, out newStatus);
                    row.ChangedID = (newStatus != row.SavedID);

                    if (row.CompiledID != newStatus)
                    {
                        row.ClearDisableAndSequenceInfo();
                        row.CompiledID = newStatus;
                        dataChanged = true;
                    }
				}
			}

            Invalidate();
			if (dataChanged)
            {
                Modified = true;
            }
		}

		/// <summary>
		/// Records the current status of each program row as SavedID. Info is cleared when the
		/// status differs from CompiledID, but CompiledID keeps its old value, so a later
		/// CheckProgramsChanged still sees the difference and sets Modified.
		/// </summary>
		public void UpdateSavedIDs()
		{
            long newStatus;

            foreach (RowData row in _rows)
			{
				if (!row.islist)
				{
                    Utility_.FilePrinefenCadInfoSave(row.fullFileName, out newStatus);
                    if (row.CompiledID != newStatus)
                    {
                        row.ClearDisableAndSequenceInfo();
                    }

                    row.SavedID = newStatus;
				}
			}
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// The whole control is redrawn whenever there is an area to update greater than 0:
			// updating only parts of it causes artefacts between the splitter and the bars.
			if (e.ClipRectangle.Width != 0 && e.ClipRectangle.Height != 0)
			{
				_redraw = true;
			}
			// The clear happens only once per request because the flag is reset right after.
			if (_clear)
            {
				e.Graphics.Clear(SystemColors.Control);
            }
			_clear = false;

			Rectangle clip;
            Size offset;

            clip = new Rectangle(0, 0, 0, 0);

			offset = new Size(this.AutoScrollPosition);

			// Create the header bar if needed
			if (e.ClipRectangle.Top < _rowHeigth && _redraw)
			{
				clip.X = 0;
				clip.Y = 0;
				clip.Height = _rowHeigth;
				clip.Width = this.Width;

				DrawHeaderLine(e.Graphics, clip);
			}

			// Draw horizontal rows
			// Obtain the visible rows
			if (this.vScrollBar1.Visible)
			{
				_firstVisRow = vScrollBar1.Value;
				if ((vScrollBar1.Value + vScrollBar1.LargeChange) <= _rows.Count)
				{
					_lastVisRow = vScrollBar1.Value + vScrollBar1.LargeChange;
				}
				else
				{
					_lastVisRow = _rows.Count;
				}
			}
			else
			{
				_firstVisRow = 0;
				_lastVisRow = _rows.Count;
			}
			// The bound is inclusive, so one slot past the last visible row is painted; slots past
			// the end are filled with the control colour, which erases rows left over from earlier
			// paints.
			for (int j = _firstVisRow; j < _lastVisRow + 1; ++j)
			{
				clip.X = 0;
				clip.Y = (j - _firstVisRow + 1) * _rowHeigth;
				clip.Height = _rowHeigth;
				clip.Width = this.Width;

				if (j < _rows.Count)
				{
					DrawRowLine(e.Graphics, clip, j);

					RowData line = (RowData)_rows[j];
					// Each row's redraw state is reset right after it is drawn.
					line.resetRedraw();
				}
				else
				{
					e.Graphics.FillRectangle(SystemBrushes.Control, clip);
				}
			}

			// Draw the base
			if (this.hScrollBar1.Visible)
			{
				clip.Location = new Point(0, this.hScrollBar1.Top);
				clip.Size = new Size(this.Width, this.hScrollBar1.Height);
				DrawBase(e.Graphics, clip);

				this.vScrollBar1.Height = this.Height - _rowHeigth - this.hScrollBar1.Height;
			}
			else
			{
				this.vScrollBar1.Height = this.Height - _rowHeigth;
			}

			// Example: fixed width 200, selector 20, splitter 4, control width 536 and a visible
			// 16-pixel vertical bar put the horizontal bar at 224 with width 296.
			this.hScrollBar1.Left = _fixedWidth + _selectorWidth + _splitterWidth;
			if (this.vScrollBar1.Visible)
			{
				this.hScrollBar1.Width = this.Width - (_fixedWidth + _selectorWidth + _splitterWidth) - this.vScrollBar1.Width;
			}
			else
			{
				this.hScrollBar1.Width = this.Width - (_fixedWidth + _selectorWidth + _splitterWidth);
			}
			_redraw = false;
		}

		/// <summary>
		/// Arrows, with or without Shift, and Return count as input keys so they reach the key
		/// handlers instead of moving focus or acting as dialog keys.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Shift | Keys.Up:
				case Keys.Shift | Keys.Down:
				case Keys.Shift | Keys.Left:
				case Keys.Shift | Keys.Right:
				case Keys.Return:
					return true;
			    default:
					return base.IsInputKey(keyData);
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgListCtrl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.hScrollBar1 = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
            this.vScrollBar1 = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imgList_20 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList2.Images.SetKeyName(0, "");
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.White;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            this.imageList3.Images.SetKeyName(3, "Pod1.bmp");
            this.imageList3.Images.SetKeyName(4, "Pod2.bmp");
            this.imageList3.Images.SetKeyName(5, "Pod3.bmp");
            this.imageList3.Images.SetKeyName(6, "Pod4.bmp");
            this.imageList3.Images.SetKeyName(7, "Pod5.bmp");
            this.imageList3.Images.SetKeyName(8, "Warning.png");
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(133, 299);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.NonAutoSize = new System.Drawing.Size(384, 13);
            this.hScrollBar1.Size = new System.Drawing.Size(384, 13);
            this.hScrollBar1.TabIndex = 3;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.vScrollBar1.Location = new System.Drawing.Point(520, 19);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.NonAutoSize = new System.Drawing.Size(16, 280);
            this.vScrollBar1.ScrollBarInfo.Enabled = true;
            this.vScrollBar1.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.vScrollBar1.ScrollBarInfo.SetFocusOnClick = true;
            this.vScrollBar1.Size = new System.Drawing.Size(16, 280);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "tcn";
            this.openFileDialog.Filter = "Editor files (*.tcn)|*.tcn|List files (*.xmlst)|*.xmlst|All files (*.*)|*.*";
            this.openFileDialog.Multiselect = true;
            // 
            // imgList_20
            // 
            this.imgList_20.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList_20.ImageStream")));
            this.imgList_20.TransparentColor = System.Drawing.Color.White;
            this.imgList_20.Images.SetKeyName(0, "Start2.bmp");
            this.imgList_20.Images.SetKeyName(1, "Finish2.bmp");
            this.imgList_20.Images.SetKeyName(2, "StartFinish2.bmp");
            this.imgList_20.Images.SetKeyName(3, "Pod1_20.bmp");
            this.imgList_20.Images.SetKeyName(4, "Pod2_20.bmp");
            this.imgList_20.Images.SetKeyName(5, "Pod3_20.bmp");
            this.imgList_20.Images.SetKeyName(6, "Pod4_20.bmp");
            this.imgList_20.Images.SetKeyName(7, "Pod5_20.bmp");
            this.imgList_20.Images.SetKeyName(8, "Warning.png");
            // 
            // ProgListCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "ProgListCtrl";
            this.Size = new System.Drawing.Size(536, 312);
            this.DoubleClick += new System.EventHandler(this.ProgList_DoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProgList_MouseMove);
            this.Leave += new System.EventHandler(this.ProgList_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgList_MouseDown);
            this.Resize += new System.EventHandler(this.ProgList_Resize);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProgList_KeyPress);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ProgList_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProgList_KeyDown);
            this.ResumeLayout(false);

		}
		#endregion
	}

}
