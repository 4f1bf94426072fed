/*
 * Keeps the rows, columns and in-place editors of the ProgListCtrl grid in step, and drives a list
 * run. Each row is filled from "key=value" lines, and edits made in the combo box or text box are
 * stored back into the cell tied to the editor's Tag, then reported through the handler delegates.
 * Column x positions and the horizontal scroll bar are rebuilt from ColumnData into _columnsWidth,
 * and later methods index that list by column position. StartList builds the execution list and
 * must come before WriteData; EndList or BreakList clear _listInStart and unlock the files. The
 * list queries count rows whose islist is set, so list N is the Nth such row in Rows and 0 stands
 * for the main list.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using RalneVo.ClassLibraries;
using RalneVo.WorkBed.v2;

namespace RalneVo.ProgList.v2
{
    public partial class ProgListCtrl : UserControl
    {
        /// <summary>
        /// Column data-type codes that are matched against column.dataType next to the
        /// LanguageConstants codes. Here the two operation codes drive a boolean load in
        /// InsertDataInList, and the field, auxiliary, node and EXTRA codes appear in
        /// CopyNonProgCells' exclusion list.
        /// </summary>
        private const int DATATYPE_FIELD = 161;
        private const int DATATYPE_POLICY_AUX = 163;
        private const int DATATYPE_OPERATION = 165;
        private const int DATATYPE_OPERATION_REPEAT = 281;
        private const int DATATYPE_POLICY_NODE = 284;
        private const int DATATYPE_POLICY_EXTRA1 = 301;
        private const int DATATYPE_POLICY_EXTRA2 = 302;
        private const int DATATYPE_POLICY_EXTRA3 = 303;
        private const int DATATYPE_POLICY_EXTRA4 = 304;
        private const int DATATYPE_POLICY_EXTRA5 = 305;
        private const int DATATYPE_POLICY_EXTRA6 = 306;
        private const int DATATYPE_POLICY_EXTRA7 = 307;
        private const int DATATYPE_POLICY_EXTRA8 = 308;

        /// <summary>
        /// Fills cells of a row from lines of the form "key=value". Empty lines and keys starting
        /// with '@' are skipped. Any other key, with its leading '#' removed, is a column id that
        /// ColumnData.FindColPosition maps to a cell position, and unknown ids (-1) are ignored. A
        /// value goes either through the message table or through the data-type switch below. Types
        /// the switch does not list are not stored at all.
        /// </summary>
        private void InsertDataInList(RowData row, String[] Data)
        {
            int index = -1;
            String[] datum;
            String name, value;

            foreach (string datumLine in Data)
            {
                if (datumLine != "")
                {
                    // Only the text between the first and second '=' is kept, so "#12=a=b" loads
                    // "a". A line without '=' gives an empty value.
                    datum = datumLine.Split(new char[] { '=' });
                    name = datum[0];
                    value = "";
                    if (datum.Length > 1)
                    {
                        value = datum[1];
                    }

                    if (!(name.StartsWith("@")))
                    {
                        // "#12" becomes column id 12. This parse and the message-index parse at
                        // the next level are outside the try block, so a non-numeric key or index
                        // throws out of the method.
                        index = ColumnData.FindColPosition(int.Parse(name.TrimStart(new Char[] { '#' })));
                        if (index != -1)
                        {
                            // While a row is being loaded (_loadRow set), only columns flagged
                            // loadFromFile take data from the lines. At other times every known
                            // column does.
                            if (row.cells[index].column.loadFromFile || !_loadRow)
                            {
                                if (row.cells[index].column.msgStart != 0)
                                {
                                    // The value is a 1-based offset into the language messages
                                    // starting at msgStart. For msgStart 500 and value "3", the
                                    // cell shows message 502 and its tag keeps 3, so the choice
                                    // survives a change of language.
                                    row.cells[index].value = _lang.GetMessage(row.cells[index].column.msgStart + int.Parse(value) - 1);
                                    row.cells[index].tag = int.Parse(value);
                                }
                                else
                                {

                                    // A conversion failure in any case of the switch is swallowed,
                                    // which leaves the cell's previous value in place.
                                    try
                                    {
                                        switch (row.cells[index].column.dataType)
                                        {
                                            case DATATYPE_OPERATION:
                                            case DATATYPE_OPERATION_REPEAT:
                                                {
                                                    // Only the exact text "1" counts as true. "0", "",
                                                    // "yes" and anything else give false.
                                                    if (value == "1") row.cells[index].value = true;
                                                    else row.cells[index].value = false;
                                                }
                                                break;
                                            case LanguageConstants.eREPETITION:
                                                {
                                                    // The repetition count is stored as an int, the type
                                                    // that EditorTBEndEdit and the list-run code cast it
                                                    // back to.
                                                    row.cells[index].value = int.Parse(value);
                                                }
                                                break;
                                            case LanguageConstants.TL:
                                            case LanguageConstants.TH:
                                            case LanguageConstants.TS:
                                                {
                                                    // Dimension and policy cells are filled only when
                                                    // list dimensions are enabled. Otherwise their
                                                    // loaded text is dropped.
                                                    if (ColumnData.EnabledListDimensions)
                                                    {
                                                        row.cells[index].value = TypeConversion.StringToValue(row.cells[index].type, value, row.cells[index].column.decimals);
                                                        // The header records which of the three dimensions
                                                        // this cell holds, as the text "TL", "TH" or "TS".
                                                        row.cells[index].header = (row.cells[index].column.dataType == LanguageConstants.TL) ? "TL" : (row.cells[index].column.dataType == LanguageConstants.TH) ? "TH" : "TS";
                                                    }
                                                }
                                                break;
                                            case LanguageConstants.ePOLICY:
                                                {
                                                    if (ColumnData.EnabledListDimensions)
                                                    {
                                                        // The policy is kept as the raw string, with no
                                                        // conversion.
                                                        row.cells[index].value = value;
                                                        row.cells[index].header = "Policy";
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies value, and tag for message columns, from original to copy for every cell whose
        /// column type is outside the list below. The list covers the field code, the three
        /// dimensions, all policy kinds, variables and the eight EXTRA codes, so those cells of
        /// copy keep their own values. Cells are paired by position, so both rows must share the
        /// same column layout.
        /// </summary>
        private void CopyNonProgCells(RowData original, RowData copy)
        {
            for (int cellCount = 0; cellCount < original.cells.Length; cellCount++)
            {
                if (original.cells[cellCount].column.dataType != DATATYPE_FIELD &&
                    original.cells[cellCount].column.dataType != LanguageConstants.TS &&
                    original.cells[cellCount].column.dataType != LanguageConstants.ePOLICY &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_AUX &&
                    original.cells[cellCount].column.dataType != LanguageConstants.TH &&
                    original.cells[cellCount].column.dataType != LanguageConstants.TL &&
                    original.cells[cellCount].column.dataType != LanguageConstants.ePOLICY_EXPLANABLE &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_NODE &&
                    original.cells[cellCount].column.dataType != LanguageConstants.ePOLICY_BOX &&
                    original.cells[cellCount].column.dataType != LanguageConstants.ePOLICY_BENDER &&
                    original.cells[cellCount].column.dataType != LanguageConstants.ePOLICY_FIXED_ROLLER &&
                    original.cells[cellCount].column.dataType != LanguageConstants.eVARIABLE &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA1 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA2 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA3 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA4 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA5 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA6 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA7 &&
                    original.cells[cellCount].column.dataType != DATATYPE_POLICY_EXTRA8)
                {
                    copy.cells[cellCount].value = original.cells[cellCount].value;
                    if (copy.cells[cellCount].column.msgStart != 0)
                    {
                        // se copiano messaggi dipendenti dalla lingua, copio il tag se ci sono
                        copy.cells[cellCount].tag = original.cells[cellCount].tag;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the column geometry and the horizontal scroll bar from ColumnData and always
        /// returns true. The editors take swapped selection colours, with background from
        /// TextColorSelection and foreground from BkColorSelection, so an open editor stands out
        /// from the selected row. Widths are re-read from the registry under
        /// _applicationRegistryName before _columnsWidth is rebuilt.
        /// </summary>
        private bool LoadConfiguration()
        {
            _editorCB.BackColor = TextColorSelection;
            _editorCB.ForeColor = BkColorSelection;

            _editorTB.BackColor = TextColorSelection;
            _editorTB.ForeColor = BkColorSelection;

            _redraw = true;

            ColumnData.ReadColWidthFromReg(_applicationRegistryName);

            _columnsWidth.Clear();

            _selectorWidth = ColumnData.SelectorWidth;
            // The row-selector strip is never narrower than MIN_HEADER_WIDTH, even if the registry
            // holds a smaller width.
            if (_selectorWidth < MIN_HEADER_WIDTH) _selectorWidth = MIN_HEADER_WIDTH;

            int colPos = _selectorWidth;
            ColumnData currCol;

            for (int cntCol = 0; cntCol < ColumnData.Columns.Count; cntCol++)
            {
                // The splitter gap is added once, in front of the first non-fixed column, and only
                // when fixed columns exist. For a selector of 20, fixed widths 50 and 60 and a
                // splitter of 4, xPos values are 20, 70 and then 134.
                if (ColumnData.FixedColumnsCount > 0 && cntCol == ColumnData.FixedColumnsCount) colPos += _splitterWidth;

                currCol = (ColumnData)ColumnData.Columns[cntCol];
                // _columnsWidth is index-aligned with ColumnData.Columns, and every later method
                // relies on that.
                _columnsWidth.Add(new ColumnWidthInfo(currCol.defaultWidth, colPos, currCol.Caption, cntCol));

                colPos += currCol.defaultWidth;
            }

            _fixedWidth = ColumnData.FixedColumnsWidth;

            // The width of the scrollable columns, which is compared with the space to the right
            // of the fixed part to decide whether the scroll bar is needed.
            int BodyWidth = ColumnData.TotalColumnsWidth - ColumnData.FixedColumnsWidth;

            ResetGrid();

            hScrollBar1.Top = this.Height - hScrollBar1.Height;
            // The scroll bar covers only the area right of the selector, the fixed columns and the
            // splitter.
            hScrollBar1.Width = this.Width - (_fixedWidth + _selectorWidth + _splitterWidth);
            hScrollBar1.SmallChange = 1;
            hScrollBar1.Left = _fixedWidth + _selectorWidth + _splitterWidth;
            // Maximum is the number of scrollable columns and both change steps are 1, so each
            // step moves by one column and Value is the index of the first visible one. For 10
            // columns with 2 fixed and 1 excluded, Maximum is 7.
            hScrollBar1.Maximum = ColumnData.ColumnsCount - ColumnData.FixedColumnsCount - ColumnData.ExcludeColumnsCount;
            hScrollBar1.Value = _firstVisibleCol;
            hScrollBar1.LargeChange = 1;
            hScrollBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // The bar is shown when the body is wider than the space left for it. This method
            // never hides it, so an already visible bar stays visible.
            if (BodyWidth > (this.Width - (_fixedWidth + _selectorWidth + _splitterWidth))) hScrollBar1.Visible = true;

            _redraw = true;

            SetOpenDialog();

            return true;
        }

        /// <summary>
        /// Commits the combo-box editor, and does nothing when the combo is hidden. UpdateCBItem
        /// stores the selection and hides the combo. endEditCellHandler then fires for any
        /// committed cell, while cellChanged and Modified follow only a real change of text. Focus
        /// returns to the grid in every case.
        /// </summary>
        private void EditorCBEndEdit()
        {

            if (!_editorCB.Visible)
                return;

            bool changed;
            // Null when no cell was attached to the combo's Tag, and then no handler runs.
            CellData x = UpdateCBItem(out changed);
            if (x != null)
            {
                if (endEditCellHandler != null)
                    endEditCellHandler(x.row.index, x.col);

                // solo se è variato il setting chiamo l'evento per il salvataggio
                if (changed)
                    if (cellChanged != null)
                        cellChanged(x.row.index, x.col);
                // The row is repainted even when nothing changed, since UpdateCBItem may have
                // written the mirror column of the same row.
                x.row.redraw = true;
                this.Invalidate();

                if(changed)
                    Modified = true;

                // CheckField runs after every commit, whether or not the text changed.
                CheckField();
            }

            this.Focus();
        }

        /// <summary>
        /// Commits the text-box editor into the cell held in its Tag. A null Tag returns before the
        /// editor is hidden. Unlike the combo path, both handlers fire and Modified is set even
        /// when the text is unchanged.
        /// </summary>
        private void EditorTBEndEdit()
        {
            if (!_editorTB.Visible)
                return;
            try
            {
                CellData cell = (CellData)_editorTB.Tag;
                if (cell == null)
                    return;

                cell.redraw = true;
                // With dimensions enabled, dimension and policy-offset cells accept text that will
                // not convert. The text is kept as a raw string expression, which
                // ResolveRowsExpressionInList later looks up by name.
                if (ColumnData.EnabledListDimensions && (cell.column.dataType == LanguageConstants.TL ||
                                                         cell.column.dataType == LanguageConstants.TH ||
                                                         cell.column.dataType == LanguageConstants.TS ||
                                                         cell.column.dataType == LanguageConstants.ePOLICY_BOX ||
                                                         cell.column.dataType == LanguageConstants.ePOLICY_BENDER ||
                                                         cell.column.dataType == LanguageConstants.ePOLICY_FIXED_ROLLER))
                {
                    try
                    {
                        cell.value = TypeConversion.StringToValue(cell.type, _editorTB.Text, cell.column.decimals);
                    }
                    catch (System.Exception)
                    {
                        cell.value = _editorTB.Text;
                    }
                }
                else
                {
                    // For every other column a failed conversion jumps to the outer catch. The
                    // cell keeps its old value, no handler fires and Modified stays unset, but the
                    // editor is still hidden.
                    cell.value = TypeConversion.StringToValue(cell.type, _editorTB.Text, cell.column.decimals);
                }
                if (cell.column.dataType == LanguageConstants.eREPETITION)
                    //cella di tipo ripetizioni
                    cell.row.currRepeater = (int)cell.value;

                if(endEditCellHandler!=null)
                    endEditCellHandler(cell.row.index, cell.col);
                if(cellChanged!=null)
                    cellChanged(cell.row.index, cell.col);

                Modified = true;
            }
            catch (System.Exception)
            {
            }

            _editorTB.Visible = false;

            this.Focus();
        }

        /// <summary>
        /// Writes the combo selection into its cell and hides the combo, returning the cell or
        /// null. changed starts true and turns false only when the new text equals the old string
        /// value. The tag becomes the 1-based selection index. For explainable-policy cells it also
        /// sets the row's mirror column, from the entry's parity or from a fictitious-field entry,
        /// unless MirrorSettings forces it off.
        /// </summary>
        private CellData UpdateCBItem(out bool changed)
        {
            CellData cell = (CellData)_editorCB.Tag;
            changed = true;
            if (cell != null)
            {
                cell.redraw = true;
                if (_editorCB.Text != null)
                {
                    //confronto il vecchio valore con il nuovo
                    String oldVal = "";
                    // The old value is cast to String, so the cell must hold a string or null.
                    if (cell.value != null) oldVal = (String)cell.value;

                    // se il contenuto della combo è vuoto ricarico la prima voce di default
                    if (_editorCB.SelectedIndex == -1) _editorCB.SelectedIndex = 0;
                    cell.value = _editorCB.Text;
                    if (oldVal == _editorCB.Text)
                        changed = false;
                    // nel campo tag del CellData dovrò mettere il valore del mirror da inserire nel campo previsto
                    // ricerco se campo fittizio, al caso modificare indice ed offset per il valore da inserire del mirror
                    int ixNewValue = _editorCB.SelectedIndex;
                    // By default every second entry mirrors: index 1 gives 2 % 2 == 0, so true,
                    // and index 2 gives false.
                    bool newMirrorValue = (ixNewValue + 1) % 2 == 0;
                    if (cell.column.dataType == LanguageConstants.ePOLICY_EXPLANABLE &&
                        _editorCB.SelectedIndex >= cell.column.msgCount &&
                        ColumnData.FictitiusFields != null && ColumnData.FictitiusFields.FictitiousFields.Count > 0)
                    {
                        // Entries past the cell's own msgCount messages come from the
                        // fictitious-field list. With msgCount 4 and SelectedIndex 5, entry 1 is
                        // used, and if its Value is 7 then ixNewValue is 6 and the tag becomes 7,
                        // with the mirror flag taken from that entry.
                        ixNewValue = ColumnData.FictitiusFields.FictitiousFields[_editorCB.SelectedIndex - cell.column.msgCount].Value - 1;
                        newMirrorValue = ColumnData.FictitiusFields.FictitiousFields[_editorCB.SelectedIndex - cell.column.msgCount].MirrorField;
                    }
                    cell.tag = ixNewValue + 1;

                    if (cell.column.dataType == LanguageConstants.ePOLICY_EXPLANABLE &&
                        ColumnData.MirrorColKey != -1)
                    {
                        // MirrorSettings is indexed by the raw combo index, not by the remapped
                        // one. A missing array, an index past its end or a false entry applies the
                        // computed mirror flag, while a true entry forces the mirror column to
                        // false.
                        if (ColumnData.MirrorSettings == null || _editorCB.SelectedIndex >= ColumnData.MirrorSettings.Length || !ColumnData.MirrorSettings[_editorCB.SelectedIndex])
                            cell.row.cells[ColumnData.MirrorColKey].value = newMirrorValue;
                        else if (ColumnData.MirrorSettings != null && ColumnData.MirrorSettings[_editorCB.SelectedIndex])
                            cell.row.cells[ColumnData.MirrorColKey].value = false;
                    }
                    else
                    {
                        // Non-policy cells, or a grid without a mirror column, leave here with the
                        // same result as the common exit below, minus the mirror update.
                        _editorCB.Visible = false;
                        return cell;
                    }
                }
            }

            _editorCB.Visible = false;
            return cell;
        }

        /// <summary>
        /// Puts the configured caption back on the header of every variable-type column, undoing
        /// SetVariableColumnCaption.
        /// </summary>
        private void ResetVariableColumnCaption()
        {
            for (int cntCol = 0; cntCol < ColumnData.Columns.Count; cntCol++)
            {
                if (((ColumnData)ColumnData.Columns[cntCol]).dataType == LanguageConstants.eVARIABLE)
                {
                    _columnsWidth[cntCol].header = ((ColumnData)ColumnData.Columns[cntCol]).Caption;
                }
            }
        }

        /// <summary>
        /// When the row is selected, variable columns show that row's own cell header in place of
        /// the configured caption, so the column titles can differ from row to row. An unselected
        /// row restores the captions.
        /// </summary>
        private void SetVariableColumnCaption(RowData row)
        {
            ColumnData currCol;
            CellData currCell;
            ColumnWidthInfo currWidthInfo;

            for (int cntCol = 0; cntCol < ColumnData.Columns.Count; cntCol++)
            {
                currCol = (ColumnData)ColumnData.Columns[cntCol];
                currWidthInfo = (ColumnWidthInfo)_columnsWidth[cntCol];
                if (currCol.dataType == LanguageConstants.eVARIABLE)
                {
                    currWidthInfo.header = (row.selected) ? row.cells[cntCol].header : currCol.Caption;
                }
            }
        }

        /// <summary>
        /// After a horizontal scroll, lays the scrollable columns out again starting from the first
        /// visible one. They start right after the last fixed column plus the splitter, or after
        /// the selector when there are no fixed columns. Columns scrolled off to the left keep
        /// their old xPos and are skipped when drawing.
        /// </summary>
        private void AdjustLeftColumnPosition()
        {
            int colPos = _selectorWidth;
            if (ColumnData.FixedColumnsCount > 0)
                colPos = _columnsWidth[ColumnData.FixedColumnsCount - 1].xPos + _columnsWidth[ColumnData.FixedColumnsCount - 1].width + _splitterWidth;

            for (int cntCol = ColumnData.FixedColumnsCount + _firstVisibleCol; cntCol < ColumnData.Columns.Count; cntCol++)
            {
                _columnsWidth[cntCol].xPos = colPos;
                colPos += _columnsWidth[cntCol].width;
            }
        }

        /// <summary>
        /// Shifts every column after startFrom so that it starts where its predecessor ends, with
        /// -1 meaning a full layout from the selector. If column 1 sits at 70 with width 80, column
        /// 2 moves to 150. No splitter gap is added on this path.
        /// </summary>
        private void AdjustColumnPosition(int startFrom)
        {
            int colPos;
            if (startFrom == -1)
                colPos = _selectorWidth;
            else
                colPos = _columnsWidth[startFrom].xPos + _columnsWidth[startFrom].width;

            for (int cntCol = startFrom + 1; cntCol < ColumnData.Columns.Count; cntCol++)
            {
                _columnsWidth[cntCol].xPos = colPos;
                colPos += _columnsWidth[cntCol].width;
            }
        }

        /// <summary>
        /// Opens a file dialog for the cell, wrapped in the begin-edit and end-edit handlers, and
        /// returns the chosen file names or null. _openDlg is used when set, and openFileDialog
        /// otherwise. With GenericLister set to "1" in the CNCBOARD ini section, the filter becomes
        /// GenericListerFilter, which defaults to all files.
        /// </summary>
        private String[] ShowOpenDialog(RowData row, CellData cell)
        {
            String[] lstFileName = null;
            string filterALLfiles = TpaIni.GetIniStringInSection("CNCBOARD", "GenericListerFilter", "All files (*.*)|*.*");

            if (beginEditCellHandler != null)
                beginEditCellHandler(row.index, cell.col);
            if (TpaIni.GetIniStringInSection("CNCBOARD", "GenericLister", "0") == "1")
                if (_openDlg != null)
                    _openDlg.Filter = filterALLfiles;
            if (_openDlg != null)
            {
                if (_openDlg.ShowDialog() == DialogResult.OK)
                {
                    if (_openDlg.FileName != "")
                    {
                        lstFileName = _openDlg.FileNames;
                        // When the last directory is remembered, the folder of the first chosen
                        // file goes to the registry and the dialog's next start folder is read
                        // back through GetProgramPath. The fallback dialog skips this step.
                        if (_getLastDirectoryProgram && lstFileName.Length > 0)
                        {
                            WriteRegPath(lstFileName[0]);
                            _openDlg.InitialDirectory = GetProgramPath();
                            
                        }
                    }
                }
            }
            else
            {
                if (TpaIni.GetIniStringInSection("CNCBOARD", "GenericLister", "0") == "1")
                    openFileDialog.Filter = filterALLfiles;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != "")
                    {
                        lstFileName = openFileDialog.FileNames;
                    }
                }
            }
            // The end handler fires even when the dialog is cancelled, so every begin is matched
            // by an end.
            if (endEditCellHandler != null)
                endEditCellHandler(row.index, cell.col);

            return lstFileName;
        }

        /// <summary>
        /// Saves the folder of an existing file as LastProgDir under a Lister key below
        /// HKCU\Software, creating the keys as needed. Paths that do not exist are ignored.
        /// </summary>
        private void WriteRegPath(String file)
        {
            if (System.IO.File.Exists(file))
            {
                FileInfo info = new FileInfo(file);
                using (RegistryKey software = Registry.CurrentUser.CreateSubKey("Software"))
                using (RegistryKey vendor = software.CreateSubKey("Example Vendor"))
                using (RegistryKey app = vendor.CreateSubKey("Lister"))
                    app.SetValue("LastProgDir", info.DirectoryName);
            }
        }

        /// <summary>
        /// Sets value on every cell of the active row with the given data type that is enabled and
        /// already non-null, then refreshes. An empty grid or an out-of-range active row does
        /// nothing.
        /// </summary>
        public void UpdateDataGenericCell(int type, String value)
        {
            if (Rows.Count == 0 || _activeRow >= Rows.Count || _activeRow < 0)
                return;

            RowData activeRow = (RowData)Rows[_activeRow];
            foreach (CellData activeRowCells in activeRow.cells)
                if (activeRowCells.column.dataType == type && activeRowCells.value != null && !activeRowCells.disabled)
                    activeRowCells.value = value;
            Refresh();
        }

        /// <summary>
        /// varCaptions has the form "id=caption||id=caption". The nth enabled, non-null variable
        /// cell is paired with the nth entry, and only cells whose id equals indexR receive the
        /// value. For "3=A||5=B" and indexR 5, the second variable cell is updated. There is no
        /// check on _activeRow here.
        /// </summary>
        public void UpdateDataCell(int indexR, Object value)
        {
            int index = 0;
            RowData activeRow = (RowData)Rows[_activeRow];
            string[] captions = activeRow.varCaptions.Split(new string[] { "||" }, StringSplitOptions.None);
            String rowIndex;
            foreach (CellData activeRowCells in activeRow.cells)
            {
                if (activeRowCells.column.dataType == LanguageConstants.eVARIABLE && activeRowCells.value != null && !activeRowCells.disabled)
                {
                    rowIndex = captions[index].Split(new Char[] { '=' })[0];
                    if (Int32.Parse(rowIndex) == indexR)
                        activeRowCells.value = value;
                    index++;
                }
            }
            Refresh();
        }
        #region Public Override
        /// <summary>
        /// Looks up an execution row by its number through FindExeRow and drops the position it
        /// also reports.
        /// </summary>
        public RowData GetExeRow(long row)
        {
            int index;
            return FindExeRow(row, out index, false);
        }

        public int GetNextExeRowWithRep(int actualRow)
        {
            return FindIndexNextExeRow(actualRow);
        }

        /// <summary>
        /// Fills rowData with the serialized data of the execution row and returns true. When no
        /// row is found, rowData is left unchanged and the result is false.
        /// </summary>
        public bool GetRow(long row, ref string rowData)
        {
            int index;
            RowData r = FindExeRow(row, out index, false);
            if (r != null)
            {
                rowData = r.GetRowData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shortens a path for display by removing the program base folder from program files, or
        /// the list base folder from list files. The folder test is a case-insensitive substring
        /// match. Regex.Escape makes the separators literal, and the replace removes every
        /// case-insensitive occurrence, so "C:\Progs\sub\p" becomes "sub\p" when _baseDir is
        /// "C:\Progs". Other paths come back as given.
        /// </summary>
        public static string CompactFileName(string fileName)
        {
            string dir = Path.GetDirectoryName(fileName);
            if (dir.ToUpper(CultureInfo.InvariantCulture).Contains(_baseDir.ToUpper(CultureInfo.InvariantCulture)) &&
                IsProgram(fileName))
            {
                fileName = System.Text.RegularExpressions.Regex.Replace(fileName, System.Text.RegularExpressions.Regex.Escape(_baseDir + Path.DirectorySeparatorChar), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            else if (dir.ToUpper(CultureInfo.InvariantCulture).Contains(_baseListDir.ToUpper(CultureInfo.InvariantCulture)) &&
                     IsList(fileName))
            {
                fileName = System.Text.RegularExpressions.Regex.Replace(fileName, System.Text.RegularExpressions.Regex.Escape(_baseListDir + Path.DirectorySeparatorChar), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            return fileName;
        }

        /// <summary>
        /// Resolves a file name to a full path, trying in this order: the name as an existing list
        /// (only when allowList) or program, then any existing file when GenericLister is "1", then
        /// the name under _baseListDir for lists (only with allowList), then the name under
        /// _baseDir for programs. It returns "" when none match, which WriteRowData treats as
        /// failure.
        /// </summary>
        public static string FullFileName(string filename, bool allowList)
        {
            if (File.Exists(filename))
            {
                if (((IsList(filename) && allowList) != false) || IsProgram(filename)) return Path.GetFullPath(filename);
            }
            if (File.Exists(filename) && TpaIni.GetIniStringInSection("CNCBOARD", "GenericLister", "0") == "1")
            {
                return Path.GetFullPath(filename);
            }
            if (File.Exists(Path.Combine(_baseListDir, filename)) && IsList(filename))
            {
                if (allowList) return Path.Combine(_baseListDir, filename);
            }
            if (File.Exists(Path.Combine(_baseDir, filename)) && IsProgram(filename))
            {
                return Path.Combine(_baseDir, filename);
            }
            return "";
        }

        /// <summary>
        /// Returns the screen rectangle of the first visible cell of the given type in the row.
        /// Fixed columns always count, and scrollable columns count only from _firstVisibleCol on.
        /// A null row or no match gives an all-zero rectangle, and a null row has no top or height
        /// either.
        /// </summary>
        public Rectangle GetCellOfRowPosition(RowData row, int dataType)
        {
            int x1 = 0, x2 = 0;
            int y = 0, y2 = 0;
            if (row != null)
            {

                y = row.yPos;
                y2 = _rowHeigth;
                for (int i = 0; i < _columnsWidth.Count; i++)
                {
                    if (i < ColumnData.FixedColumnsCount || i >= ColumnData.FixedColumnsCount + _firstVisibleCol)
                    if (row.cells[i].column.dataType == dataType)
                    {
                        ColumnWidthInfo colw = (ColumnWidthInfo)_columnsWidth[i];
                        x1 = colw.xPos;
                        x2 = colw.width;
                        break;
                    }
                }
            }

            Rectangle rect = new Rectangle(x1, y, x2, y2);

            return rect;
        }

        public void SelectRow(int numRow)
        {
            SelectSingleRow(numRow);
            _redraw = true;
            Invalidate();
        }

        /// <summary>
        /// numRow counts positions in run order, and GetRelativeRowIndex turns that into a row
        /// index.
        /// </summary>
        public void SelectRowAbs(int numRow)
        {
            SelectRow(GetRelativeRowIndex(numRow));
        }

        /// <summary>
        /// Ritorna l'indice di un lavorazione relativamente alla posizione della lavorazione nella lista
        /// Ripetizioni ed eventuali Liste comprese
        /// Lavorazioni disabilitate escluse
        /// </summary>
        /// <param name="numRowAbs"></param>
        /// <returns></returns>
        private int GetRelativeRowIndex(int numRowAbs)
        {

            bool firstRep = true;
            int ripe;
            bool onlyEnd = _endRow != -1;
            for (int numRep = 0; numRep < ListRepetitions; numRep++)
            {
                for (int i = 0; i < _level1Rows.Count; i++)
                {
                    // prestare attenzione a cosa contiene _level1Rows, in essa possono esserci lavorazioni o liste
                    if (!firstRep && !onlyEnd || (i >= StartRow - 1 && !onlyEnd || i <= _endRow - 1 && i >= StartRow - 1))
                    {
                        RowData row = (RowData)_level1Rows[i];
                        if (ColumnData.EnableColKey == -1 || (bool)(row.cells[ColumnData.EnableColKey].value))
                        {
                            // Plain rows are counted once here, whatever their repeat count. Only
                            // list rows multiply their children.
                            ripe = (ColumnData.RepeaterColKey == -1) ? 1 : (int)row.cells[ColumnData.RepeaterColKey].value;
                            if (row.islist)
                            {
                                // riferimento ad una lista di sottolivello
                                for (int ripeSon = 0; ripeSon < ripe; ripeSon++)
                                {
                                    for (int iSon = 0; iSon < row.sons.Count; iSon++)
                                    {
                                        RowData rowSon = (RowData)row.sons[iSon];
                                        if (ColumnData.EnableColKey == -1 || (bool)(rowSon.cells[ColumnData.EnableColKey].value))
                                        {
                                            // row.index is 1-based, so the returned value is that
                                            // index minus one.
                                            if (--numRowAbs < 0) return (rowSon.index - 1);
                                        }
                                    }
                                }
                            }
                            else if (--numRowAbs < 0)
                                return (row.index - 1);
                        }
                    }
                }
                firstRep = false;
            }
            return 0;
        }

        /// <summary>
        /// Stores the bench position on the active row's current positioning when that number is
        /// positive. Otherwise, or when no row is active, it becomes the control-level BenchData.
        /// </summary>
        public void SetActualBench(BenchPosition benchPosition)
        {
            if (_activeRowData == null)
            {
                BenchData = benchPosition;
                return;
            }

            int current = _activeRowData.GetActivePositioning();
            if (current > 0) _activeRowData.SetBenchPositioning(current, benchPosition);
            else BenchData = benchPosition;
        }

        /// <summary>
        /// List 0 returns the control's own Criterion. N greater than 0 takes the policy cell of
        /// the Nth list row in Rows as a string, and returns true with an empty criterion when the
        /// grid has no policy column. Fewer than N lists, or a negative N, gives false.
        /// </summary>
        public bool GetRelativeListPolicy(int listNumber, ref String criterion)
        {
            criterion = "";
            if (listNumber == 0)
            {
                criterion = Criterion;
                return true;
            }
            else
                // devo cercare la n-esima lista ed i suoi bench positionng
            {
                int k = 0;
                foreach (RowData row in Rows)
                {
                    if (row.islist)
                    {
                        k++;
                        if (k == listNumber)
                        {
                            int j = ColumnData.FindColPosition(LanguageConstants.ePOLICY);
                            if (j >= 0)
                                criterion = row.cells[j].value.ToString();

                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// listRelativePositions is always assigned. It holds the stored bench data when list 0, or
        /// the Nth list row, has some, and returns true. Otherwise it holds a new BenchPosition and
        /// returns false, including when the Nth list exists but has no bench data.
        /// </summary>
        public bool GetRelativeListPosition(int listNumber, out BenchPosition listRelativePositions)
        {
            if (listNumber == 0)
            {
                if (HasBanchData)
                {
                    listRelativePositions = BenchData;
                    return true;
                }
            }
            else
            // devo cercare la n-esima lista ed i suoi bench positionng
            {
                int k = 0;
                foreach (RowData row in Rows)
                {
                    if (row.islist)
                    {
                        k++;
                        if (k == listNumber)
                        {
                            if (row.hasBanchData)
                                listRelativePositions = row.benchData;
                            else
                                break;
                            return true;
                        }
                    }
                }
            }
            listRelativePositions = new BenchPosition();
            return false;

        }

        /// <summary>
        /// Looks up an expression by case-insensitive exact text. The first match wins, and value
        /// is left unchanged when nothing matches.
        /// </summary>
        public bool GetExpressionsValue(List<ExpressionData> expressionDataCollection, string expression, ref double value)
        {
            foreach (ExpressionData data in expressionDataCollection)
            {
                if (data.Expression.ToUpper(CultureInfo.InvariantCulture) == expression.ToUpper(CultureInfo.InvariantCulture))
                {
                    value = data.Value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each non-list row of list listNumber, clears processedValue of the six dimension
        /// columns and resolves each non-double value, upper-cased, into processedValue through the
        /// expression table. A child row takes the running count of list rows seen so far, so it
        /// belongs to the last list row before it, and a top-level row belongs to 0. It stops at
        /// the first unresolved value, reports its row and text, and returns false.
        /// </summary>
        public bool ResolveRowsExpressionInList(int listNumber, List<ExpressionData> expressionDataCollection, ref int unresolvedRow, ref string unresolvedExpression)
        {
            int k = 0;
            int numListRealTime = 0;
            int[] dims = new int[6];
            dims[0] = ColumnData.FindColPosition(LanguageConstants.TL);
            dims[1] = ColumnData.FindColPosition(LanguageConstants.TH);
            dims[2] = ColumnData.FindColPosition(LanguageConstants.TS);
            dims[3] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_BOX);
            dims[4] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_BENDER);
            dims[5] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_FIXED_ROLLER);

            double newValue;
            foreach (RowData row in Rows)
            {
                if (row.islist)
                {
                    numListRealTime++;
                    // For listNumber 2, reaching the third list row ends the scan, since no later
                    // row can belong to list 2. With listNumber 0 the whole grid is scanned.
                    if (numListRealTime > listNumber && listNumber > 0)
                        break;
                }
                else
                {
                    k = row.isChild ? numListRealTime : 0;
                    if (k == listNumber)
                        foreach (int dim in dims)
                        {
                            if (dim >= 0)
                            {
                                row.cells[dim].processedValue = null;
                                // Numeric cells keep processedValue null. The check compares the
                                // runtime type name, so only a boxed double counts as a number.
                                if (row.cells[dim].value.GetType().ToString() != "System.Double")
                                {
                                    newValue = 0.0f;
                                    if (!GetExpressionsValue(expressionDataCollection, row.cells[dim].value.ToString().ToUpper(CultureInfo.InvariantCulture),
                                        ref newValue))
                                    {
                                        unresolvedRow = row.index;
                                        unresolvedExpression = row.cells[dim].value.ToString().ToUpper(CultureInfo.InvariantCulture);
                                        return false;
                                    }
                                    row.cells[dim].processedValue = newValue;
                                }
                            }
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills three parallel collections with one entry per list: entry 0 for the main list,
        /// then one per list row in Rows order, and sets listCount to the number of list rows. List
        /// rows give their TL, TH and TS doubles, with 0 for a missing column or a non-numeric
        /// value. Every other row appends its six dimension texts to its list's BaseRowData, and
        /// non-numeric texts also go into that list's expression list.
        /// </summary>
        public void GetBenchOptimizerInfo(ref int listCount, List<List<string>> expressionsDataCollection,
            List<BaseListData> listDimensionsCollection, List<BaseRowData> baseRowDataCollection)
        {
            listCount = 0;
            int[] dims = new int[6];
            string length = "";
            dims[0] = ColumnData.FindColPosition(LanguageConstants.TL);
            dims[1] = ColumnData.FindColPosition(LanguageConstants.TH);
            dims[2] = ColumnData.FindColPosition(LanguageConstants.TS);
            dims[3] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_BOX);
            dims[4] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_BENDER);
            dims[5] = ColumnData.FindColPosition(LanguageConstants.ePOLICY_FIXED_ROLLER);

            // Insert main list info
            listDimensionsCollection.Add(new BaseListData(ThicknessLow, ThicknessHigh, ThicknessStep));
            BaseRowData row = new BaseRowData();
            baseRowDataCollection.Add(row);
            List<string> expressions = new List<string>();
            expressionsDataCollection.Add(expressions);


            foreach (RowData rowData in Rows)
            {
                if (rowData.islist)
                {
                    ++listCount;
                    double[] dimList = new double[3] { 0.0, 0.0, 0.0 };
                    for (int i = 0; i < 3; ++i)
                    {
                        if (dims[i] >= 0)
                        {
                            if (rowData.cells[dims[i]].value.GetType().ToString() == "System.Double")
                                dimList[i] = (double)rowData.cells[dims[i]].value;
                        }
                    }

                    // Insert child list info
                    listDimensionsCollection.Add(new BaseListData(dimList));
                    row = new BaseRowData();
                    baseRowDataCollection.Add(row);
                    expressions = new List<string>();
                    expressionsDataCollection.Add(expressions);
                }
                else
                {
                    // Child rows go to the entry of the most recent list row (listCount), and
                    // top-level rows go to entry 0.
                    row = baseRowDataCollection[rowData.isChild ? listCount : 0];
                    foreach (int dim in dims)
                    {
                        if (dim >= 0)
                        {
                            if (rowData.cells[dim].value.GetType().ToString() != "System.Double")
                            {
                                length = rowData.cells[dim].value.ToString().ToUpper(CultureInfo.InvariantCulture);
                                expressionsDataCollection[rowData.isChild ? listCount : 0].Add(length);
                            }
                            else
                                length = Conversion.DoubleToString((double)rowData.cells[dim].value);

                            // The position of the dimension column picks which of the six
                            // BaseRowData lists receives the text, so Lengths, Heights and so on
                            // each gain one item per row.
                            if (dim == dims[0])
                                row.Lengths.Add(length);
                            else if (dim == dims[1])
                                row.Heights.Add(length);
                            else if (dim == dims[2])
                                row.Thickness.Add(length);
                            else if (dim == dims[3])
                                row.OffsetsX.Add(length);
                            else if (dim == dims[4])
                                row.OffsetsY.Add(length);
                            else if (dim == dims[5])
                                row.OffsetsZ.Add(length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Nth list row in Rows order, or null for N of 0 or less or when there are
        /// fewer lists.
        /// </summary>
        public RowData GetRowList(int nList)
        {
            int numl = 0;
            if (nList > 0)
                foreach (RowData row in Rows)
                {
                    if (row.islist)
                    {
                        numl++;
                        if (numl == nList)
                            return row;
                    }
                }
            return null;
        }

        public int GetListCountInRows()
        {
            int cl = 0;
            foreach (RowData row in Rows)
            {
                if (row.islist)
                    cl++;
            }
            return cl;
        }

        /// <summary>
        /// Starts a run unless one is already active, in which case it returns false. An open combo
        /// is committed first, while an open text box is closed without storing its text. If the
        /// execution list is not empty, timers are zeroed and the first row and its parent list get
        /// their repeat counters loaded.
        /// </summary>
        public bool StartList()
        {
            if (!ListInStart)
            {
                if (_editorCB.Visible && _editorCB.Left > 0)
                {
                    EditorCBEndEdit();
                }
                if (_editorTB.Visible)
                {
                    _editorTB.Visible = false;
                }
                LoadExeList();
                if (_executionsList.Count > 0)
                {
                    // -1 means no row has run yet, and the first execution entry sits at index 0.
                    _internalExeRow = -1;

                    if (ColumnData.TimerColKey != -1)
                    {
                        foreach (RowData row in _executionsList) row.cells[ColumnData.TimerColKey].value = new TimeSpan(0);
                    }
                    RowData exe = (RowData)_executionsList[_internalExeRow + 1];
                    if (exe.isChild)
                    {
                        if (!exe.father.expanded)
                        {
                            // The parent list of the first row is expanded so that the running row
                            // can be seen.
                            ExpandRow(exe.father);
                        }

                        int rep1 = (ColumnData.RepeaterColKey == -1) ? 1 : (int)exe.father.cells[ColumnData.RepeaterColKey].value;
                        exe.father.currRepeater = rep1;
                    }
                    _executionRow = 0;
                    int rep2 = (ColumnData.RepeaterColKey == -1) ? 1 : (int)exe.cells[ColumnData.RepeaterColKey].value;

                    exe.currRepeater = rep2;
                }

                // Listeners are told the grid is now read-only for the duration of the run.
                if(readOnlyChangedHandler!=null)
                    readOnlyChangedHandler(true);
                _listInStart = true;
                _listRepetitionsCurrent = ListRepetitions;

                return true;
            }
            return false;
        }

        #region EndList Overloads
        /// <summary>
        /// Ends the run. The current execution row and its parent get their repeat counters
        /// reloaded and their executed flags cleared, and the parent is collapsed if it was marked
        /// toBeClosed. The selection handlers are raised again for the active row so listeners show
        /// its data. The run flags, the execution position and the repetition counter are reset
        /// every time, and files are unlocked.
        /// </summary>
        public void EndList()
        {
            _timer.Stop();
            if (_exeRow != null)
            {
                int ripe = (ColumnData.RepeaterColKey == -1) ? 1 : (int)_exeRow.cells[ColumnData.RepeaterColKey].value;
                _exeRow.currRepeater = ripe;
                _exeRow.executed = false;
                if (_exeRow.isChild)
                {
                    int repeater = (ColumnData.RepeaterColKey == -1) ? 1 : (int)_exeRow.father.cells[ColumnData.RepeaterColKey].value;
                    _exeRow.father.currRepeater = repeater;
                    _exeRow.father.executed = false;
                    if (_exeRow.father.toBeClosed)
                        CollapseRow(_exeRow.father);
                }
                _exeRow.redraw = true;
                _exeRow = null;

                // forza l'aggiornamento grafico della riga
                if (_activeRow != -1)
                {
                    RowData actualRow = (RowData)_rows[_activeRow];
                    if (selectRowHandler != null)
                        selectRowHandler(actualRow.isChild, actualRow.islist, actualRow);
                    if (actualRow.islist && selectListHandler != null)
                        selectListHandler(actualRow.index, actualRow.fullFileName, actualRow);
                    if (actualRow.isChild && selectListHandler != null)
                        selectListHandler(actualRow.index, actualRow.father.fullFileName, actualRow);
                }

                Invalidate(); //forzo il refresh della griglia per ricolorare tutto
            }
            _executionRow = 0;
          
            if(readOnlyChangedHandler!=null)
                readOnlyChangedHandler(false);
            _listInStart = false;
            _listRepetitionsCurrent = ListRepetitions;
            _filesLocker.UnLockFiles();

        }
        #endregion
       /// <summary>
        /// forza la fine della lista corrente
        /// </summary>
        public void BreakList()
        {

            _timer.Stop();

            if (readOnlyChangedHandler != null)
                readOnlyChangedHandler(false);
            _listInStart = false;
            _redraw = true;

            if (_activeRow != -1)
            {
                RowData actualRow = (RowData)_rows[_activeRow];
                if (selectRowHandler != null)
                    selectRowHandler(actualRow.isChild, actualRow.islist, actualRow);
                if (actualRow.islist && selectListHandler != null)
                    selectListHandler(actualRow.index, actualRow.fullFileName, actualRow);
                if (actualRow.isChild && selectListHandler != null)
                    selectListHandler(actualRow.index, actualRow.father.fullFileName, actualRow);
            }

            Invalidate(); //forzo il refresh della griglia per ricolorare tutto
            _filesLocker.UnLockFiles();
        }

        /// <summary>
        /// Works only while a run is active. It writes the lines into the current execution entry
        /// at _internalExeRow, using that row's stored file names, and returns false otherwise.
        /// </summary>
        public bool WriteData(string[] Dati)
        {
            if (_listInStart)
            {
                RowData row = (RowData)_executionsList[_internalExeRow];
                InsertDatainRow(row.fullFileName,
                    row.cells[ColumnData.FileNameColKey].value.ToString(),
                    row, Dati, false);

                row.redraw = true;
                CheckField();
                this.Invalidate();
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// aggiorna con i dati ricevuti la riga di esecuzione indicata
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="Dati"></param>
        /// <returns></returns>
        public bool WriteRowData(int Row, string[] Dati)
        {
            int exdRow;
            RowData rd;
            rd = FindExeRow(Row, out exdRow, false);
            if (rd != null)
            {
                String filename = FindFileName(Dati);
                if (filename != "")
                {
                    String file = filename;
                    String fullfile = FullFileName(filename, true);
                    if (fullfile == "")
                        return (false);
                    filename = fullfile;
                    rd.cells[ColumnData.FileNameColKey].value = file;
                    rd.fullFileName = filename;
                }

                InsertDatainRow(rd.fullFileName,
                rd.cells[ColumnData.FileNameColKey].value.ToString(),
                rd, Dati, false);
                rd.redraw = true;
                CheckField();
                this.Invalidate();
                return (true);
            }
            return (false);
        }

        #region Master Slave Connection
        /// <summary>
        /// Keeps _machinesInEnd as a set of module numbers that have reached the end, with no
        /// duplicates. It then commits any open text-box edit, which does nothing when the box is
        /// hidden.
        /// </summary>
        internal void NotifyEndMachineToList(int module, bool isInEnd)
        {
            if (isInEnd)
            {
                if (!_machinesInEnd.Contains(module))
                    _machinesInEnd.Add(module);
            }
            else if (_machinesInEnd.Contains(module)) _machinesInEnd.Remove(module);

            EditorTBEndEdit();
        }
        #endregion Master Slave Connection

        /// <summary>
        /// Toggles the run's start marker on the active row, or on its parent list for child rows,
        /// so that exactly one top-level row carries it. Clearing it moves the start back to the
        /// first top-level row and sets _startRow to 1. Nothing changes, and false is returned,
        /// when no row is active or the row's index is past the set end row.
        /// </summary>
        public bool ToggleStartLine()
        {
            if (_activeRow != -1)
            {
                RowData row = (RowData)_rows[_activeRow];
                if (row.index <= _endRow || _endRow == -1)
                {
                    if (!row.isChild)
                    {
                        if (!row.start)
                        {
                            foreach (RowData r in _level1Rows)
                                r.start = false;
                            row.start = true;
                            _startRow = row.index;
                        }
                        else
                        {
                            row.start = false;
                            _startRow = 1;
                            RowData r = (RowData)_level1Rows[0];
                            r.start = true;
                        }
                        _redraw = true;
                        this.Invalidate();
                        return true;
                    }
                    else
                    {
                        if (!row.father.start)
                        {
                            foreach (RowData r in _level1Rows)
                                r.start = false;
                            row.father.start = true;
                            _startRow = row.father.index;
                        }
                        else
                        {
                            row.father.start = false;
                            _startRow = 1;
                            RowData r = (RowData)_level1Rows[0];
                            r.start = true;

                        }
                        _redraw = true;
                        this.Invalidate();
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
