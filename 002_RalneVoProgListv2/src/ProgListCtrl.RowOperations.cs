/*
 * Keeps the program list inside ProgListCtrl and works on its rows: it marks the end row, follows
 * the row the executor is running, exports a row's values and variables, and edits rows through
 * insert, delete, clipboard text copy and paste, and cell reads and writes. All rows, children
 * included, sit in the flat _rows list, while top-level rows are also held in _level1Rows. Row
 * numbers passed in from outside are 1-based positions among top-level rows, and each one is
 * mapped to a _rows slot through the row's genIndex. The executor calls SetExecRow first, which
 * stops _timer and sets _exeRow, and then calls GetExecRowInfo and StartTimer. Most changes set
 * _redraw and then call Invalidate so the control repaints.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using RalneVo.ClassLibraries;
using RalneVo.WorkBed.v2;

namespace RalneVo.ProgList.v2
{
    public partial class ProgListCtrl : UserControl
    {
        /// <summary>
        /// Toggles the end list position on the active row
        /// </summary>
        /// <returns>true if end list position is properly masked to on/off.</returns>
        public bool ToggleEndLine()
        {
            // With no active row nothing changes and false is returned.
            if (_activeRow != -1)
            {
                RowData row = (RowData)(_rows[_activeRow]);
                // Only rows at or after _startRow can take the end mark. When _startRow is -1,
                // every index passes this test, so an end can be set even with no start row.
                if (row.index >= _startRow)
                {
                    // A top-level row takes the mark itself, while a child row passes it to its
                    // father. The end mark therefore always sits on a level-1 row.
                    if (!row.isChild)
                    {
                        if (!row.end)
                        {
                            // Clearing end on every level-1 row before setting it keeps at most
                            // one end mark, which matches the single value held in _endRow.
                            foreach (RowData child in _level1Rows)
                            {
                                child.end = false;
                            }
                            row.end = true;
                            // _endRow holds the index of the marked row. ResetExecutedValues and
                            // ResetExecutedInnerValues read it to set the upper bound of the rows
                            // they reset.
                            _endRow = row.index;
                        }
                        else
                        {
                            // Toggling a row that already has the mark removes it, and -1 in
                            // _endRow means there is no end row.
                            row.end = false;
                            _endRow = -1;
                        }
                        _redraw = true;
                        Invalidate();
                        return true;
                    }
                    else
                    {
                        // Same toggle as above, done on the father of the active child row, so a
                        // child's own end flag is never touched.
                        if (!row.father.end)
                        {
                            foreach (RowData child in _level1Rows)
                            {
                                child.end = false;
                            }
                            row.father.end = true;
                            _endRow = row.father.index;
                        }
                        else
                        {
                            row.father.end = false;
                            _endRow = -1;
                        }
                        _redraw = true;
                        Invalidate();
                        return true;
                    }
                }
            }
            // Reached when there is no active row or the active row lies before the start row.
            return false;
        }

        /// <summary>
        /// Changes the custom back and fore colors of a lister row.
        /// </summary>
        /// <param name="row">Index of the row whose colors are to be changed (this index begins in 1).</param>
        /// <param name="bkColor">New background color for the specified row.</param>
        /// <param name="foColor">New fore color for the specified row.</param>
        public bool SetRowColor(long row, Color bkColor, Color foColor)
        {
            int listRepetitionsCurrent;
            // FindExeRow maps the 1-based row number to its RowData and returns null when there is
            // none. The repetition count it also returns is not used for colouring.
            RowData exeRow = FindExeRow(row, out listRepetitionsCurrent, false);
            if (exeRow != null)
            {
                _redraw = true;
                // customColor makes the painter use the colour pair stored on the row.
                // ResetRowColor turns the flag off again without clearing the stored colours.
                exeRow.customColor = true;
                exeRow.customBackColor = bkColor;
                exeRow.customForeColor = foColor;
                // The row's redraw flag marks this one row for repainting, while _redraw marks the
                // whole control.
                exeRow.redraw = true;
                Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the custom back and fore colors of a lister row.
        /// </summary>
        /// <param name="row">Index of the row whose colors are to be reset (this index begins in 1).</param>
        public bool ResetRowColor(long row)
        {
            int listRepetitionsCurrent;
            RowData exeRow = FindExeRow(row, out listRepetitionsCurrent, false);
            if (exeRow != null)
            {
                _redraw = true;
                // The stored colours stay on the row but are ignored once customColor is false.
                // SetRowColor overwrites them the next time it runs.
                exeRow.customColor = false;
                exeRow.redraw = true;
                Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets all lister rows.
        /// </summary>
        public void ResetRowsColor()
        {
            // Records whether any row actually had a custom colour, so the control repaints only
            // when something changed. Child rows are included because _rows holds them too.
            bool redraw = false;
            foreach (RowData currentRow in _rows)
            {
                if (currentRow.customColor)
                {
                    redraw = true;
                    currentRow.redraw = true;
                    currentRow.customColor = false;
                }
            }
            if (redraw)
            {
                _redraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Informs to the ProgListCtrl which row is being executed.
        /// </summary>
        /// <param name="Row">The row number being executed.</param>
        /// <param name="child">boolean to denote if the row is being executed inside a "sublist" (lower level 1).</param>
        /// <param name="listName">The name of the list.</param>
        /// <param name="exeRow">A reference the the object that has the row itself.</param>
        /// <returns></returns>
        public bool SetExecRow(long nRow, out bool child, out string listName, out RowData exeRow)
        {
            // These defaults are what the caller receives when no row matches nRow.
            child = false;
            listName = "";
            // The execution timer is stopped on every call. StartTimer must be called after
            // SetExecRow to start timing the new row.
            _timer.Stop();
            int listRepetitionsCurrent;
            bool arrangeResetExec;

            // This overload of FindExeRow also returns arrangeResetExec. When it is true, the
            // first enabled child of a sublist resets that sublist's executed counts further down.
            exeRow = FindExeRow(nRow, out listRepetitionsCurrent, false, out arrangeResetExec);
            // The previously executed row and its father lose their executed mark before the new
            // row is marked, so at most one row shows as running.
            if (_exeRow!=null)
            {
                _exeRow.executed = false;
                _exeRow.redraw = true;
                if (_exeRow.isChild)
                {
                    _exeRow.father.executed = false;
                    // A father that was expanded only for execution (toBeClosed) is collapsed once
                    // execution leaves it, that is, when no row was found or the new row has a
                    // different father. The comparison is by reference, so the next row of the
                    // same sublist keeps it open.
                    if (_exeRow.father.toBeClosed && (exeRow == null || (object)_exeRow.father != (object)exeRow.father))
                    {
                        CollapseRow(_exeRow.father);
                        _exeRow.father.toBeClosed = false;
                    }
                }
            }

            if (exeRow != null)
            {
                // The found row is marked executed here; when it is a child, its father is marked
                // as well further down.
                exeRow.executed = true;
                if (exeRow.isChild)
                {
                    child = true;
                    listName = exeRow.father.fullFileName;
                    exeRow.father.executed = true;
                    // A collapsed father is opened so the running child can be seen. It is flagged
                    // toBeClosed so that a later call folds it back.
                    if (!exeRow.father.expanded)
                    {
                        exeRow.father.toBeClosed = true;
                        ExpandRow(exeRow.father);
                    }

                    // Restart of a sublist: when this is the first enabled child of its father and
                    // arrangeResetExec is true, only that sublist's executed counts are set back
                    // to zero.
                    if (FirstExecutableInSubList(exeRow, exeRow.father) && arrangeResetExec!=false)
                    {
                        ResetExecutedInnerValues(exeRow.father.index);
                    }
                    else
                        if (FirstExecutableInList(exeRow.father) && FirstExecutableInSubList(exeRow, exeRow.father) && nRow != 1 && _executionRow != nRow)
                    {
                        // Otherwise, when the father is the first enabled level-1 row and this is
                        // its first enabled child, the whole list is reset. This is skipped for
                        // nRow 1 and when nRow equals the last reported _executionRow. For
                        // example, nRow 4 after 9 resets, but a second call with 4 does not reset
                        // again.
                        ResetExecutedValues();
                    }
                }
                else
                {
                    child = false;
                    // Same restart rule for a top-level row: being the first enabled level-1 row,
                    // with nRow not 1 and not a repeat, resets the executed counts of the whole
                    // list.
                    if (FirstExecutableInList(exeRow) && nRow != 1 && _executionRow != nRow)
                    {
                        ResetExecutedValues();
                    }
                }
                // _exeRow is replaced only when a row was found. StartTimer and the next call to
                // SetExecRow both work on this reference.
                _exeRow = exeRow; 
                _listRepetitionsCurrent = listRepetitionsCurrent;
                // Scrolls only when the row lies outside the visible window [_firstVisRow,
                // _lastVisRow). ArrangeScrollValue receives genIndex - 1 as the target position.
                if (_exeRow.genIndex >= _lastVisRow || _exeRow.genIndex < _firstVisRow)
                {
                    vScrollBar1.Value = ArrangeScrollValue(_exeRow.genIndex - 1, vScrollBar1);
                    // Clamps the value to Maximum - LargeChange + 1, the highest value a user can
                    // reach by scrolling. For example, with Maximum 50 and LargeChange 20, a
                    // computed value of 40 becomes 31.
                    if (vScrollBar1.Value > 0 && vScrollBar1.Value > (vScrollBar1.Maximum - vScrollBar1.LargeChange))
                    {
                        vScrollBar1.Value = vScrollBar1.Maximum - vScrollBar1.LargeChange + 1;
                    }
                }
                _redraw = true;
                Invalidate();
                // Remembers the last row number that was accepted, for the repeat check above. It
                // is not updated when the row is not found.
                _executionRow = nRow;
                return true;
            }
            // Still repaints, so the executed mark just cleared from the previous row disappears
            // even when nRow matches no row.
            Invalidate();
            return false;
        }

        /// <summary>
        /// Walks father.sons in order and stops at the first enabled son, skipping disabled ones.
        /// When there is no enable column, every son counts as enabled. Returns true only when that
        /// son has exeRow's index, and false when the father has no sons. The enable cell must hold
        /// a boxed bool for the cast.
        /// </summary>
        private bool FirstExecutableInSubList(RowData exeRow, RowData father)
        {
            for (int i = 0; i < father.sons.Count; i++)
            {
                RowData child = (RowData)father.sons[i];
                if (ColumnData.EnableColKey == -1 || (bool)(child.cells[ColumnData.EnableColKey].value))
                {
                    return exeRow.index == child.index;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as FirstExecutableInSubList, applied to the top-level rows: true only when
        /// exeRow is the first enabled level-1 row.
        /// </summary>
        private bool FirstExecutableInList(RowData exeRow)
        {
            for (int i = 0; i < _level1Rows.Count; i++)
            {
                RowData row = (RowData)_level1Rows[i];
                if (ColumnData.EnableColKey == -1 || (bool)(row.cells[ColumnData.EnableColKey].value))
                {
                    return exeRow.index == row.index;
                }
            }
            return false;
        }

        /// <summary>
        /// Method to reset executeds values in a list.
        /// </summary>
        /// <param name="nStartToReset">Index of the list row whose sub rows are reset.</param>
        private void ResetExecutedInnerValues(int nStartToReset)
        {
            // With doStart true, the range test admits 0-based indexes from StartRow - 1 upward
            // when there is no end row. With an end row it admits StartRow - 1 through _endRow -
            // 1, both 1-based values. For example, StartRow 3 and _endRow 5 select indexes 2, 3
            // and 4.
            bool doStart = true;
            bool doEnd = (_endRow != -1);

            // Without an executed column there is nothing to reset.
            if (ColumnData.ExecutedColKey == -1) return;
            for (int index = 0; index < _level1Rows.Count; index++)
            {
                if ((!doStart && !doEnd) || ((index >= StartRow - 1) && !doEnd) || ((index <= _endRow - 1) && (index >= StartRow - 1)))
                {
                    RowData trd = (RowData)_level1Rows[index];
                    if (ColumnData.EnableColKey == -1 || (bool)(trd.cells[ColumnData.EnableColKey].value))
                    {
                        if (trd.islist)
                        {
                            bool interrupt = false;
                            for (int j = 0; j < trd.sons.Count; j++)
                            {
                                RowData trds = (RowData)trd.sons[j];
                                // interrupt is computed again for each son and is true when the
                                // son belongs to the row at nStartToReset. Only the enabled sons
                                // of that list get their executed cell set to 0, and the list
                                // row's own executed cell is left unchanged.
                                interrupt = trds.father.index == nStartToReset;
                                if (ColumnData.EnableColKey == -1 || (bool)(trds.cells[ColumnData.EnableColKey].value))
                                {
                                    if (interrupt)
                                    {
                                        trds.cells[ColumnData.ExecutedColKey].value = 0;
                                    }
                                }
                            }
                            // Once the matching list has been reset the scan stops. A list with no
                            // sons leaves interrupt false, so the scan moves on to the next row.
                            if (interrupt)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to reset executeds values in the whole list.
        /// </summary>
        public void ResetExecutedValues()
        {
            // Uses the same start and end window as ResetExecutedInnerValues. Every enabled row in
            // that window gets its executed cell set to 0.
            bool doStart = true;
            bool doEnd = (_endRow != -1);

            if (ColumnData.ExecutedColKey == -1) return;
            for (int index = 0; index < _level1Rows.Count; index++)
            {
                if ((!doStart && !doEnd) || ((index >= StartRow - 1) && !doEnd) || ((index <= _endRow - 1) && (index >= StartRow - 1)))
                {
                    RowData trd = (RowData)_level1Rows[index];
                    // Disabled level-1 rows keep their counts. Inside an enabled list, disabled
                    // sons also keep theirs.
                    if (ColumnData.EnableColKey == -1 || (bool)(trd.cells[ColumnData.EnableColKey].value))
                    {
                        if (trd.islist)
                        {
                            // For a nested list, both the list row and each of its enabled sons
                            // are reset.
                            trd.cells[ColumnData.ExecutedColKey].value = 0;
                            for (int j = 0; j < trd.sons.Count; j++)
                            {
                                RowData trds = (RowData)trd.sons[j];
                                if (ColumnData.EnableColKey == -1 || (bool)(trds.cells[ColumnData.EnableColKey].value))
                                {
                                    trds.cells[ColumnData.ExecutedColKey].value = 0;
                                }
                            }
                        }
                        else
                        {
                            trd.cells[ColumnData.ExecutedColKey].value = 0;
                        }
                    }
                }
            }
            // Repaints without setting _redraw, unlike most other changes in this class.
            this.Invalidate();
        }

        /// <summary>
        /// Informs to the Program Executor wich row must be executed and wich are its variables.
        /// </summary>
        /// <param name="nRow">The number of the row to be executed.</param>
        /// <param name="rowData">Array with the variables of this row.</param>
        /// <param name="listName">The name of the list that this row belongs.</param>
        /// <param name="programName">The program (subprogram) that must be run.</param>
        /// <param name="programVariables">String that contains all the aditional variables of a subprogram.</param>
        /// <returns>true if the data is found.</returns>
        public bool GetExecRowInfo(long nRow, out object[] rowData, out string listName, out string programName, out string programVariables)
        {
            // The five-argument public form never negates the Y offset.
            return GetExecRowInfo(nRow, out rowData, out listName, out programName, out programVariables, false);
        }

        internal bool GetDisabledWorksList(int nRow, out List<int> disabledWorks)
        {
            int rep;
            // FindExeRow is called with true here, the same as in GetExecRowInfo, and unlike the
            // colouring and deleting methods.
            RowData exeRow = FindExeRow(nRow, out rep, true);
            disabledWorks = new List<int>();

            // Returns true whenever the list is started, even when no row matches; the list is
            // then empty. When a row matches, the out value is the row's own List object, so
            // changes made by the caller show up on the row.
            if (ListInStart)
            {
                if (exeRow != null)
                {
                    disabledWorks = exeRow.disabledWorks;
                }
                return true;
            }
            return false;
        }

        internal bool GetSequencedWscWorksList(int nRow, out List<int> sequencedWscWorks)
        {
            int rep;
            RowData exeRow = FindExeRow(nRow, out rep, true);
            sequencedWscWorks = new List<int>();

            // Same rules as GetDisabledWorksList: true whenever the list is started, an empty list
            // when no row matches, and otherwise the row's own List object.
            if (ListInStart)
            {
                if (exeRow != null)
                {
                    sequencedWscWorks = exeRow.sequencedWscWorks;
                }
                return true;
            }
            return false;
        }

        public bool GetExecRowInfo(long nRow, out object[] rowData, out string listName, out string programName, out string programVariables, bool invertOfsy)
        {
            int rep;
            // Builds rowData indexed by column.position - 1 and a variable string for the
            // executor. Returns false when the list is not started or the row has no program file
            // name. Returns true with null and empty outputs when no row matches.
            RowData exeRow = FindExeRow(nRow, out rep, true);
            rowData = new object[ColumnData.MxListerColumns];
            programName = "";
            listName = "";
            programVariables = "";

            if (ListInStart)
            {
                if (exeRow != null)
                {

                    int i = 0;
                    // varCaptions has one entry per variable column, in column order, separated by
                    // "||". An empty entry still takes its slot.
                    string[] varCaptions = exeRow.varCaptions.Split(new string[] { "||" }, StringSplitOptions.None);
                    programName = exeRow.fullFileName;
                    // A row without a program file name cannot be run. rowData is left unfilled
                    // and listName stays empty.
                    if (programName == null || programName.Equals(""))
                    {
                        return false;
                    }

                    // A child row reports its father's list file, and a top-level row reports this
                    // control's _fileName.
                    if (exeRow.isChild)
                    {
                        listName = exeRow.father.fullFileName;
                    }
                    else
                    {
                        listName = _fileName;
                    }
                    foreach (CellData tcd in exeRow.cells)
                    {
                        string strValue;
                        if (tcd.value == null)
                        {
                            strValue = "";
                        }
                        else
                        {
                            strValue = tcd.value.ToString();
                        }

                        // Only the part of the caption before '=' is used as the variable name.
                        // For example, the captions "X=len||||Y=wid" split into "X=len", "",
                        // "Y=wid"; with variable cells 10, 5 and 7 the result is "#X=10|#Y=7|".
                        // The middle variable uses up its slot but writes nothing, and variable
                        // cells beyond the caption count are ignored.
                        if (tcd.column.dataType == ColumnData.dttVariable)
                        {
                            if (i < varCaptions.Length)
                            {
                                int position = ColumnData.FindVarPosition(i);
                                if (varCaptions[i] != "")
                                {
                                    string[] splitCols = varCaptions[i].Split('=');
                                    programVariables += "#" + splitCols[0] + "=" + strValue + "|";
                                }
                                i++;
                            }
                        }


                        // A position of 0 means the column is not exported. Other positions are
                        // 1-based and must not exceed MxListerColumns.
                        if (tcd.column.position != 0)
                        {
                            // Columns with a non-zero msgStart export the cell's tag instead of
                            // its value.
                            if (tcd.column.msgStart != 0)
                            {
                                rowData[tcd.column.position - 1] = tcd.tag;
                            }
                            else
                            {
                                // When list dimensions are enabled, length, height, depth and the
                                // three offset columns export processedValue when it is set, and
                                // the raw value otherwise.
                                if (ColumnData.EnabledListDimensions)
                                {
                                    if (tcd.column.dataType == ColumnData.dttLength || tcd.column.dataType == ColumnData.dttHeight || tcd.column.dataType == ColumnData.dttDepth ||
                                        tcd.column.dataType == ColumnData.dttOffPezzoX || tcd.column.dataType == ColumnData.dttOffPezzoY || tcd.column.dataType == ColumnData.dttOffPezzoZ)
                                    {
                                        if (tcd.processedValue != null)
                                        {
                                            rowData[tcd.column.position - 1] = tcd.processedValue;
                                        }
                                        else
                                        {
                                            rowData[tcd.column.position - 1] = tcd.value;
                                        }

                                        // invertOfsy negates the Y offset. The unboxing cast needs
                                        // the exported object to be a boxed double, or it throws
                                        // InvalidCastException.
                                        if (invertOfsy && tcd.column.dataType == ColumnData.dttOffPezzoY)
                                        {
                                            rowData[tcd.column.position - 1] = ((double)rowData[tcd.column.position - 1]) * -1;
                                        }
                                        // Skips the generic assignment below, so the dimension
                                        // value just written is not overwritten by tcd.value.
                                        continue;
                                    }
                                }

                                rowData[tcd.column.position - 1] = tcd.value;
                            }
                        }
                    }
                }
                // Also reached when no row matched, with every output left at its default.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts a timer that show the execution time of a row.
        /// </summary>
        public bool StartTimer()
        {
            // Needs a started list and a timer column. The row timed is _exeRow as set by
            // SetExecRow; its timer cell starts at zero and startTick records
            // Environment.TickCount in milliseconds.
            if (_listInStart && ColumnData.TimerColKey != -1)
            {
                RowData exeRow = _exeRow;
                exeRow.cells[ColumnData.TimerColKey].value = new TimeSpan(0);
                exeRow.startTick = Environment.TickCount;
                _timer.Start();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stops the execution timer portrayed on the current execution line.
        /// </summary>
        public bool HoldTimer()
        {
            // Stops the timer without clearing the timer cell or startTick. A later StartTimer
            // sets the cell back to zero.
            if (_listInStart && ColumnData.TimerColKey != -1)
            {
                _timer.Stop();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Will deselect all selected rows.
        /// </summary>
        public void DeselectAll()
        {
            // The cells of the active row lose their Active flag before _activeRow is set to -1,
            // so no cell stays marked.
            if (_activeRow != -1)
            {
                RowData tri = (RowData)_rows[_activeRow];
                foreach (CellData tcd in tri.cells)
                {
                    tcd.Active = false;
                }
                _activeRow = -1;
            }
            // Both the selected flag on each row and the _selectedRows list are cleared, keeping
            // the two in step.
            foreach (RowData rowData in _selectedRows)
            {
                rowData.selected = false;
            }
            _selectedRows.Clear();
            _redraw = true;
            Invalidate();
        }

        /// <summary>
        /// Will try to set Enable column to false in the current selected rows.
        /// </summary>
        public void DisableLines()
        {
            int position;
            // FindColPosition gives a negative value when there is no enable column, and then
            // nothing changes. Only top-level selected rows are switched off; child rows keep
            // their own value.
            if ((position = ColumnData.FindColPosition(ColumnData.dttEnable)) >= 0)
            {
                _redraw = true;
                foreach (RowData rowData in _selectedRows)
                {
                    if (!rowData.isChild)
                    {
                        rowData.cells[position].value = false;
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Will try to set Enable column to true in the current selected rows.
        /// </summary>
        public void EnableLines()
        {
            int position;
            // Same as DisableLines but sets the enable cell to true, again only on top-level
            // selected rows.
            if ((position = ColumnData.FindColPosition(ColumnData.dttEnable)) >= 0)
            {
                _redraw = true;
                foreach (RowData rowData in _selectedRows)
                {
                    if (!rowData.isChild)
                    {
                        rowData.cells[position].value = true;
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Loads a program list (in a XML format with the prefix LS2:)
        /// </summary>
        /// <param name="ListName">wich program list is to be loaded.</param>
        /// <returns>true, if the file could be properly loaded and its contents parsed into the control.</returns>
        public bool AppendList(string ListName)
        {
            string xmlFile;
            bool isList;
            BenchPosition benchDataTemp;

            // FullFileName returns "" when the list file cannot be resolved, and the user is told
            // through a message box.
            xmlFile = FullFileName(ListName, true);
            if (xmlFile == "")
            {
                MessageBox.Show(this, "File " + ListName + " doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (!IsList(ListName))
            {
                MessageBox.Show(this, "File " + xmlFile + " isn't a Valid List", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            // Whitespace is ignored so that indentation in the file does not appear as nodes
            // between elements.
            xmlSettings.IgnoreWhitespace = true;
            XmlReader currentReader = XmlReader.Create(xmlFile, xmlSettings);
            int row = 0;

            try
            {
                while (currentReader.Read())
                {
                    if (currentReader.NodeType == XmlNodeType.Element && (currentReader.Name == "Row"))
                    {
                        // Each Row element's FileName attribute decides, through IsList, whether
                        // the row is a nested list.
                        string nameOfRow = currentReader.GetAttribute("FileName");
                        isList = IsList(nameOfRow);
                        
                        // _loadRow is true only while AddRow reads this element and is cleared on
                        // both outcomes. On failure the method returns at once; rows already added
                        // stay, and the finally block still closes the reader.
                        _loadRow = true;
                        if (!AddRow(nameOfRow, currentReader, isList))
                        {
                            _loadRow = false;
                            return false;
                        }
                        _loadRow = false;                        
                    }
                    else if (currentReader.NodeType == XmlNodeType.Element && (currentReader.Name == "Bench"))
                    {
                        // With benches disabled, the first Bench element ends the whole read. Row
                        // elements after it are not loaded, yet the method still returns true.
                        if (!_benchEnabled)
                        {
                            break;
                        }

                        // int.Parse throws when the Row attribute is missing or not an integer,
                        // and the exception leaves through the finally block.
                        row = int.Parse(currentReader.GetAttribute("Row"));
                        // Bench row 0 replaces BenchData with a new object that is loaded in
                        // place. Other bench rows are loaded into a temporary object.
                        if (row == 0)
                        {
                            BenchData = new BenchPosition();
                            benchDataTemp = BenchData;
                        }
                        else
                        {
                            benchDataTemp = new BenchPosition();
                        }

                        if (!_benchData.LoadBench(currentReader, ref benchDataTemp, ref row))
                        {
                            return false;
                        }
                        // row is passed by ref, so LoadBench may change it. _hasBanchData is set
                        // only when it is still 0 afterwards.
                        if (row == 0)
                        {
                            _hasBanchData = true;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early false returns and exceptions. It turns
                // graphics back on, sets _redraw and closes the file, but does not call
                // Invalidate.
                EnabledGraphics = true;
                _redraw = true;
                currentReader.Close();
            }
            return true;
        }

        /// <summary>
        /// Sets an emtpy row with default values at the position given.
        /// </summary>
        /// <param name="Row">position on the list where this row will be inserted.</param>
        public bool AddRow(long Row)
        {
            int genIndex;
            RowData actRow;
            // Row is a 1-based position among level-1 rows, and any value past the end appends to
            // _rows. A Row of 0 or less indexes _level1Rows at -1 and throws.
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                // The code treats genIndex - 1 as the _rows slot of that level-1 row, so the new
                // row goes before it and after the previous list's children. For example, if row 1
                // is a list occupying slots 0–2 and row 2 has genIndex 4, AddRow(2) inserts at
                // slot 3.
                actRow = (RowData)_level1Rows[(int)Row - 1];
                genIndex = actRow.genIndex - 1;
            }

            // The new row has one cell per column, and LoadRowDefault fills them.
            RowData _newRow = new RowData(ColumnData.ColumnsCount);
            _rows.Insert(genIndex, _newRow);
            LoadRowDefault(_newRow, false);

            _drawIndex = (int)Row;
            // The scroll bar is shown once the rows plus two more row heights exceed the control
            // height, with Maximum set to the row count. It is never hidden here.
            if ((_rows.Count + 2) * _rowHeigth > this.Height)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Maximum = _rows.Count;
            }
            // AdjustIndex runs after the insert and before CheckField scans _rows.
            AdjustIndex();
            _redraw = true;
            // When EnabledGraphics is false, as during PasteRows, each single insert skips its
            // repaint.
            if(EnabledGraphics)
            {
                Invalidate();
            }
            CheckField();

            return true;
        }

        public void CheckField()
        {
            // Scans top-level rows that are not lists and classifies each by the first letter of
            // its field cell: S or N for area S, A for A, T for T, and M or R for R. A row whose
            // Field2 cell reads "True" sets the second set of flags instead. Other letters change
            // nothing, and a null cell value would throw at ToString.
            bool s = false, a = false, t = false, r = false;
            bool s2 = false, a2 = false, t2 = false, r2 = false;
            if (ColumnData.FieldColKey != -1)
            {
                foreach (RowData temp in _rows)
                {
                    if (!temp.isChild && !temp.islist)
                    {
                        {
                            if (ColumnData.Field2ColKey != -1 && temp.cells[ColumnData.Field2ColKey].value.ToString() == "True")
                            {
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("S") ||
                                    temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("N"))
                                {
                                    s2 = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("A"))
                                {
                                    a2 = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("T"))
                                {
                                    t2 = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("M") ||
                                    temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("R"))
                                {
                                    r2 = true;
                                }
                            }
                            else
                            {
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("S") ||
                                    temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("N"))
                                {
                                    s = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("A"))
                                {
                                    a = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("T"))
                                {
                                    t = true;
                                }
                                if (temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("M") ||
                                    temp.cells[ColumnData.FieldColKey].value.ToString().StartsWith("R"))
                                {
                                    r = true;
                                }
                            }
                        }
                    }
                }
                
                // A change in a primary flag is reported as (area, false, new value). When the new
                // primary value is true, the stored second flag is updated here, so no second-flag
                // report follows for that area. For example, going from none to s true and s2 true
                // gives the single call (AREA_S, false, true).
                if (_flagS != s && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_S, false, s);
                    if (s)
                    {
                        if (_flagS2 != s2)
                        {
                            _flagS2 = s2;
                        }
                    }
                }
                if (_flagA != a && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_A, false, a);
                    if (a)
                    {
                        if (_flagA2 != a2)
                        {
                            _flagA2 = a2;
                        }
                    }
                }
                if (_flagT != t && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_T, false, t);
                    if (t)
                    {
                        if (_flagT2 != t2)
                        {
                            _flagT2 = t2;
                        }
                    }
                }
                if (_flagR != r && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_R, false, r);
                    if (r)
                    {
                        if (_flagR2 != r2)
                        {
                            _flagR2 = r2;
                        }
                    }
                }

                // Second-flag changes not already absorbed above are reported as (area, true, new
                // value). For example, if s stays false while s2 becomes true, only (AREA_S, true,
                // true) is sent.
                if (_flagS2 != s2 && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_S, true, s2);
                }
                if (_flagA2 != a2 && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_A, true, a2);
                }
                if (_flagT2 != t2 && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_T, true, t2);
                }
                if (_flagR2 != r2 && modifiedFieldsHandler != null)
                {
                    modifiedFieldsHandler(AREA_R, true, r2);
                }
                // All eight flags are stored even with no handler attached, so changes made while
                // modifiedFieldsHandler is null are never reported later.
                _flagS = s;
                _flagA = a;
                _flagT = t;
                _flagR = r;

                _flagS2 = s2;
                _flagA2 = a2;
                _flagT2 = t2;
                _flagR2 = r2;
            }
        }

        /// <summary>
        /// Resets the column associated to machine status to values "".
        /// </summary>
        public void ResetMachineStatus()
        {
            // Covers every row, children included, and every cell whose column dataType lies
            // within the two machine-status bounds, inclusive.
            foreach (RowData _rd in _rows)
            {
                foreach (CellData _cd in _rd.cells)
                {
                    if((_cd.column.dataType >= ColumnData.dttStatusMachine1 && _cd.column.dataType <= ColumnData.dttStatusMachine32))
                    {
                        _cd.value = "";
                    }
                }
            }
            _redraw = true;
            Invalidate();
        }

        /// <summary>
        /// Resets the column associated to machine status to values "" for the given machine.
        /// </summary>
        /// <param name="machine">Machine (e.g. machine="1" ==> ACU1, machine="1;2" ==> ACU1 and ACU2</param>
        public void ResetMachineStatus(string machine)
        {
            // Each part is parsed again for every cell. A part that is empty or not numeric, such
            // as one left by a trailing ';', throws FormatException.
            string[] _machines = machine.Split(';');
            foreach (RowData _rd in _rows)
            {
                foreach (CellData _cd in _rd.cells)
                {
                    foreach (string machines in _machines)
                    {
                        // The matched column dataType is 400 plus the machine number, so "1;2"
                        // clears the columns of type 401 and 402.
                        int _column = 400 + int.Parse(machines);
                        if (_cd.column.dataType == _column)
                        {
                            _cd.value = "";
                        }
                    }  
                }
            }
            _redraw = true;
            Invalidate();
        }

        /// <summary>
        /// Returns an array with all the columns information of the lister.
        /// </summary>
        /// <returns>Array containing the cpations of the columns.</returns>
        public string[] GetColInfo()
        {
            return ColumnData.ColInfo;
        }

        /// <summary>
        /// Copy the selected rows ot he current position in the clipboard
        /// </summary>
        public bool CopyRows()
        {
            // EditorCBEndEdit runs before any cell value is read into the clipboard text.
            EditorCBEndEdit();
            _clipRows.Clear();
            foreach (RowData tri in _selectedRows)
            {
                _clipRows.Add(tri);
            }
            // Sorting uses RowData's own ordering, so the text does not depend on the order in
            // which the rows were selected.
            _clipRows.Sort();
            string[] varCaptions;
            ColumnData tcd;
            string strValue;
            string[] splitCols;
            int varIndex;
            string strToClip = "";

            // Each top-level row becomes one line of "key=value;" pairs. A selected child row adds
            // only an empty line.
            foreach (RowData rd in _clipRows)
            {
                if (!rd.isChild)
                {
                    varIndex = 0;
                    varCaptions = rd.varCaptions.Split(new string[] { "||" }, StringSplitOptions.None);
                    foreach (CellData cellData in rd.cells)
                    {
                        tcd = cellData.column;
                        if (cellData.value == null) strValue = "";
                        else strValue = cellData.value.ToString();

                        if (tcd.dataType == ColumnData.dttVariable)
                        {
                            if (varIndex < varCaptions.Length)
                            {
                                int position = ColumnData.FindVarPosition(varIndex);
                                if (varCaptions[varIndex] != "")
                                {
                                    splitCols = varCaptions[varIndex].Split('=');
                                    // Variable cells are written as "@NAME=value;", with NAME
                                    // taken from the caption before '='. Empty captions use up
                                    // their slot without writing anything.
                                    strToClip = strToClip + "@" + splitCols[0] + "=" + strValue + ";";
                                }
                                varIndex++;
                            }
                        }
                        else if (tcd.msgStart != 0)
                        {
                            // Message columns are keyed by dataType and carry the cell's tag
                            // rather than its value.
                            strToClip = strToClip + "#" + tcd.dataType.ToString() + "=" + cellData.tag + ";";
                        }
                        else if (tcd.colType == "Boolean")
                        {
                            // Boolean columns are written as 1 or 0. For example, a true cell of a
                            // Boolean column with dataType 5 becomes "#5=1;".
                            if (strValue == "True")
                            {
                                strToClip = strToClip + "#" + tcd.dataType.ToString() + "=1;";
                            }
                            else
                            {
                                strToClip = strToClip + "#" + tcd.dataType.ToString() + "=0;";
                            }
                        }
                        else
                        {
                            // Any other column is written as "#dataType=text;" using the value's
                            // string form, or an empty string for null.
                            strToClip = strToClip + "#" + tcd.dataType.ToString() + "=" + strValue + ";";
                        }
                    }
                }
                // The newline ends each row's line, and PasteRows splits the text on it.
                strToClip = strToClip + "\n";
            }
            // The clipboard gets plain text only. _clipRows keeps references to the copied rows.
            Clipboard.SetDataObject(strToClip);
            return true;
        }



        /// <summary>
        /// Delete record in position passed as parameter
        /// </summary>
        /// <param name="row">Row position to be deleted</param>

        public void DelRow(int row)
        {
            int layout;
            // The row number must match a row, because the result is used without a null check.
            RowData trd = FindExeRow(row, out layout, false);

            // A child row is never removed, but the selection is still cleared and the list is
            // renumbered below.
            if (!trd.isChild)
            {
                // The start and end flags of the deleted row are cleared together with _startRow
                // and _endRow, so the loop below cannot pick them up again.
                if (trd.start)
                {
                    _startRow = -1;
                    trd.start = false;
                }
                if (trd.end)
                {
                    _endRow = -1;
                    trd.end = false;
                }
                _rows.Remove(trd);
                // Deleting a nested list also removes its sons from the flat _rows list.
                if (trd.islist)
                {
                    foreach (RowData trds in trd.sons)
                    {
                        _rows.Remove(trds);
                    }
                }
            }
            // Every remaining row is deselected and the active row is cleared, since indexes
            // change after a deletion.
            foreach (RowData selected in _rows)
            {
                selected.selected = false;
            }
            _selectedRows.Clear();
            _activeRow = -1;
            AdjustIndex();
            // After AdjustIndex, _startRow and _endRow are taken again from the rows still
            // flagged, so they hold the new indexes. When no row is flagged, the values set above
            // stay.
            foreach (RowData tri in _rows)
            {
                if (tri.start)
                {
                    _startRow = tri.index;
                }
                if (tri.end)
                {
                    _endRow = tri.index;
                }
            }
            if (_firstVisRow > _activeRow && _activeRow != -1)
            {
                vScrollBar1.Value = ArrangeScrollValue(_activeRow, vScrollBar1);
            }
            // Same scroll bar rule as AddRow, applied to the reduced row count.
            if ((_rows.Count + 2) * _rowHeigth > this.Height)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Maximum = _rows.Count;
            }
            _redraw = true;
            _clear = true;
            CheckField();
            Invalidate();
            // The list is marked modified, and FillVarRPropertyList is called after the repaint
            // request.
            Modified = true;
            FillVarRPropertyList();
        }

        /// <summary>
        /// Returns the RowData object associate with te current active row
        /// </summary>
        /// <returns></returns>
        public RowData GetActiveRow()
        {
            // _activeRow indexes _rows, the flat list, not _level1Rows.
            if (_activeRow != -1)
            {
                return (RowData)_rows[_activeRow];
            }
            return null;
        }

        public bool DelRows()
        {
            // DelRows goes through the same CutRows(bool) path as CutRows; the false flag is the
            // only difference.
            return CutRows(false);
        }

        /// <summary>
        /// Cut's the selected rows to to the current position in the clipboard, deleting from the original place (after copy).
        /// </summary>
        public bool CutRows()
        {
            // Passes true to the same CutRows(bool) used by DelRows, which passes false.
            return CutRows(true);
        }

        /// <summary>
        /// Add a empty row after the current row with default values. 
        /// </summary>
        public void AddRowAfter()
        {
            int position = 0;

            // position is a 1-based level-1 position for AddRow. With no active row, Count + 1
            // makes AddRow append at the end.
            if (_activeRow == -1)
            {
                position = _level1Rows.Count + 1;
            }
            else
            {
                RowData curActRow = (RowData)_rows[_activeRow];
                // When a child is active, the new row goes after the father's whole sublist. For
                // example, father index 2 gives AddRow(3), which inserts just before level-1 row 3
                // and so after row 2's children.
                if (curActRow.isChild)
                {
                    position = curActRow.father.index + 1;
                }
                else
                {
                    // Both branches give index + 1, so a top-level row with or without children is
                    // followed directly by the new row.
                    if (curActRow.hasChild)
                    {
                        position = curActRow.index + 1;
                    }
                    else
                    {
                        position = curActRow.index + 1;
                    }
                }
            }
            // Besides what AddRow does, this forces EnabledGraphics back on and sets Modified,
            // which AddRow(long) does not set.
            AddRow(position);
            if ((_rows.Count + 2) * _rowHeigth > this.Height)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Maximum = _rows.Count;
            }
            EnabledGraphics = true;
            AdjustIndex();
            _redraw = true;
            Modified = true;
            Invalidate();
        }

        /// <summary>
        /// Add a empty row before the current row with default values.  
        /// </summary>
        public void AddRowBefore()
        {
            int position = 0;

            // With no active row, AddRow(1) puts the row at the top, or appends it when the list
            // is empty, since 1 is then greater than the count.
            if (_activeRow == -1)
            {
                position = 0;
            }
            else
            {
                RowData curActRow = (RowData)_rows[_activeRow];
                if (curActRow.isChild)
                {
                    // When a child is active, the new row goes before its father: father.index - 1
                    // plus the 1 added in the call gives father.index.
                    position = curActRow.father.index - 1;
                }
                else
                {
                    if (curActRow.hasChild)
                    {
                        position = curActRow.index - 1;
                    }
                    else
                    {
                        position = curActRow.index - 1;
                    }
                }
            }
            AddRow(position + 1);
            if ((_rows.Count + 2) * _rowHeigth > this.Height)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Maximum = _rows.Count;
            }
            EnabledGraphics = true;
            AdjustIndex();
            _redraw = true;
            Modified = true;
            this.Invalidate();
        }

        /// <summary>
        /// Pastes what is currently copied in the clipboard (must be copied by other 2 methods of this class (CopyRows or CutRows)) and plaste the rows in the list.
        /// </summary>
        public bool PasteRows()
        {
            EditorCBEndEdit();
            string installDir = TpaIni.GetDirProduct();

            int position = 0;

            // The paste position follows the same rules as AddRowAfter: after the active row,
            // after the sublist of an active child, or at the end.
            if (_activeRow == -1)
            {
                position = _level1Rows.Count + 1;
            }
            else
            {
                RowData curActRow = (RowData)_rows[_activeRow];
                if (curActRow.isChild)
                {
                    position = curActRow.father.index + 1;
                }
                else
                {
                    if (curActRow.hasChild)
                    {
                        position = curActRow.index + 1;
                    }
                    else
                    {
                        position = curActRow.index + 1;
                    }
                }
            }


            IDataObject iDataObject = Clipboard.GetDataObject();
            string fileInClip = "";
            // Only text on the clipboard is handled. Otherwise false is returned and nothing
            // changes.
            if (iDataObject.GetDataPresent(DataFormats.Text))
            {
                fileInClip = (string)iDataObject.GetData(DataFormats.Text);
                string[] lines = fileInClip.Split('\n');
                Match m;
                // Graphics stay off while the lines are added, so AddRow does not repaint once per
                // line.
                EnabledGraphics = false;

                foreach (string lineToClip in lines)
                {
                    // Only lines whose trimmed text starts with '#' are pasted. The empty lines
                    // CopyRows writes for child rows are skipped.
                    m = Regex.Match(lineToClip.Trim(), "^#");
                    if (m.Success && lineToClip.Trim() != "")
                    {
                        // The line is split on RowData.Delimiter. FindFileName extracts the row's
                        // program file name, which FullFileName then resolves.
                        string[] parameters = lineToClip.Split(RowData.Delimiter, StringSplitOptions.None);
                        string fileName = FindFileName(parameters);
                        fileName = FullFileName(fileName, true);
                        // An unresolved file stops the paste with a message and returns false.
                        // Graphics and _lockNotify are restored, and lines added before this one
                        // stay in _rows.
                        if (fileName == "")
                        {
                            MessageBox.Show(this, "File " + FindFileName(parameters) + " doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            fileName = "";
                            EnabledGraphics = true;
                            _lockNotify = false;
                            return false;
                        }
                        // _lockNotify stays true while the rows are added and is cleared when the
                        // paste ends or fails.
                        _lockNotify = true;
                        if (fileName != "")
                        {
                            // Every line is given the same position argument.
                            AddRow(position, parameters);
                        }
                    }
                }
                if ((_rows.Count + 2) * _rowHeigth > this.Height)
                {
                    vScrollBar1.Visible = true;
                    vScrollBar1.Maximum = _rows.Count;
                }
                // Renumbering, repaint and CheckField run once, after the whole batch.
                EnabledGraphics = true;
                AdjustIndex();
                _redraw = true;
                _lockNotify = false;
                Modified = true;
                Invalidate();
                CheckField();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read one element in the list. 
        /// </summary>
        /// <param name="Data">Read data</param>
        /// <param name="Row">Row in the list</param>
        /// <param name="Column">Column of id's</param>
        /// <param name="ColumnKey">An output for the DataType of the Column</param>
        public bool ReadElement(out string Data, long Row, long Column, out long ColumnKey)
        {
            ColumnKey = -1;
            Data = "";
            int genIndex;
            // Row is a 1-based level-1 position. A Row past the end gives genIndex equal to
            // _rows.Count, which fails the bounds check, so false is returned.
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData actRow = (RowData)_level1Rows[(int)Row - 1];
                genIndex = actRow.genIndex - 1;
            }
            // Column is a cell position that is checked only against the upper bound, so it must
            // not be negative.
            if (genIndex < _rows.Count && Column < ColumnData.Columns.Count)
            {
                // The out ColumnKey reports the column's dataType.
                ColumnKey = ColumnData.Columns[(int)Column].dataType;
                RowData trd = (RowData)_rows[genIndex];
                if (trd.cells[(int)Column].value != null)
                {
                    // A null cell value is returned as "".
                    Data = trd.cells[(int)Column].value.ToString();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read one element in the list.                     
        /// </summary>
        /// <param name="Data">Read data</param>
        /// <param name="Row">Row in the list</param>
        /// <param name="Column">Column number</param>
        /// <param name="ColumnKey">An id as the DataType of the column to get the data from</param>
        public bool ReadElement(out string Data, long Row, out long Column, long ColumnKey)
        {
            Data = "";
            Column = -1;
            int genIndex;
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData actRow = (RowData)_level1Rows[(int)Row - 1];
                genIndex = actRow.genIndex - 1;
            }
            if (genIndex < _rows.Count)
            {
                // Here the column is found by dataType. A negative result returns false and leaves
                // that value in Column.
                Column = ColumnData.FindColPosition((int)ColumnKey);
                if (Column >= 0)
                {
                    RowData trd = (RowData)_rows[genIndex];
                    if (trd.cells[(int)Column].value != null)
                    {
                        Data = trd.cells[(int)Column].value.ToString();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Read one element in the list.
        /// </summary>
        /// <param name="Data">Read data</param>
        /// <param name="trd">A reference to the row in the list that has the data the reader wants.</param>
        /// <param name="Column">Column number</param>
        /// <param name="ColumnKey">An output for the DataType of the Column</param>
        public bool ReadElement(out string Data, RowData trd, long Column, out long ColumnKey)
        {
            // The RowData overloads skip the row lookup and read directly from the row the caller
            // passes.
            ColumnKey = -1;
            Data = "";
            if (Column < ColumnData.Columns.Count)
            {
                ColumnKey = ColumnData.Columns[(int)Column].dataType;
                if (trd.cells[(int)Column].value != null)
                {
                    Data = trd.cells[(int)Column].value.ToString();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read one element in the list.                     
        /// </summary>
        /// <param name="Data">Read data</param>
        /// <param name="Row">Row in the list</param>
        /// <param name="Column">Column number</param>
        /// <param name="ColumnKey">An id as the DataType of the column to get the data from</param>
        public bool ReadElement(out string Data, RowData trd, out long Column, long ColumnKey)
        {
            Data = "";
            // The column is found by dataType. A negative result means there is no such column and
            // false is returned.
            Column = ColumnData.FindColPosition((int)ColumnKey);
            if (Column >= 0)
            {
                if (trd.cells[(int)Column].value != null)
                {
                    Data = trd.cells[(int)Column].value.ToString();
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Removes all rows in the current lister
        /// </summary>
        public void RemoveAllRows()
        {
            // Clears _rows, _level1Rows, the selection and the active row, and resets the variable
            // column captions.
            _rows.Clear();
            ResetVariableColumnCaption();

            bool settoDeselect = false;
            if (_selectedRows.Count > 0)
            {
                settoDeselect = true;
            }
            _selectedRows.Clear();
            _level1Rows.Clear();
            _activeRow = -1;
            _redraw = true;
            CheckField();
            Invalidate();
            // The selection-change handler runs only if rows were actually selected before the
            // clear.
            if (settoDeselect && selectionChangesHandler != null)
            {
                selectionChangesHandler();
            }
        }

        public override void Refresh()
        {
            // Sets the same _redraw flag every change here raises before Invalidate, so the
            // repaint done by base.Refresh runs with it set.
            _redraw = true;
            base.Refresh();
        }

        /// <summary>
        /// Select all rows in the current lister.
        /// </summary>
        public void SelectAll()
        {
            // Replaces the selection with every row in _rows, child rows included.
            _selectedRows.Clear();
            _redraw = true;
            foreach (RowData temp in _rows)
            {
                _selectedRows.Add(temp);
                temp.selected = true;
            }
            Invalidate();
        }

        /// <summary>
        /// Write a row passing all its data trought a string buffer
        /// </summary>
        /// <param name="Row">Position where to write</param>
        /// <param name="Buff">String buffer</param>
        public bool SetRow(long Row, string Buff)
        {
            // Row is looked up as in ReadElement. Buff is split on ';', the same separator
            // CopyRows uses between pairs.
            int genIndex;
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData row = (RowData)_level1Rows[(int)Row - 1];
                genIndex = row.genIndex - 1;
            }
            if (genIndex < _rows.Count)
            {
                string[] Data = Buff.Split(';');
                // Only the row in that slot is removed, and AddRow is then called with the slot
                // plus one as its position.
                _rows.RemoveAt(genIndex);
                AddRow(genIndex + 1, Data);
                AdjustIndex();
                CheckField();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Write a row passing all its data trought a string buffer
        /// </summary>
        /// <param name="Row">Position where to write</param>
        /// <param name="Buff">String buffer</param>
        public bool SetRow(long Row, string[] Data)
        {
            // Same replacement as the string form, with the values already split by the caller.
            int genIndex;
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData actRow = (RowData)_level1Rows[(int)Row - 1];
                genIndex = actRow.genIndex - 1;
            }
            if (genIndex < _rows.Count)
            {
                _rows.RemoveAt(genIndex);
                AddRow(genIndex + 1, Data);
                AdjustIndex();
                CheckField();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Write one element in the list. 
        /// </summary>
        /// <param name="Data">Data to write</param>
        /// <param name="Row">Row in the list</param>
        /// <param name="Column">Column of id's</param>
        /// <param name="ColumnKey">An output for the DataType of the Column</param>
        public bool WriteElement(string Data, long Row, long Column, out long ColumnKey)
        {
            // The bounds check uses ColumnData.ColumnsCount. The text is converted with
            // TypeConversion.StringToValue using the column's colType and decimals.
            ColumnKey = -1;
            int genIndex;
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData actRow = (RowData)_level1Rows[(int)Row - 1];
                genIndex = actRow.genIndex - 1;
            }
            if (genIndex < _rows.Count && Column < ColumnData.ColumnsCount)
            {
                ColumnKey = ColumnData.Columns[(int)Column].dataType;
                RowData trd = (RowData)_rows[genIndex];
                // The cell is marked for redraw but no repaint is requested here. CheckField runs
                // because a field column may have changed.
                trd.cells[(int)Column].redraw = true;
                trd.cells[(int)Column].value = TypeConversion.StringToValue(ColumnData.Columns[(int)Column].colType, Data, trd.cells[(int)Column].column.decimals);
                CheckField();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Write one element in the list. 
        /// </summary>
        /// <param name="Data">Read data</param>
        /// <param name="Row">Row in the list</param>
        /// <param name="Column">Column number</param>
        /// <param name="ColumnKey">An id as the DataType of the column to get the data from</param>
        public bool WriteElement(string Data, long Row, out long Column, long ColumnKey)
        {
            // The column is found by dataType, and the conversion uses the cell's own type rather
            // than the column's colType.
            int genIndex;
            if (Row > _level1Rows.Count)
            {
                genIndex = _rows.Count;
            }
            else
            {
                RowData row = (RowData)_level1Rows[(int)Row - 1];
                genIndex = row.genIndex - 1;
            }

            if (genIndex < _rows.Count)
            {
                RowData trd = (RowData)_rows[genIndex];
                Column = ColumnData.FindColPosition((int)ColumnKey);
                if (Column != -1)
                {
                    trd.cells[(int)Column].redraw = true;
                    trd.cells[(int)Column].value = TypeConversion.StringToValue(trd.cells[(int)Column].type, Data, trd.cells[(int)Column].column.decimals);
                    CheckField();
                    return true;
                }
            }
            // On any failure Column is -1, whether the row or the column was missing.
            Column = -1;
            return false;
        }
    }
}
