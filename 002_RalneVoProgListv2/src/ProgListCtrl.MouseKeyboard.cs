/*
 * Handles mouse and keyboard input for a grid that the control draws itself, where rows are
 * programs or lists and list rows can expand to show child rows. A double click, F2 or a typed
 * character opens the editor for a cell, which can be a combo, a text box, a boolean toggle or a
 * file dialog that replaces the row with one or more new rows. Arrow and page keys move the active
 * row, and with Ctrl or Shift they select the rows between the anchor `_initialRow` and the active
 * row. Mouse moves and drags over the header resize columns and the selector area, and a mouse up
 * selects rows and activates a cell. The handlers share `_rows`, `_selectedRows`, `_activeRow`,
 * `_activeCol` and the redraw flags, hit-test against row `yPos` and `_columnsWidth` positions,
 * and raise the optional row, list, program and selection handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinScrollBar;

using RalneVo.ClassLibraries;
using DevComponents.DotNetBar;


namespace RalneVo.ProgList.v2
{
    public partial class ProgListCtrl : UserControl
    {
        #region Event Handlers

        /// <summary>
        /// executed when the double click on a cell occurs.
        /// Activates the menu for parameters or the opendialog to select program
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_DoubleClick(object sender, EventArgs e)
        {
            // Set before any hit testing, so it is true after every double click, including one
            // that lands on the header or on no row.
            _doubleClick = true;

            string[] _aFiles;
            string _sFileName;
            // `Cursor.Position` is in screen coordinates, and `PointToClient` converts it so it
            // can be compared with row `yPos` and column `xPos`, which are in control coordinates.
            Point mousePoint = PointToClient(Cursor.Position);

            // The band from 0 to `_rowHeigth` is the header, and a double click there does
            // nothing.
            if (mousePoint.Y > _rowHeigth)
            {
                // Only on-screen rows are hit-tested, and `_lastVisRow` is exclusive.
                for (int _i = _firstVisRow; _i < _lastVisRow; _i++)
                {
                    RowData _row = (RowData)_rows[_i];
                    // A row is hit when `yPos <= Y < yPos + _rowHeigth`, so with `yPos` 40 and
                    // height 20, Y from 40 to 59 hits it. Child rows and a read-only control
                    // ignore double clicks.
                    if ((_row.yPos <= mousePoint.Y) && (_row.yPos + _rowHeigth > mousePoint.Y) && (!_row.isChild) && (!ReadOnly))
                    {
                        // When `ListInStart` is true and `_multiModule` is false, the double click
                        // is ignored. When `_multiModule` allows it, the row is still selected,
                        // but most edit branches below return early on `ListInStart`.
                        if ((!ListInStart) || (_multiModule))
                        {
                            // Clears the active-cell flags of a row that was not selected yet, so
                            // no stale cell highlight shows on it.
                            if (!_row.selected)
                            {
                                foreach (CellData item in _row.cells)
                                {
                                    item.Active = false;
                                }
                            }

                            // A double click always leaves exactly one row flagged as selected.
                            foreach (RowData rData in _rows) rData.selected = false;
                            _row.selected = true;

                            if (selectRowHandler != null) selectRowHandler(_row.isChild, _row.islist, _row);

                            // The list handler gets the row index and the full file name, and the
                            // ternary uses the parent's file when the row is a child.
                            if ((_row.islist) || (_row.isChild))
                                if (selectListHandler != null) selectListHandler(_row.index, (_row.isChild) ? _row.father.fullFileName : _row.fullFileName, _row);

                            // X between 0 and `_treeWidth` on a list row is the expand/collapse
                            // area. It toggles the row and returns without opening any editor, and
                            // the toggle is blocked while `ListInStart` is true.
                            if ((_row.islist) && (mousePoint.X > 0) && (mousePoint.X < _treeWidth))
                            {
                                if (ListInStart) return;
                                if (_row.expanded) CollapseRow(_row);
                                else ExpandRow(_row);
                                Invalidate();
                                return;
                            }

                            // X at or left of `_selectorWidth` is the row selector, so nothing
                            // beyond the selection above happens.
                            if (mousePoint.X > _selectorWidth)
                            {
                                // Fixed columns are always tested. Scrollable ones are tested only
                                // from `_firstVisibleCol` on. With 2 fixed columns and
                                // `_firstVisibleCol` 3, indices 0, 1 and from 5 up are tested, and
                                // 2 to 4 are scrolled out of view.
                                for (int i = 0; i < ColumnData.Columns.Count; i++)
                                {
                                    if ((i < ColumnData.FixedColumnsCount) || (i >= ColumnData.FixedColumnsCount + _firstVisibleCol))
                                    {
                                        ColumnData _column = ColumnData.Columns[i];
                                        ColumnWidthInfo _colWidth = _columnsWidth[i];

                                        // Columns are matched on `xPos <= X < xPos + width`, and
                                        // disabled cells never open.
                                        if ((mousePoint.X >= _colWidth.xPos) && (mousePoint.X < _colWidth.xPos + _colWidth.width) && (!_row.cells[i].disabled))
                                        {
                                            // Protected columns are skipped, except the file-name
                                            // column, which always opens its file dialog.
                                            if ((!_column.protect) || (_column.dataType == ColumnData.dttFileName))
                                            {
                                                // Boolean cells toggle in place. The cast assumes
                                                // the cell value is a `bool`.
                                                if (_column.colType == "Boolean")
                                                {
                                                    if (ListInStart) return;
                                                    _row.cells[i].value = !((bool)_row.cells[i].value);
                                                    _row.cells[i].redraw = true;

                                                    // A `DrawColKey` of -1 means there is no such
                                                    // column. Only turning an enable cell off changes
                                                    // the other cell, and turning it on leaves it as it
                                                    // is.
                                                    if (_column.dataType == ColumnData.dttEnable)
                                                        if (((bool)_row.cells[i].value == false) && (ColumnData.DrawColKey != -1))
                                                        {
                                                            _row.cells[ColumnData.DrawColKey].value = false;				// si falso deshabilitamos Dibujo
                                                            _row.cells[ColumnData.DrawColKey].redraw = true;
                                                        }

                                                    Invalidate();
                                                    Modified = true;
                                                }
                                                else if (_column.msgStart != 0)
                                                {
                                                    // A nonzero `msgStart` marks a combo column. For the
                                                    // type column with `_showFieldForm` set, the field
                                                    // form opens instead of the combo.
                                                    if (ListInStart) return;

                                                    if (_showFieldForm && _column.dataType == ColumnData.dttType)
                                                        ShowField(_row.cells[i]);
                                                    else
                                                        ActiveCombo(_row, _column, _colWidth, _row.cells[i]);
                                                }
                                                else if (_column.dataType == ColumnData.dttFileName)
                                                {
                                                    // `ShowOpenDialog` returns the chosen paths, or null
                                                    // when nothing was chosen. On null the row is kept,
                                                    // and `CheckField` and `Invalidate` still run.
                                                    if (ListInStart) return;

                                                    _aFiles = null;
                                                    _aFiles = ShowOpenDialog(_row, _row.cells[i]);
                                                    if (_aFiles != null)
                                                    {
                                                        // Each chosen file becomes its own row, in dialog
                                                        // order. A rejected file returns at once, and rows
                                                        // already added for earlier files stay in the list.
                                                        for (int j = 0; j < _aFiles.Length; j++)
                                                        {
                                                            // The value from `CompactFileName` is what gets
                                                            // tested and written into the file-name cell. The
                                                            // full dialog path goes to `HasListInside`,
                                                            // `GetTlThTsPolicyFromFileList`,
                                                            // `changeProgramHandler` and `LoadMultiBenchForRow`.
                                                            _sFileName = CompactFileName(_aFiles[j]);
                                                            if (IsList(_sFileName))
                                                            {
                                                                // A list file that itself holds lists is rejected.
                                                                if (HasListInside(_aFiles[j]))
                                                                {
                                                                    MessageBox.Show(ParentForm, "This list contains lists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                    return;
                                                                }
                                                            }
                                                            else if (PrinefenIni.GetIniStringInSection("CNCBOARD", "GenericLister", "0") != "1" && !IsProgram(_sFileName))
                                                            {
                                                                // Reached for a non-list file when the
                                                                // `GenericLister` key of the `CNCBOARD` section is
                                                                // not "1" (the default is "0") and the file does not
                                                                // pass `IsProgram`.
                                                                MessageBox.Show(ParentForm, "Unsupported File/s", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                return;
                                                            }
                                                            // Only the first file replaces the clicked row, at
                                                            // position `_i`. Later files are inserted after it
                                                            // without removing anything.
                                                            if (j == 0)
                                                            {
                                                                _rows.RemoveAt(_i);
                                                            }

                                                            // An expanded list's child rows follow it directly.
                                                            // After the list row is removed they shift down to
                                                            // `_i`, so removing `sons.Count` rows from `_i`
                                                            // drops them all.
                                                            if ((_row.islist) && (_row.expanded) && (j == 0))
                                                            {
                                                                _rows.RemoveRange(_i, _row.sons.Count);
                                                                _clear = true;
                                                            }
                                                            // Runs on every pass, after any removal and before
                                                            // `AddRow` uses `_row.index + j`.
                                                            AdjustIndex();
                                                            string[] _columnsToLoad;

                                                            // With list dimensions enabled, a list file loads
                                                            // five entries: slot 0 for the file name and slots 1
                                                            // to 4 from the list file itself. Any other file
                                                            // loads only slot 0.
                                                            if (ColumnData.EnabledListDimensions && IsList(_aFiles[j]))
                                                            {
                                                                _columnsToLoad = new string[5];

                                                                GetTlThTsPolicyFromFileList(_aFiles[j],
                                                                        out _columnsToLoad[1],
                                                                        out _columnsToLoad[2],
                                                                        out _columnsToLoad[3],
                                                                        out _columnsToLoad[4]);
                                                            }
                                                            else
                                                            {
                                                                _columnsToLoad = new string[1];
                                                            }

                                                            // Each entry is "#", then the file-name data type
                                                            // number, then "=" and the value.
                                                            _columnsToLoad[0] = "#" + ColumnData.dttFileName.ToString() + "=" + _sFileName;
                                                            // `_lockNotify` stays true only around `AddRow` and
                                                            // is cleared on both the success and the null path.
                                                            _lockNotify = true;
                                                            // File j goes to `_row.index + j`, so three files
                                                            // land at `index`, `index + 1` and `index + 2`. A
                                                            // null result skips every remaining step for that
                                                            // file.
                                                            RowData _row1 = AddRow(_row.index + j, _columnsToLoad);
                                                            if (_row1 != null)
                                                            {
                                                                // Carries the replaced row's other cell values over
                                                                // to the new row.
                                                                CopyNonProgCells(_row, _row1);
                                                                // Only after the last file, so the property list is
                                                                // rebuilt once per dialog rather than once per file.
                                                                if (j == _aFiles.Length - 1)
                                                                    FillVarRPropertyList();
                                                                _lockNotify = false;
                                                                Modified = true;

                                                                // Raised once per file with the original row's index
                                                                // and the file's full path.
                                                                if (changeProgramHandler != null) changeProgramHandler(_row.index, _aFiles[j]);
                                                                // List rows skip the multi-bench load. When the load
                                                                // returns true, the row handler is raised again for
                                                                // the new row.
                                                                if ((!_row1.islist) && LoadMultiBenchForRow(_row1, _aFiles[j]))
                                                                    if (selectRowHandler != null) selectRowHandler(_row1.isChild, _row1.islist, _row1);
                                                            }
                                                            else
                                                                _lockNotify = false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Any other column opens the text editor. While
                                                    // `ListInStart` is true, only repetition columns
                                                    // whose machine is in the end state may still be
                                                    // edited.
                                                    if (ListInStart)
                                                        if (!((IsRepetitionsCol(_column.dataType)) && (MachineIsEnd(_column.dataType)))) return;

                                                    ActiveEdit(_row, _colWidth, _row.cells[i]);
                                                }
                                                // After any cell branch, `CheckField` and a repaint
                                                // run, and the method returns so only one cell is
                                                // handled per double click.
                                                CheckField();
                                                Invalidate();
                                                return;	//only one cell opened
                                            }
                                        }
                                    }
                                }
                            }
                            // A hit on a selectable row always ends the handler here, even when
                            // the click reached no cell.
                            return;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// checks a given columnType with the machines in end state 
        /// </summary>
        /// <param name="colType">columnType (ModulesConstants)</param>
        /// <returns></returns>
        private bool MachineIsEnd(int colType)
        {
            // Maps each repetition column to a machine number from 0 to 7 and checks
            // `_machinesInEnd`. The repeater column and module 0 both check machine 0, and any
            // other column type gives false.
            switch (colType)
            {
                case ColumnData.dttRepeater:
                case ColumnData.dttMod0:
                    return _machinesInEnd.Contains(0);
                case ColumnData.dttMod1:
                    return _machinesInEnd.Contains(1);
                case ColumnData.dttMod2:
                    return _machinesInEnd.Contains(2);
                case ColumnData.dttMod3:
                    return _machinesInEnd.Contains(3);
                case ColumnData.dttMod4:
                    return _machinesInEnd.Contains(4);
                case ColumnData.dttMod5:
                    return _machinesInEnd.Contains(5);
                case ColumnData.dttMod6:
                    return _machinesInEnd.Contains(6);
                case ColumnData.dttMod7:
                    return _machinesInEnd.Contains(7);
                default:
                    break;
            }
            return false;
        }
        private bool IsRepetitionsCol(int colType)
        {
            // True for the same nine column types that `MachineIsEnd` maps. The double-click
            // handler needs both to be true to allow an edit while `ListInStart` is set.
            switch (colType)
            {
                case ColumnData.dttRepeater:
                case ColumnData.dttMod0:
                case ColumnData.dttMod1:
                case ColumnData.dttMod2:
                case ColumnData.dttMod3:
                case ColumnData.dttMod4:
                case ColumnData.dttMod5:
                case ColumnData.dttMod6:
                case ColumnData.dttMod7:
                    return true;
                default:
                    break;

            }
            return false;
        }
        /// <summary>
        /// controls keyboard movements
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_KeyDown(object sender, KeyEventArgs e)
        {
            // Collects whether the keys moved or reselected rows, so `selectionChangesHandler` is
            // raised once at the end. The key blocks below are separate `if`s, so one key event
            // can run more than one of them.
            bool _rowChanged = false;

            #region Copy

            // The clipboard shortcuts fire on key down whatever else is pressed along with Ctrl.
            if ((e.KeyCode == Keys.C) && (e.Control))
            {
                CopyRows();
            }

            #endregion
            #region Cut

            if ((e.KeyCode == Keys.X) && (e.Control))
            {
                CutRows();
            }

            #endregion
            #region Paste

            if ((e.KeyCode == Keys.V) && (e.Control))
            {
                PasteRows();
            }

            #endregion

            #region Arrow down
            if (e.KeyCode == Keys.Down)	// recorrido hacia abajo
            {
                // Ctrl or Shift with Down moves the active row by one and rebuilds the selection
                // as the inclusive range between the anchor `_initialRow` and the active row. With
                // anchor 3 and the active row going from 5 to 6, rows 3 to 6 end up selected. With
                // no anchor (-1), the old selection is still cleared but nothing is selected.
                if (e.Control || e.Shift)
                {
                    // On the last row nothing moves, but the control still repaints.
                    if (_activeRow < _rows.Count - 1)
                    {
                        foreach (RowData rData in _selectedRows)
                        {
                            rData.selected = false;
                            rData.redraw = true;
                        }
                        _selectedRows.Clear();
                        _activeRow++;
                        if (_initialRow != -1)
                        {
                            if (_initialRow < _activeRow)
                            {
                                for (int i = _initialRow; i <= _activeRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                            else
                            {
                                for (int i = _activeRow; i <= _initialRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                        }

                        // The active-cell highlight follows to the new row in the same column, and
                        // with `_activeCol` at -1 no cell is highlighted.
                        RowData _row = (RowData)_rows[_activeRow];
                        foreach (CellData item in _row.cells)
                        {
                            item.Active = false;
                        }
                        if (_activeCol >= 0) _row.cells[_activeCol].Active = true;
                        _row.redraw = true;

                        // Scrolls once the active row enters the last two visible rows. With
                        // visible rows 10 to 30 and the active row at 29, the value asked for is
                        // 29 - 30 + 10 + 2 = 11, one row further down, and `ArrangeScrollValue`
                        // turns it into the value set on the bar.
                        if ((_lastVisRow - 2 < _activeRow) && (_activeRow < _rows.Count - 1))
                        {
                            vScrollBar1.Value = ArrangeScrollValue(_activeRow - _lastVisRow + _firstVisRow + 2, vScrollBar1);
                            _redraw = true;
                        }
                    }
                    _redraw = true;
                    Invalidate();
                }
            }
            // Plain Down is left to `GridKeyDown`. `_rowChanged` is set unconditionally, so the
            // selection handler fires even when the row could not move.
            if (e.KeyCode == Keys.Down && (!e.Control && !e.Shift))
            {
                GridKeyDown();
                _redraw = true;
                _rowChanged = true;
                Invalidate();
            }
            #endregion
            #region Arrow up

            if (e.KeyCode == Keys.Up)	// recorrido haciaarriba
            {
                // The Up counterpart of the Ctrl/Shift-Down range selection, with the same anchor
                // rule.
                if (e.Control || e.Shift)
                {
                    // On row 0 nothing moves, but the control still repaints.
                    if (_activeRow > 0)
                    {
                        foreach (RowData rData in _selectedRows)
                        {
                            rData.selected = false;
                            rData.redraw = true;
                        }
                        _selectedRows.Clear();
                        _activeRow--;
                        if (_initialRow != -1)
                        {
                            if (_initialRow < _activeRow)
                            {
                                for (int i = _initialRow; i <= _activeRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                            else
                            {
                                for (int i = _activeRow; i <= _initialRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                        }
                        RowData _row = (RowData)(_rows[_activeRow]);
                        foreach (CellData item in _row.cells)
                        {
                            item.Active = false;
                        }
                        if (_activeCol >= 0) _row.cells[_activeCol].Active = true;
                        _row.redraw = true;
                        // Once the active row moves above the first visible row, it is scrolled to
                        // the top of the view.
                        if (_firstVisRow > _activeRow)
                        {
                            vScrollBar1.Value = ArrangeScrollValue(_activeRow, vScrollBar1);
                            _redraw = true;
                        }
                    }
                    _redraw = true;
                    Invalidate();
                }
            }
            // Plain Up is left to `GridKeyUp` and, like plain Down, always counts as a row change.
            if (e.KeyCode == Keys.Up && (!e.Control && !e.Shift))
            {
                GridKeyUp();
                _redraw = true;
                _rowChanged = true;
                Invalidate();
            }
            #endregion
            #region Arrow left

            // The Left, Right, Home and End blocks delegate to the grid helpers and do not set
            // `_rowChanged`, so they never raise `selectionChangesHandler`.
            if (e.KeyCode == Keys.Left)
            {
                GridKeyLeft();
                _redraw = true;
                Invalidate();
            }
            #endregion
            #region Arrow right

            if (e.KeyCode == Keys.Right)
            {
                GridKeyRight();
                _redraw = true;
                Invalidate();
            }

            #endregion
            #region Home

            if (e.KeyCode == Keys.Home && !e.Control)
            {
                GridKeyHome();
                _redraw = true;
                Invalidate();
            }

            #endregion
            #region End

            if (e.KeyCode == Keys.End && !e.Control)
            {
                GridKeyEnd();
                _redraw = true;
                Invalidate();
            }

            #endregion
            #region Ctrl Home

            // Ctrl+Home and Ctrl+End are told apart from plain Home and End only by the Control
            // flag checked in each block.
            if (e.KeyCode == Keys.Home && e.Control)
            {
                GridCtrlHome();
                _redraw = true;
                Invalidate();
            }

            #endregion
            #region Ctrl End

            if (e.KeyCode == Keys.End && e.Control)
            {
                GridCtrlEnd();
                _redraw = true;
                Invalidate();
            }

            #endregion
            #region F2

            // F2 acts on the active cell, like a double click, but only when the list is not in
            // start state, the control is not read-only and a column is active.
            if ((e.KeyCode == Keys.F2) && (ListInStart == false) && !ReadOnly && _activeCol != -1)
            {
                string[] _aFiles = new string[1];
                RowData _row = (RowData)(_rows[_activeRow]);
                _row.redraw = true;
                // Stays true for the whole F2 block and is cleared at its end.
                _F2KeyPressed = true;

                // Saves the field cell's tag minus one and its value text before any editor opens,
                // so the values from before the edit are kept. A `FieldColKey` or `MirrorColKey`
                // of -1 means that column does not exist.
                if (ColumnData.FieldColKey != -1)
                {
                    _fieldTagBackUp = (int)_row.cells[ColumnData.FieldColKey].tag - 1;
                    _fieldValueBackUp = _row.cells[ColumnData.FieldColKey].value.ToString();
                }

                if (ColumnData.MirrorColKey != -1)
                    _mirrorValueBackUp = Convert.ToBoolean(_row.cells[ColumnData.MirrorColKey].value);

                // On child rows F2 only stores the backups and raises the program handler.
                if (!_row.isChild)
                {
                    CellData _cell = _row.cells[_activeCol];

                    if ((!_cell.column.protect) || (_cell.column.dataType == ColumnData.dttFileName))
                    {
                        // Flips the active boolean cell directly.
                        if (_cell.column.colType == "Boolean")
                        {
                            _cell.value = !((bool)_cell.value);
                            Invalidate();
                            Modified = true;
                        }
                        else if (_cell.column.msgStart != 0)
                        {
                            // When the type column uses the field form, F2 opens nothing for it.
                            if (!_showFieldForm || _cell.column.dataType != ColumnData.dttType)
                                ActiveCombo(_row, _cell.column, _columnsWidth[_activeCol], _cell);
                        }
                        else if (_cell.column.dataType == ColumnData.dttFileName)
                        {
                            // F2 on the file-name cell reloads the file already named in the cell
                            // instead of showing a dialog, and an empty cell does nothing.
                            if ((string)_cell.value != "")
                            {
                                // Uses the same "#", data type number, "=" and value entry format
                                // as the double click.
                                _aFiles[0] = "#" + ColumnData.dttFileName.ToString() + "=" + (string)_cell.value;

                                _rows.RemoveRange(_activeRow, _row.expanded ? _row.sons.Count + 1 : 1);	// aunque el programa no fuera lista, borrar siempre los hijos
                                if (_row.islist)
                                    _clear = true;

                                // The new row is read back from `_rows[_activeRow]`, so the first
                                // argument to `AddRow` here is one above the list position it
                                // fills.
                                AddRow(_activeRow + 1, _aFiles);

                                // The row is read back by position rather than by the return value
                                // of `AddRow`.
                                RowData _newRow = (RowData)_rows[_activeRow];
                                CopyNonProgCells(_row, _newRow);

                                if (_activeCol >= 0)
                                    _newRow.cells[_activeCol].Active = true;

                                // The reloaded row becomes the selected and active row and is
                                // added to `_selectedRows`.
                                _newRow.selected = true;
                                _newRow.redraw = true;
                                _selectedRows.Add(_newRow);
                                _rowChanged = true;
                                Modified = true;
                                FillVarRPropertyList();

                                // Uses the same multi-bench rule as the double click: list rows
                                // are skipped, and a true result raises the row handler again.
                                if ((!_newRow.islist) && LoadMultiBenchForRow(_newRow, _newRow.fullFileName))
                                    if (selectRowHandler != null) selectRowHandler(_newRow.isChild, _newRow.islist, _newRow);
                            }
                        }
                        else
                            ActiveEdit(_row, _columnsWidth[_activeCol], _cell);
                        CheckField();
                        Invalidate();
                    }
                }
                // Raised for every F2 that passes the first check, with the one-based row number
                // and an empty file name, even when nothing was edited or the row is a child.
                if (changeProgramHandler != null) changeProgramHandler(_activeRow + 1, String.Empty);
                _F2KeyPressed = false;
            }

            #endregion
            #region Space

            // Space only flips an unprotected boolean cell on a non-child row, and each index is
            // range-checked before use.
            if ((e.KeyCode == Keys.Space) && (_rows.Count > 0) && (_activeRow >= 0) && (_activeRow < _rows.Count))
            {
                RowData _row = (RowData)(_rows[_activeRow]);
                _row.redraw = true;
                if ((!_row.isChild) && (_activeCol >= 0) && (_activeCol < _row.cells.Length))
                {
                    CellData _cell = _row.cells[_activeCol];
                    if ((!_cell.column.protect) && (_cell.column.colType == "Boolean"))
                    {
                        _cell.value = !((bool)_cell.value);
                        Modified = true;
                        Invalidate();
                    }
                }
            }

            #endregion
            #region Page Down

            // Plain Page Down is left to `GridPageDown` and does not set `_rowChanged`.
            if (e.KeyCode == Keys.Next && (!e.Control && !e.Shift))
            {
                GridPageDown();
                _redraw = true;
                Invalidate();
            }
            if (e.KeyCode == Keys.Next)
            {
                if (e.Control || e.Shift)//se incluye shift
                {
                    // The active row moves by one visible page, `_lastVisRow - _firstVisRow`, and
                    // stops at the last row. With 100 rows, visible rows 10 to 30 and the active
                    // row at 85, 85 + 20 = 105 is out of range, so the active row becomes 99.
                    if (_activeRow < _rows.Count - 1)
                    {
                        foreach (RowData rData in _selectedRows)
                        {
                            rData.selected = false;
                            rData.redraw = true;
                        }
                        _selectedRows.Clear();

                        if (_activeRow + _lastVisRow - _firstVisRow < _rows.Count)
                            _activeRow = _activeRow + _lastVisRow - _firstVisRow;
                        else
                            _activeRow = _rows.Count - 1;

                        // Reselects the inclusive range between the anchor and the new active row,
                        // as the arrow keys do.
                        if (_initialRow != -1)
                        {
                            if (_initialRow < _activeRow)
                            {
                                for (int i = _initialRow; i <= _activeRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                            else
                            {
                                for (int i = _activeRow; i <= _initialRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                        }

                        RowData _row = (RowData)_rows[_activeRow];
                        foreach (CellData item in _row.cells)
                        {
                            item.Active = false;
                        }
                        if (_activeCol >= 0) _row.cells[_activeCol].Active = true;
                        _row.redraw = true;

                        // Uses the same last-two-rows scroll rule as Ctrl/Shift-Down.
                        if ((_lastVisRow - 2 < _activeRow) && (_activeRow < _rows.Count - 1))
                        {
                            vScrollBar1.Value = ArrangeScrollValue(_activeRow - _lastVisRow + _firstVisRow + 2, vScrollBar1);
                            _redraw = true;
                        }
                    }
                    _redraw = true;
                    Invalidate();
                }
            }

            #endregion
            #region Page Up

            // Plain Page Up is left to `GridPageUp` and does not set `_rowChanged`.
            if (e.KeyCode == Keys.Prior && (!e.Control && !e.Shift))
            {
                GridPageUp();
                _redraw = true;
                Invalidate();
            }
            if (e.KeyCode == Keys.Prior)
            {
                if (e.Control || e.Shift)//se incluye shift
                {
                    if (_activeRow > 0)
                    {
                        foreach (RowData rData in _selectedRows)
                        {
                            rData.selected = false;
                            rData.redraw = true;
                        }
                        _selectedRows.Clear();

                        // Moves up one visible page and stops at row 0. With a page of 20 and the
                        // active row at 15, 15 - 20 is negative, so the active row becomes 0.
                        if (_activeRow - (_lastVisRow - _firstVisRow) >= 0)
                            _activeRow -= (_lastVisRow - _firstVisRow);
                        else
                            _activeRow = 0;

                        if (_initialRow != -1)
                        {
                            if (_initialRow < _activeRow)
                            {
                                for (int i = _initialRow; i <= _activeRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                            else
                            {
                                for (int i = _activeRow; i <= _initialRow; i++)
                                {
                                    RowData row = (RowData)_rows[i];
                                    row.selected = true;
                                    row.redraw = true;
                                    _selectedRows.Add(row);
                                    _rowChanged = true;
                                }
                            }
                        }

                        RowData _row = (RowData)(_rows[_activeRow]);
                        foreach (CellData item in _row.cells)
                        {
                            item.Active = false;
                        }
                        if (_activeCol >= 0) _row.cells[_activeCol].Active = true;
                        _row.redraw = true;
                        // Scrolls the active row to the top once it moves above the view.
                        if (_firstVisRow > _activeRow)
                        {
                            vScrollBar1.Value = ArrangeScrollValue(_activeRow, vScrollBar1);
                            _redraw = true;
                        }
                    }
                    _redraw = true;
                    Invalidate();
                }
            }

            // A single notification covers every selection change this key made.
            if ((_rowChanged) && (selectionChangesHandler != null)) selectionChangesHandler();

            #endregion
        }
        /// <summary>
        /// performs the edition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits and the minus sign start an edit by typing.
            if (Char.IsLetterOrDigit(e.KeyChar) || (e.KeyChar == '-'))
            {
                if (!ReadOnly && !ListInStart)
                {
                    if (_activeRow != -1)
                    {
                        RowData _row = (RowData)(_rows[_activeRow]);
                        _row.redraw = true;

                        if (!_row.isChild)
                        {
                            if (_activeCol != -1)
                            {
                                // `_activeCol` is trusted here to index `cells`, since only -1 is
                                // excluded.
                                CellData _cell = _row.cells[_activeCol];

                                if (!_cell.column.protect)
                                {
                                    if (!_cell.disabled)
                                    {
                                        // File-name, combo and boolean cells never open the text
                                        // editor from typing, but the control still repaints for
                                        // any enabled, unprotected cell.
                                        if (_cell.column.dataType != ColumnData.dttFileName)
                                        {
                                            if (_cell.column.msgStart == 0)
                                                if (_cell.column.colType != "Boolean")
                                                {
                                                    ActiveEdit(_row, _columnsWidth[_activeCol], _cell);
                                                    // The typed character replaces the cell's old text
                                                    // rather than being added to it.
                                                    _editorTB.Text = new string(e.KeyChar, 1);
                                                    _editorTB.SelectionLength = 0;
                                                    // Puts the caret after the character with nothing
                                                    // selected, so later keystrokes add to it.
                                                    _editorTB.SelectionStart = _editorTB.Text.Length;
                                                }
                                        }
                                        Invalidate();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// executed wan the control losses the focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// ends the edition of the cell and closes editors when the mousedown is done out of the selected cell 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_MouseDown(object sender, MouseEventArgs e)
        {
            // A press outside an open editor's bounds ends that edit, and the combo counts as open
            // only when its `Left` is above 0. The edges are inclusive, so a press exactly on
            // `Right` or `Bottom` counts as inside.
            if (_editorCB.Visible && _editorCB.Left > 0)
                if ((e.X < _editorCB.Left) || (e.X > _editorCB.Right) || (e.Y < _editorCB.Top) || (e.Y > _editorCB.Bottom))
                {
                    EditorCBEndEdit();
                }
            if (_editorTB.Visible)
                if ((e.X < _editorTB.Left) || (e.X > _editorTB.Right) || (e.Y < _editorTB.Top) || (e.Y > _editorTB.Bottom))
                {
                    EditorTBEndEdit();
                }
        }

        /// <summary>
        /// controls the mouse movements
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_MouseMove(object sender, MouseEventArgs e)
        {
            // Without the left button the move only hovers: over the header it picks the cursor
            // and the boundary a drag would resize, and over the rows it handles tooltips. With
            // the left button held, the drag resizes.
            if (e.Button != MouseButtons.Left)
            {
                if (e.Y < _rowHeigth)
                {
                    // Within one pixel either side of `_selectorWidth`, the selector edge becomes
                    // the one to drag, and column edges are not checked.
                    if ((e.X > _selectorWidth - 1) && (e.X <= _selectorWidth + 1))
                    {
                        Cursor = Cursors.VSplit;
                        _changingSelector = true;
                        return;
                    }
                    Cursor = Cursors.Default;
                    _changingSelector = false;

                    // Each visible column's right edge, `xPos + width`, takes a one-pixel margin
                    // either side. A column with `xPos` 100 and width 50 catches X from 149 to
                    // 151.
                    for (int i = 0; i < _columnsWidth.Count; i++)
                    {
                        if ((i < ColumnData.FixedColumnsCount) || (i >= ColumnData.FixedColumnsCount + _firstVisibleCol))
                        {
                            ColumnWidthInfo _colWidth = _columnsWidth[i];
                            if ((e.X >= _colWidth.xPos + _colWidth.width - 1) && (e.X <= _colWidth.xPos + _colWidth.width + 1))
                            {
                                Cursor = Cursors.VSplit;
                                _changingCol = _colWidth;
                                return;
                            }
                            Cursor = Cursors.Default;
                            _changingCol = null;

                            // The scan stops at the first column that reaches past the control's
                            // width, since any further columns are off screen.
                            if (_colWidth.xPos + _colWidth.width > Width)
                                break;
                        }
                    }
                }
                else
                {
                    // Below the header the resize state is reset, so pressing there cannot start a
                    // resize.
                    Cursor = Cursors.Default;
                    _changingCol = null;

                    if (ColumnData.EnabledListDimensions && !ListInStart)
                    {
                        RowData rData = GetRowOnPosition(e.Y);
                        if (rData != null)
                        {
                            // `_lastCellActivated` keeps the tooltip from being re-activated on
                            // every move inside the same cell. Leaving all cells, or all rows,
                            // clears it, so coming back shows the tooltip again.
                            CellData cData = GetCellOnPosition(rData, e.X);
                            if (cData == null)
                                _lastCellActivated = null;
                            if ((cData != null) && (!cData.Equals(_lastCellActivated)))
                            {
                                _lastCellActivated = cData;
                                ActiveToolTipCell(cData, _columnsWidth[cData.col].xPos, rData.yPos);
                            }
                        }
                        else
                            _lastCellActivated = null;
                    }
                }
            }
            else
            {
                // A drag resizes only when the hover code has already set the `VSplit` cursor.
                if (Cursor == Cursors.VSplit)
                {
                    if (_changingCol != null)
                    {
                        // A column is never narrower than 4 pixels. With `xPos` 200 and X at 202,
                        // the width becomes 4, not 2.
                        if (e.X - _changingCol.xPos < 4)
                        {
                            _changingCol.width = 4;
                        }
                        else
                        {
                            _changingCol.width = e.X - _changingCol.xPos;
                        }

                        // Recomputes column positions from the resized column, and the selector
                        // drag below passes -1 for this.
                        AdjustColumnPosition(_changingCol.index);

                        // The total width of the fixed columns is summed again, since the resized
                        // column may be one of them.
                        _fixedWidth = 0;
                        for (int i = 0; i < ColumnData.FixedColumnsCount; i++)
                            _fixedWidth += _columnsWidth[i].width;

                        // When the drag goes left of the column's start, the cursor is moved back
                        // to 7 pixels right of that start, near the 4-pixel minimum edge.
                        if (e.X < _changingCol.xPos)
                            Cursor.Position = new Point(PointToScreen(new Point(_changingCol.xPos + 7, 0)).X, Cursor.Position.Y);
                            
                    }
                    else if (_changingSelector)
                    {
                        // The selector width follows the mouse but never drops below
                        // `MIN_HEADER_WIDTH`. Dragging below it moves the cursor to 7 pixels past
                        // the limit.
                        _selectorWidth = e.X;
                        if (_selectorWidth < MIN_HEADER_WIDTH)
                            _selectorWidth = MIN_HEADER_WIDTH;

                        if (e.X < _selectorWidth)
                            Cursor.Position = new Point(PointToScreen(new Point(_selectorWidth + 7, 0)).X, Cursor.Position.Y);
                        
                        AdjustColumnPosition(-1);
                    }
                    _redraw = true;
                    Invalidate();
                }
            }


        }


        /// <summary>
        /// selects rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgList_MouseUp(object sender, MouseEventArgs e)
        {
            // `kk` and `ii` keep the active column and row from before the click, so the final
            // notification fires only when one of them changed.
            Cursor = Cursors.Default;
            int kk = _activeCol;
            int ii = _activeRow;
            bool keepsending = false;
            
            // Releasing the button ends any column or selector resize.
            _changingCol = null;
            _changingSelector = false;

            if (e.Y > _rowHeigth)
            {

                // The same visible-row range as the double click, with an extra stop at the end of
                // `_rows`.
                for (int i = _firstVisRow; i < _lastVisRow; i++)
                {
                    if (i >= _rows.Count)
                    {
                        break;
                    }
                    
                    RowData _row = (RowData)_rows[i];

                    if (_row.yPos <= e.Y && e.Y < _row.yPos + _rowHeigth)
                    {
                        // A row that was not selected loses any leftover active-cell flags.
                        if (!_row.selected)
                        {
                            foreach (CellData item in _row.cells)
                            {
                                item.Active = false;
                            }
                        }

                        // Without Ctrl every row is deselected and `_selectedRows` is emptied.
                        // With Ctrl the existing selection stays, so clicks add or toggle rows.
                        if ((ModifierKeys & Keys.Control) != Keys.Control)
                        {
                            foreach (RowData rData in _rows)
                            {
                                rData.selected = false;
                                rData.redraw = true;
                            }
                            _selectedRows.Clear();
                        }

                        // Shift adds the rows between the anchor and the clicked row, but not the
                        // clicked row itself, which is added further down. With anchor 2 and a
                        // click on row 5, rows 2 to 4 are added; with anchor 7 and a click on row
                        // 4, rows 5 to 7 are added.
                        if ((ModifierKeys & Keys.Shift) == Keys.Shift && _activeRow != -1)
                        {
                            if (_initialRow > i)
                            {
                                for (int j = i + 1; j <= _initialRow; j++)
                                {
                                    _selectedRows.Add(_rows[j]);
                                    RowData row = (RowData)_rows[j];
                                    row.selected = true;
                                    row.redraw = true;
                                    keepsending = true;
                                }
                            }
                            else
                            {
                                for (int j = _initialRow; j < i; j++)
                                {
                                    _selectedRows.Add(_rows[j]);
                                    RowData row = (RowData)_rows[j];
                                    row.selected = true;
                                    row.redraw = true;
                                    keepsending = true;
                                }
                            }
                        }

                        // The clicked row can still be selected here only with Ctrl held, since
                        // every other path just cleared the selection and the Shift range leaves
                        // out the clicked row. That click deselects the row, notifies and returns,
                        // keeping the active row and the anchor.
                        if (_row.selected)
                        {
                            _row.selected = false;
                            _row.redraw = true;
                            foreach (CellData item in _row.cells)
                            {
                                item.Active = false;
                            }
                            _selectedRows.Remove(_row);
                            Invalidate();
                            keepsending = true;

                            if (keepsending && selectionChangesHandler != null)
                                selectionChangesHandler();

                            return;
                        }

                        // A full redraw is asked for when the clicked row is the only one
                        // selected.
                        if (_selectedRows.Count == 0) _redraw = true;

                        _row.selected = true;
                        _row.redraw = true;

                        // The row handler fires when no row data is active yet, or when a
                        // different row than the active one is clicked.
                        if ((_activeRowData == null) || ((_activeRow != -1) && _activeRow != i))
                        {
                            _activeRowData = _row;
                            if (selectRowHandler != null) selectRowHandler(_row.isChild, _row.islist, _row);
                        }

                        if ((_row.islist) || (_row.isChild))
                            if (selectListHandler != null) selectListHandler(_row.index, (_row.isChild) ? _row.father.fullFileName : _row.fullFileName, _row);

                        _selectedRows.Add(_row);
                        keepsending = true;

                        // The clicked row becomes active, and the anchor moves with it unless
                        // Shift is held, so repeated shift-clicks extend from the same anchor.
                        _activeRow = i;
                        if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                            _initialRow = i;

                        // A click in the tree area of a list row toggles it, fits the scroll bar
                        // to the new row count and returns before any cell is activated.
                        if (e.X > 0 && e.X < _treeWidth && _row.islist)
                        {
                            if (_row.expanded) CollapseRow(_row);
                            else ExpandRow(_row);
                            _drawIndex = i;

                            // The bar is shown only when all rows plus two would overflow the
                            // height: 30 rows of 20 pixels give 640, above a 600-pixel control.
                            // The value keeps the toggled row in view but never goes past `Maximum
                            // - LargeChange`.
                            if ((_rows.Count + 2) * _rowHeigth > Height)
                            {
                                vScrollBar1.Visible = true;
                                vScrollBar1.Maximum = _rows.Count;
                                if (_drawIndex > vScrollBar1.Maximum - vScrollBar1.LargeChange)
                                    vScrollBar1.Value = vScrollBar1.Maximum - vScrollBar1.LargeChange;
                                else
                                    vScrollBar1.Value = ArrangeScrollValue(_drawIndex, vScrollBar1);
                            }
                            else
                            {
                                vScrollBar1.Visible = false;
                                vScrollBar1.Value = vScrollBar1.Minimum;
                            }
                            _redraw = true;
                            Invalidate();
                            return;
                        }

                        // A click left of the first column, in the selector area, leaves no active
                        // column.
                        if ((ColumnData.FixedColumnsCount > 0) && (e.X < _columnsWidth[0].xPos))
                        {
                            _activeCol = -1;
                            foreach (CellData item in _row.cells)
                            {
                                item.Active = false;
                            }
                        }

                        // Every visible column's header is updated, whatever X is.
                        for (int j = 0; j < ColumnData.Columns.Count; j++)
                        {
                            if ((j < ColumnData.FixedColumnsCount) || (j >= ColumnData.FixedColumnsCount + _firstVisibleCol))
                            {
                                ColumnData _column = ColumnData.Columns[j];
                                ColumnWidthInfo _colWidth = _columnsWidth[j];

                                // Variable columns show the selected row's own cell header, and
                                // the plain caption otherwise. With list dimensions on, the
                                // length, height, depth and file-comment columns show the cell
                                // header only for a selected list row.
                                if (_column.dataType == ColumnData.dttVariable)
                                    _colWidth.header = _row.selected ? _row.cells[j].header : _column.Caption;

                                if (ColumnData.EnabledListDimensions)
                                    if ((_column.dataType == ColumnData.dttLength) || (_column.dataType == ColumnData.dttHeight) || (_column.dataType == ColumnData.dttDepth) || (_column.dataType == ColumnData.dttFileComment))
                                        _colWidth.header = (_row.selected && _row.islist) ? _row.cells[j].header : _column.Caption;

                                // The column under X becomes the active column. Both branches
                                // activate the cell, and only an editable cell in a combo column
                                // also opens its combo on this single click, unless it is the type
                                // column shown through the field form.
                                if ((e.X >= _colWidth.xPos) && (e.X < _colWidth.xPos + _colWidth.width))
                                {
                                    if (!_row.isChild && !_row.cells[j].disabled && !ListInStart && !_row.cells[j].column.protect)
                                    {
                                        if (_column.msgStart != 0)
                                            if (!_showFieldForm || _column.dataType != ColumnData.dttType)
                                                ActiveCombo(_row, _column, _colWidth, _row.cells[j]);
                                        foreach (CellData item in _row.cells)
                                        {
                                            item.Active = false;
                                        }
                                        _row.cells[j].Active = true;
                                        _activeCol = j;
                                        _redraw = true;
                                    }
                                    else
                                    {
                                        foreach (CellData item in _row.cells)
                                        {
                                            item.Active = false;
                                        }
                                        _row.cells[j].Active = true;
                                        _activeCol = j;
                                        _redraw = true;
                                    }
                                }
                            }
                        }
                        // `CheckField` and the repaint run after every row hit that gets past the
                        // early returns.
                        CheckField();
                        Invalidate();

                        // A click that leaves no active column, with exactly one plain program row
                        // selected, is passed on to `MenageMouseButtonsRight` with the row and the
                        // mouse event.
                        if (_row != null && _activeCol == -1 && _activeRow >= 0 && _selectedRows.Count == 1 && !_row.islist && !_row.isChild)
                            MenageMouseButtonsRight(_row, e);

                        // Rows do not overlap, so the scan ends at the first hit.
                        break;
                    }
                }
            }
            // The selection handler fires only when something was selected and the active cell or
            // row actually moved.
            if (keepsending && selectionChangesHandler != null)
            {
                //si realmente ha cambiado el cell o el row
                if (kk != _activeCol || ii != _activeRow)
                    selectionChangesHandler();
            }
            // Runs after every mouse up, including releases over the header.
            AdjustLeftColumnPosition();
        }

        #endregion
    }
}
