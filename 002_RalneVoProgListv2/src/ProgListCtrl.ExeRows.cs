/*
 * Builds and walks the execution sequence of a program list. Each enabled top-level row in
 * _level1Rows is one position. A list row instead expands into its enabled children, repeated by
 * the parent's repeater value. The whole pass is repeated ListRepetitions times. LoadExeList
 * stores that sequence in _executionsList, and CountExeList counts the same walk; FindExeRow and
 * FindIndexNextExeRow locate a position in it relative to _executionRow and the executed counters.
 * InsertDatainRow fills a row's cells from its CAD file and from key=value data lines,
 * LoadRowDefault resets a row to column defaults, and AdjustIndex rebuilds _level1Rows and the row
 * indices from _rows, which every traversal here reads.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using RalneVo.PreviewInterface.v2;
using RalneVo.WorkBed.v2;
using RalneVo.FieldSelector.v2;
using RalneVo.ClassLibraries;
using RalneVo.FictitiousFields.v2;
using RalneVo.Share.v2;
using RalneVo.StandardOptim.v2;

namespace RalneVo.ProgList.v2
{
    public partial class ProgListCtrl : UserControl
    {
        /// <summary>
        /// Rebuilds _executionsList from scratch in execution order. On the first round, or on
        /// every round when an end row is set, only rows StartRow to _endRow (1-based) are taken;
        /// later rounds without an end row start again from the first row. For example, with
        /// ListRepetitions 2, four rows and StartRow 3, the order is rows 3, 4, then 1, 2, 3, 4.
        /// </summary>
        private void LoadExeList()
        {
            _executionsList.Clear();
            bool first = true;
            int repeater;
            // An _endRow of -1 means no manual selection, so only the first round is cut at
            // StartRow.
            bool manualSelect = _endRow != -1;
            for (int i = 0; i < ListRepetitions; i++)
            {
                for (int l = 0; l < _level1Rows.Count; l++)
                {
                    if (first || manualSelect)
                    {
                        // StartRow and _endRow are 1-based while l is 0-based, hence the -1 on
                        // both bounds.
                        if (l < StartRow - 1) continue;
                        if (l > _endRow - 1 && manualSelect) continue;
                    }
                    var trd = (RowData)_level1Rows[l];
                    // With no enable column every row counts as enabled; otherwise the cell value
                    // must be a boxed bool or the cast throws.
                    if (ColumnData.EnableColKey == -1 || (bool)((trd.cells[ColumnData.EnableColKey] as CellData).value))
                    {
                        if (ColumnData.RepeaterColKey == -1)
                        {
                            repeater = 1;
                        }
                        else
                        {
                            repeater = (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;
                        }

                        if (trd.islist)
                        {
                            // The parent's repeater is copied because the variable is reused for
                            // each child below; the copy fixes how many times the child block is
                            // appended.
                            int listRepeater = repeater;
                            for (int j = 0; j < listRepeater; j++)
                            {
                                bool first2 = true;
                                for (int k = 0; k < trd.sons.Count; k++)
                                {
                                    var trdson = trd.sons[k] as RowData;
                                    if (ColumnData.EnableColKey == -1 || (bool)((trdson.cells[ColumnData.EnableColKey] as CellData).value))
                                    {
                                        if (ColumnData.RepeaterColKey == -1)
                                        {
                                            repeater = 1;
                                        }
                                        else
                                        {
                                            repeater = (int)(trdson.cells[ColumnData.RepeaterColKey] as CellData).value;
                                        }
                                        // Each enabled child is appended once per parent
                                        // repetition. Its own repeater value is only stored in
                                        // currRepeater and does not add entries, so a parent
                                        // repeater of 3 with two enabled children gives six
                                        // entries.
                                        _executionsList.Add(trdson);
                                        //Handle Lock Files - 11.12.2012
                                        if (_lockPrograms)
                                        {
                                            // LockFile is called on every addition, so a child
                                            // appended three times is locked three times.
                                            _filesLocker.LockFile(trdson.fullFileName);
                                        }
                                        //Handle Parameter Repeater - 13.08.2013
                                        int fatherRepetitions = ColumnData.RepeaterColKey == -1 ? 1 : (int)(trdson.father.cells[ColumnData.RepeaterColKey] as CellData).value;
                                        // Every enabled child writes its father's repeater back
                                        // into the father, so the father ends up with its current
                                        // repeater value whenever it has at least one enabled
                                        // child.
                                        trdson.father.currRepeater = fatherRepetitions;
                                        int sonRepetitions = ColumnData.RepeaterColKey == -1 ? 1 : (int)(trdson.cells[ColumnData.RepeaterColKey] as CellData).value;
                                        trdson.currRepeater = sonRepetitions;
                                        //First son exe - 13.08.2013
                                        if (first2)
                                        {
                                            // first2 is reset for each parent repetition, so the
                                            // same first enabled child is flagged each time; the
                                            // flag is only ever set here, never cleared.
                                            trdson.firstExeChild = true;
                                        }
                                        first2 = false; 
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-list row is appended once per round whatever its repeater
                            // value; the repeater is only recorded in currRepeater for later use.
                            _executionsList.Add(trd);
                            //Handle Lock Files - 11.12.2012
                            if (_lockPrograms)
                            {
                                _filesLocker.LockFile(trd.fullFileName);
                            }
                            //Handle Parameter Repeater - 13.08.2013
                            repeater = ColumnData.RepeaterColKey == -1 ? 1 : (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;
                            trd.currRepeater = repeater;
                        }
                    }
                }
                // After the first round the StartRow cut no longer applies unless a manual end row
                // is set.
                first = false;
            }
        }

        /// <summary>
        /// Counts the positions LoadExeList would produce, using the same round, range and enable
        /// rules, without building the list or touching rows. A list row adds its enabled-child
        /// count times its repeater, and a non-list row adds one.
        /// </summary>
        private int CountExeList()
        {
            int count = 0;
            int repeater;
            bool first = true;
            bool manualSelect = _endRow != -1;
            for (int i = 0; i < ListRepetitions; i++)
            {
                for (int l = 0; l < _level1Rows.Count; l++)
                {
                    if(first || manualSelect)
                    {
                        if (l < StartRow - 1) continue;
                        if (l > _endRow - 1 && manualSelect) continue;
                    }
                    var trd = (RowData)_level1Rows[l];
                    if (ColumnData.EnableColKey == -1 || (bool)((trd.cells[ColumnData.EnableColKey] as CellData).value))
                    {
                        if (ColumnData.RepeaterColKey == -1)
                        {
                            repeater = 1;
                        }
                        else
                        {
                            repeater = (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;
                        }
                        if (trd.islist)
                        {
                            if (ColumnData.RepeaterColKey == -1)
                            {
                                repeater = 1;
                            }
                            else
                            {
                                repeater = (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;
                            }
                            // For example, a list row with repeater 3 and two enabled of three
                            // children adds 6; a repeater of 0 or less adds nothing.
                            for (int j = 0; j < repeater; j++)
                            {
                                for (int k = 0; k < trd.sons.Count; k++)
                                {
                                    var trdson = trd.sons[k] as RowData;
                                    if (ColumnData.EnableColKey == -1 || (bool)((trdson.cells[ColumnData.EnableColKey] as CellData).value))
                                    {
                                        count++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            count++;
                        }
                    }
                }
                first = false;
            }
            return count;
        }

        //insert in row.cells the data of row.filename
        private bool InsertDatainRow(string szPathFile, string shortfilename, RowData row, string[] Data, bool loadDef)
        {

            // Fills row cells from the CAD file (when loadDef is set) and then from the Data
            // lines, which are "key=value" strings. Returns false when the user declines an
            // update, when a child row's variables do not match, or when a value cannot be
            // converted. Modified is raised when any change needs the CAD file to be saved.
            int inIndex = -1;
            VariableList lVar = new VariableList();
            VariableList lFix = new VariableList();
            List<FieldSpec> specF = new List<FieldSpec>();

            object FileID = null;
            short unit = 0;
            string radius = string.Empty;
            string fileDescription = string.Empty;
            string kantenParams = string.Empty;
            // These locals start at defaults and stay that way when the file reader or optimizer
            // does not fill them, giving zero dimensions and offsets.
            string symmetry = "1";
            string expType = string.Empty;
            string dim = string.Empty;
            string pos = string.Empty;
            string varList = string.Empty;
            string varListReal = string.Empty;
            string spec = "ATTR";
            string matName = string.Empty;
            string machine = string.Empty;
            string dmName = string.Empty;
            string fileNumber = string.Empty;

            Double length = 0;
            Double height = 0;
            Double width = 0;

            Double xOffset = 0;
            Double yOffset = 0;
            Double zOffset = 0;

            bool mirrored = false;
            short curField = 0;

            // The row is flagged for redraw up front, even when the method later returns false.
            row.redraw = true;

            bool saveCadRequired = false;

            // Without loadDef only the Data lines are applied, on top of the cells as they already
            // are.
            if (loadDef)
            {
                // The extension test is case-insensitive through the invariant upper-casing, so
                // ".cnc" and ".Tcn" both take this path.
                if (Path.GetExtension(szPathFile).ToUpper(CultureInfo.InvariantCulture).Equals(".TCN") || Path.GetExtension(szPathFile).ToUpper(CultureInfo.InvariantCulture).Equals(".CNC"))
                {
                    CadOptiClass.ReadDataField(szPathFile, ref radius, ref fileDescription, ref expType, ref dim, ref pos, ref varList, ref varListReal, ref spec, ref matName, ref machine, ref dmName, ref fileNumber);
                    CadOptiClass.GetDims(dim, out unit, out length, out height, out width);
                    CadOptiClass.GetOffset(pos, out xOffset, out yOffset, out zOffset);
                    // The saved CAD info id is read from the file and copied into CompiledID after
                    // the disable and sequence info is cleared, so the row starts with matching
                    // saved and compiled ids.
                    Utility.FilePrinefenCadInfoSave(szPathFile, out row.SavedID);
                    row.ClearDisableAndSequenceInfo();
                    row.CompiledID = row.SavedID;

                }
                else
                {
                    // Other file types go through the optimizer with expType "0". Dimensions and
                    // offsets are read from FileID only when Optmize returns 0; otherwise they
                    // stay zero.
                    CadOptiClass.InitMode();
                    expType = "0";
                    if (CadOptiClass.Optmize(szPathFile, radius, kantenParams, symmetry, expType, dim, pos, varList, varListReal, ref fileNumber, ref FileID) == 0)
                    {
                        CadOptiClass.GetDims(FileID, out unit, out length, out height, out width);
                        CadOptiClass.GetOffset(FileID, out xOffset, out yOffset, out zOffset);
                    }
                }

                if (CadOptiClass.EdiType == EditorType.PrinefenCad)
                {
                    // For this editor type, the mirror flag and field index come from the mode
                    // string read from the file.
                    CadOptiClass.GetModeExe(expType, out mirrored, out curField);
                    if (curField < 12 && ColumnData.MirrorColKey != -1 && ColumnData.MirrorSettings != null)
                    {
                        // The mirror flag survives only when it is set and MirrorSettings for that
                        // field is false, so a true setting forces no mirroring. Fields 12 and
                        // above skip this mask.
                        mirrored = mirrored && ColumnData.MirrorSettings[curField] == false ? mirrored : false;
                    }
                }
                else
                {
                    if (ColumnData.FieldColKey != -1)
                    {
                        // Other editors take the field from the Field column default, which is
                        // 1-based, so a default of "1" gives field index 0.
                        curField = (short)(Int16.Parse(ColumnData.Columns[ColumnData.FieldColKey].def) - 1);

                    }
                    else
                    {
                        curField = 0;
                    }

                    if (ColumnData.MirrorColKey != -1)
                    {
                        mirrored = (bool)(row.cells[ColumnData.MirrorColKey] as CellData).value;
                    }

                    // The same mask as above: mirroring stays on only when the cell says mirrored
                    // and MirrorSettings[curField] is false.
                    mirrored = mirrored && ColumnData.MirrorSettings[curField] == false ? mirrored : false;

                }

                CadOptiClass.GetSpecFields(spec, out specF);
                lFix = CadOptiClass.GetVarsV(varList);

                VariableList lVarReal = CadOptiClass.GetVarsR(varListReal);

                // Only real variables whose value passes the numeric check (for double and int) or
                // that are strings are kept; the others are dropped before the comparison and
                // placement below.
                foreach (Variable var in lVarReal)
                {
                    if ((var.KindOf == enVarType.TypDouble && Conversion.IsValidNumericValue(var.Value)) || (var.KindOf == enVarType.TypInt && Conversion.IsValidNumericValue(var.Value)) || (var.KindOf == enVarType.TypString))
                    {
                        lVar.Add(var);
                    }
                }

                // CheckVars compares the file's variables with the Data lines. Below, any non-zero
                // result rejects a child row, a negative result asks the user, and a positive
                // result only marks the file for saving.
                int curReale = this.CheckVars(lVar, Data);

                if (row.isChild && curReale != 0)
                {
                    // The warning is shown once per father file, keyed on its full name, so later
                    // children of the same list return false silently.
                    if (!_alredyAnsweredFile.ContainsKey(row.father.fullFileName))
                    {
                        MessageBox.Show(this.ParentForm, _cncboardLang.GetMessage(5000).Replace("%1", shortfilename).Replace("%2", Path.GetFileName(row.father.fullFileName)), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _alredyAnsweredFile.Add(row.father.fullFileName,DialogResult.OK);
                    }
                    return false;
                }

                if (curReale < 0)
                {
                    DialogResult answer;
                    // The Yes/No answer is cached per file path, so the same file used in several
                    // rows asks only once. The default button is No.
                    if (!_alredyAnsweredFile.ContainsKey(szPathFile))
                    {
                        answer = MessageBox.Show(this.ParentForm, _cncboardLang.GetMessage(5001).Replace("%1", shortfilename), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        _alredyAnsweredFile.Add(szPathFile, answer);
                    }
                    else
                    {
                        answer = (DialogResult)_alredyAnsweredFile[szPathFile];
                    } 
                    if (answer == DialogResult.No)
                    {
                        // Declining marks the list as modified but leaves the row's cells
                        // unchanged from this load.
                        Modified = true;
                        return false;
                    }

                    saveCadRequired = true;
                }
                else
                    if (curReale > 0)
                    {
                        saveCadRequired = true;
                    }
                //insert cad params

                int cur = 0;
                // Variables are placed by their ordinal in lVar, not by their number.
                // FindVarPosition returns -1 for ordinals that have no column, and those variables
                // are skipped.
                foreach (Variable var in lVar)
                {
                    inIndex = ColumnData.FindVarPosition(cur++);
                    // It's not necessary that every .cnc/.tcn should have * 36 variables (0-35)
                    if (inIndex != -1)
                    {
                        // varCaptions gets one "number=Description||" entry per placed variable,
                        // for example "5=Len||". The "@" keys in Data are matched against these
                        // entries in the same order.
                        row.varCaptions = row.varCaptions + var.number + "=" + var.Description + "||";
                        row.cells[inIndex].header = var.Description;
                        row.varCount++;
                        row.cells[inIndex].disabled = false;
                        switch (var.KindOf)
                        {
                            case enVarType.TypDouble:
                                row.cells[inIndex].type = "Double";
                                break;
                            case enVarType.TypInt:
                                row.cells[inIndex].type = "Int32";
                                break;
                            case enVarType.TypString:
                                row.cells[inIndex].type = "String";
                                break;
                        }
                        // The value string is converted with the column's decimal setting to the
                        // type just chosen; a kind outside the three listed keeps the cell's
                        // previous type.
                        row.cells[inIndex].value = TypeConversion.StringToValue(row.cells[inIndex].type, var.Value, row.cells[inIndex].column.decimals);

                    }

                }

                // Fixed variables map to the column whose id is dttVariableV0 plus the variable
                // number, and are always stored as strings.
                foreach (Variable var in lFix)
                {
                    inIndex = ColumnData.FindColPosition(ColumnData.dttVariableV0 + var.number);

                    if (inIndex != -1)
                    {
                        row.cells[inIndex].header = var.Description;
                        row.cells[inIndex].disabled = false;
                        row.cells[inIndex].type = "String"; ;
                        row.cells[inIndex].value = var.Value;
                    }

                }


                //Process string params

                if (ColumnData.FileDescriptionColKey != -1)
                {
                    row.cells[ColumnData.FileDescriptionColKey].value = fileDescription;
                }

                if (ColumnData.FileUnitColKey != -1)
                {
                    // Combo columns (msgStart non-zero) take the item text for the unit and a
                    // 1-based tag, so unit 0 gives the first item and tag 1; other columns store
                    // the raw unit number.
                    if (row.cells[ColumnData.FileUnitColKey].column.msgStart != 0)
                    {
                        row.cells[ColumnData.FileUnitColKey].value = row.cells[ColumnData.FileUnitColKey].column.ComboItems[unit];
                        row.cells[ColumnData.FileUnitColKey].tag = unit + 1;
                    }
                    else
                    {
                        row.cells[ColumnData.FileUnitColKey].value = unit;
                    }
                }
                if (ColumnData.LengthColKey != -1)
                {
                    // Dimensions and offsets are rounded to each target column's decimal count
                    // before storing.
                    row.cells[ColumnData.LengthColKey].value = Math.Round(length, row.cells[ColumnData.LengthColKey].column.decimals);
                }
                if (ColumnData.HeightColKey != -1)
                {
                    row.cells[ColumnData.HeightColKey].value = Math.Round(height, row.cells[ColumnData.HeightColKey].column.decimals);
                }
                if (ColumnData.DepthColKey != -1)
                {
                    row.cells[ColumnData.DepthColKey].value = Math.Round(width, row.cells[ColumnData.DepthColKey].column.decimals);
                }

                if (ColumnData.OffsetXColKey != -1)
                {
                    row.cells[ColumnData.OffsetXColKey].value = Math.Round(xOffset, row.cells[ColumnData.OffsetXColKey].column.decimals);
                }

                if (ColumnData.OffsetYColKey != -1)
                {
                    row.cells[ColumnData.OffsetYColKey].value = Math.Round(yOffset, row.cells[ColumnData.OffsetYColKey].column.decimals);
                }

                if (ColumnData.OffsetZColKey != -1)
                {
                    row.cells[ColumnData.OffsetZColKey].value = Math.Round(zOffset, row.cells[ColumnData.OffsetZColKey].column.decimals);
                }

                // While F2 is pressed the mirror and field cells keep the values LoadRowDefault
                // restored from backup, so the file does not overwrite them.
                if (ColumnData.MirrorColKey != -1 && !_F2KeyPressed)
                {
                    row.cells[ColumnData.MirrorColKey].value = mirrored;
                }


                if (ColumnData.FieldColKey != -1 && !_F2KeyPressed)
                {
                    if (CadOptiClass.EdiType == EditorType.PrinefenCad && curField > 11)
                    {
                        // Fields 12 and above are fictitious fields: field 12 maps to number 100,
                        // field 13 to 101, and so on.
                        short fictitusFieldNumber = (short)(curField - 12 + 100);
                        // The fictitious name is used only for a Field-type column whose combo has
                        // fewer entries than that number; otherwise the cell is left as it is.
                        if (row.cells[ColumnData.FieldColKey].column.dataType == ColumnData.dttType && fictitusFieldNumber > row.cells[ColumnData.FieldColKey].column.msgCount)
                        {
                            if (ColumnData.ExistFictitusField(fictitusFieldNumber))
                            {
                                row.cells[ColumnData.FieldColKey].value = ColumnData.FictitusFieldName(fictitusFieldNumber);
                                // The tag continues after the 36 regular entries: field 12 gives
                                // tag 37, field 13 gives tag 38.
                                row.cells[ColumnData.FieldColKey].tag = curField - 11 + 36;
                            }
                            else if (_doubleClick) //show this messasge ONLY when the user open Data ProgList with a double click
                            {
                                // The flag is cleared after showing the message, so it appears at
                                // most once per double-click load.
                                MessageBox.Show(_cncboardLang.GetMessage(456), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                _doubleClick = false;
                            }
                        }
                    }
                    else
                    {
                        // Regular fields use the combo item at the 0-based index and store a
                        // 1-based tag.
                        row.cells[ColumnData.FieldColKey].value = row.cells[ColumnData.FieldColKey].column.ComboItems[curField];
                        row.cells[ColumnData.FieldColKey].tag = curField + 1; //tag asume los valores 1 a 20 de new cad y 1 a 12 de old cad
                    }
                }

                // The full path is recorded only when the file itself was read.
                row.fullFileName = szPathFile;
            }

            // Data lines are applied after the file values, so they override them; empty lines are
            // skipped.
            foreach (string lin in Data)
            {
                if (lin != "")
                {
                    // Each non-empty line must contain "=". The key is the text before the first
                    // "=" and the value is everything after it, so "#12=3=4" gives key "#12" and
                    // value "3=4".
                    string[] pair = new string[] { lin.Substring(0, lin.IndexOf("=")), lin.Substring(lin.IndexOf("=") + 1) };
                    string key = pair[0];
                    string val = "";
                    if (pair[1] != null)
                    {
                        val = pair[1];
                    }
                    // An empty value is ignored, so a data line can never clear a cell.
                    if (val != "")
                    {
                        int position = -1;
                        // "@" keys address a CAD variable by its number. For example, with
                        // varCaptions "5=Len||7=Wid||" the key "@7" matches the second entry,
                        // giving position 1.
                        if (key.StartsWith("@"))
                        {
                            var keyTrade = row.varCaptions;
                            var captions = keyTrade.Split(new[] { "||" }, StringSplitOptions.None);
                            int i2 = 0;
                            foreach (var capt in captions)
                            {
                                if (capt.Split('=')[0] == key.TrimStart('@'))
                                {
                                    position = i2;
                                    break;
                                }
                                ++i2;
                            }
                            if (position != -1)
                            {
                                // The matched entry order is turned back into a column through
                                // FindVarPosition, the same mapping used when the variables were
                                // placed.
                                inIndex = ColumnData.FindVarPosition(position);
                                if (inIndex != -1)
                                {
                                    row.cells[inIndex].value = TypeConversion.StringToValue(row.cells[inIndex].type, val, row.cells[inIndex].column.decimals);
                                }
                            }

                        }
                        else
                        {
                            // Other keys are column ids, with an optional leading "#"; a key that
                            // is not an integer makes int.Parse throw.
                            inIndex = ColumnData.FindColPosition(int.Parse(key.TrimStart('#')));
                            if (inIndex != -1)
                            {
                                // During a row load (_loadRow), only columns marked loadFromFile
                                // accept Data values; outside a load every column does.
                                if (row.cells[inIndex].column.loadFromFile || !_loadRow)
                                {

                                    if (row.cells[inIndex].column.msgStart != 0)
                                    {
                                        // Combo values must be 1-based integers; a bad one shows a
                                        // message and only that line is skipped.
                                        if(Int32.TryParse(val, out position) == false)
                                        {
                                            MessageBox.Show("Invalid Format in row " + (row.index + 1) + " field=" + int.Parse(key.TrimStart('#')));
                                            continue;
                                        } 

                                        // A Field-type value beyond the combo's entry count must
                                        // name an existing fictitious field; otherwise an
                                        // exception is thrown out of this method.
                                        if (row.cells[inIndex].column.dataType == ColumnData.dttType && position > row.cells[inIndex].column.msgCount)
                                        {
                                            if (ColumnData.ExistFictitusField(position))
                                            {
                                                row.cells[inIndex].value = ColumnData.FictitusFieldName(position);
                                                row.cells[inIndex].tag = position;
                                                continue;
                                            }
                                            else throw new Exception("Combo element out of range in row " + (row.index + 1) + " field=" + row.cells[inIndex].column.dataType);
                                        }
                                        // A combo value of 1 selects the first item. A changed tag
                                        // marks the file for saving only for saveToFile columns
                                        // outside a row load, and the tag must already be a boxed
                                        // int for the comparison cast.
                                        row.cells[inIndex].value = row.cells[inIndex].column.ComboItems[position - 1];
                                        // Unit or Field changed?
                                        if ((int)row.cells[inIndex].tag != position)
                                            saveCadRequired |= row.cells[inIndex].column.saveToFile && !_loadRow;
                                        row.cells[inIndex].tag = position;
                                    }
                                    else
                                    {
                                        // Old and new values are compared after normalizing both
                                        // to the cell type, so only a real change to a saveToFile
                                        // column outside a row load requests a save.
                                        try
                                        {
                                            // To prevent rewriting every entry's value
                                            if (!object.Equals(TypeConversion.ObjectToValue(row.cells[inIndex].type, row.cells[inIndex].value), TypeConversion.ObjectToValue(row.cells[inIndex].type, TypeConversion.StringToValue(row.cells[inIndex].type, val, row.cells[inIndex].column.decimals))))
                                                saveCadRequired |= row.cells[inIndex].column.saveToFile && !_loadRow;
                                            row.cells[inIndex].value = TypeConversion.StringToValue(row.cells[inIndex].type, val, row.cells[inIndex].column.decimals);

                                        }
                                        catch
                                        {
                                            // When list dimensions are enabled, a dimension or
                                            // offset value that fails conversion is stored as a
                                            // string. Any other failure shows a message and
                                            // returns false, keeping the lines already applied.
                                            if (ColumnData.EnabledListDimensions && (row.cells[inIndex].column.dataType == ColumnData.dttLength || row.cells[inIndex].column.dataType == ColumnData.dttHeight || row.cells[inIndex].column.dataType == ColumnData.dttDepth || row.cells[inIndex].column.dataType == ColumnData.dttOffPezzoX || row.cells[inIndex].column.dataType == ColumnData.dttOffPezzoY || row.cells[inIndex].column.dataType == ColumnData.dttOffPezzoZ))
                                            {
                                                row.cells[inIndex].value = TypeConversion.StringToValue("String", val, row.cells[inIndex].column.decimals);
                                            }

                                            else
                                            {
                                                MessageBox.Show("Invalid Format in row " + (row.index + 1) + " field=" + int.Parse(key.TrimStart('#')));
                                                return false;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Modified is raised once at the end for any save request from the file check or the
            // data lines.
            if (saveCadRequired)
                Modified = true;
            return true;
        }

        /// <summary>
        /// Return the row it should execute in _executionsList
        ///   - reset: whatever the row is an element of a list, you can request that the returned row is split from the list,
        ///     by assigning a value to parameter reset
        ///   - n: request by absolute index. GetRow(1) when there are two rows in the list, where one of them is in a list, gives the first non list row
        ///     When one of the request rows is in a list, repetitions are taken into account: GetRow(3) for a list with 2 childs will return the second row of the list
        ///     Because this row has not been executed yet
        ///   - clonePossible: for clone purpose when part of a list was executed before hand
        /// </summary>
        private RowData FindExeRow(long n, out int currRep, bool clonePossible)
        {
            // Same as the full overload, with the reset flag discarded.
            bool resetUnused;
            return FindExeRow(n, out currRep, clonePossible, out resetUnused);
        }

        /// <summary>
        /// n is a 1-based position in the execution sequence and is counted down once per enabled
        /// position until it reaches 0. An n of 0 or less never reaches 0, so it returns null like
        /// a position past the end.
        /// </summary>
        private RowData FindExeRow(long n, out int currRep, bool clonePossible, out bool reset)
        {
            int repeater;
            int I = 0;
            int exeIndex = 0;
            int J = 0;
            // requestRow and exeRow are copies that are shifted down by each round's length, so
            // they become positions relative to the current round.
            long requestRow = n;
            long exeRow = _executionRow;

            //reste first loop:
            bool first = true;
            bool fromList = false;

            //seleccion
            bool manualSelect = _endRow != -1;

            // reset stays false unless a clone or split is needed below.
            reset = false;
            //Rounds
            for (int i = 0; i < ListRepetitions; i++)
            {

                J = 0;
                fromList = !first && I > _executionRow - 1;

                //Level A1
                for (int l = 0; l < _level1Rows.Count; l++)
                {
                    if (first || manualSelect)
                    {
                        if (l < StartRow - 1) continue;
                        if (l > _endRow - 1 && manualSelect) continue;
                    }
                    var trd = (RowData)_level1Rows[l];
                    if (ColumnData.EnableColKey == -1 || (bool)((trd.cells[ColumnData.EnableColKey] as CellData).value))
                    {

                        if (ColumnData.RepeaterColKey == -1)
                        {
                            repeater = 1;
                        }
                        else
                        {
                            repeater = (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;

                        }

                        if (trd.islist)
                        {
                            // exeIndexList is the number of positions in this round before the
                            // list starts, which ResetCounter needs to find the list repetition.
                            int exeIndexList = exeIndex;
                            //L2
                            for (int j = 0; j < repeater; j++)
                            {
                                bool first2 = true;
                                int indixEnableChild = 0;
                                for (int k = 0; k < trd.sons.Count; k++)
                                {
                                    var trdson = trd.sons[k] as RowData;
                                    if (ColumnData.EnableColKey == -1 || (bool)((trdson.cells[ColumnData.EnableColKey] as CellData).value))
                                    {
                                        // J counts positions within the round, indixEnableChild
                                        // counts enabled children within this repetition, and n
                                        // counts down to the target.
                                        J++;
                                        indixEnableChild++;
                                        n--;

                                        if (n == 0)
                                        {
                                            // currRep is the number of rounds left including this
                                            // one: with ListRepetitions 3, a hit in the second
                                            // round (i = 1) gives 2.
                                            currRep = (int)ListRepetitions - i;
                                            if (ColumnData.ExecutedColKey != -1)
                                            {
                                                var childCount = GetChildCount(trd);
                                                // Executed counters only matter when that column
                                                // exists; ResetCounter decides whether the target
                                                // lies in a later list repetition than the current
                                                // execution row.
                                                if (ResetCounter(requestRow, exeRow, exeIndexList, childCount, first))
                                                {
                                                    // No reset is reported only for the very first
                                                    // position of a later round that is also the first
                                                    // enabled child; every other hit needing a reset
                                                    // sets it.
                                                    reset = i > 0 && indixEnableChild == 1 && J == 1 ? false : true;
                                                    if (clonePossible)
                                                    {
                                                        // The clone carries an executed count of 0, so a
                                                        // repetition not yet run is not shown as already
                                                        // executed; the original row is left as it is.
                                                        RowData clon = trdson.Clone();
                                                        clon.cells[ColumnData.ExecutedColKey].value = 0;
                                                        return clon;
                                                    }
                                                }
                                            }
                                            return trdson;
                                        }

                                        //First son exe - 13.08.2013
                                        if (first2)
                                        {
                                            // Children walked past before the target are flagged
                                            // as first executed child, as in LoadExeList.
                                            trdson.firstExeChild = true;
                                        }
                                        first2 = false;
                                        I++;
                                        exeIndex++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            J++;
                            n--;

                            if (n == 0)
                            {
                                currRep = (int)ListRepetitions - i;
                                if (ColumnData.ExecutedColKey != -1)
                                {
                                    // A non-list row reached through fromList is returned as a
                                    // clone with a zero executed count when cloning is allowed, or
                                    // otherwise flagged for reset.
                                    if (fromList)
                                    {
                                        if (clonePossible)
                                        {
                                            RowData clon = trd.Clone();
                                            clon.cells[ColumnData.ExecutedColKey].value = 0;
                                            return clon;

                                        }
                                        else
                                        {
                                            reset = true;
                                        }
                                    }

                                }


                                return trd;
                            }
                            I++;
                            exeIndex++;
                        }
                    }
                }
                first = false;

                // Shifting both positions by this round's length makes them round-relative for the
                // next round's ResetCounter check.
                requestRow -= exeIndex;
                exeRow -= exeIndex;

                exeIndex = 0;

            }

            // When the target is past the end, currRep reports all rounds and null is returned.
            currRep = (int)ListRepetitions;
            return null;
        }

        /// <summary>
        /// Counts the enabled children of a list row; it is 0 for a row with no sons or none
        /// enabled.
        /// </summary>
        private int GetChildCount(RowData trd)
        {
            int childCount = 0;
            foreach (var son in trd.sons)
            {
                var trdson = son as RowData;
                if (ColumnData.EnableColKey == -1 || (bool)((trdson.cells[ColumnData.EnableColKey] as CellData).value))
                {
                    childCount++;
                }
            }
            return childCount;
        }

        /// <summary>
        /// Tells whether requested position nRequest falls in a later repetition of a list than the
        /// current execution row. Both positions and previousIndex are positions within the same
        /// round. childCount is at least 1 here because FindExeRow only calls it after finding an
        /// enabled child.
        /// </summary>
        private bool ResetCounter(long nRequest, long exeRow, long previousIndex, int childCount, bool firstRound)
        {
            // A negative execution row, or a zero one after the first round, always forces a
            // reset.
            if (exeRow < 0) return true;
            if (!firstRound && exeRow == 0) return true;
            // This gives the zero-based list repetition of each position. For example, with
            // previousIndex 2 and childCount 2, nRequest 6 gives (6-2-1)/2 = 1 and exeRow 4 gives
            // 0, so 1 > 0 returns true.
            long curRep = (nRequest - previousIndex - 1) / childCount;
            long curRepExe = (exeRow - previousIndex - 1) / childCount;
            // C# integer division truncates toward zero, so exeRow - previousIndex - 1 = -1 with
            // two children gives 0; only numerators of -childCount or less give a negative result
            // and take this branch.
            if (curRepExe < 0) return curRep > 0;
            return curRep > curRepExe;
        }


        /// <summary>
        /// Returns the first 1-based position at or after actualRow that still has repetitions left
        /// and a non-empty file name, or -1. The remaining count subtracts the executed column from
        /// the repeater. The FileNameColKey column must exist and hold a non-null value, or the
        /// lookups throw.
        /// </summary>
        private int FindIndexNextExeRow(int actualRow)
        {
            int J = 0;
            int repeater;
            bool first = true;
            int subindices = -1;
            int repExe = -1;
            string fileName = "";
            //Selection
            bool manualSelect = _endRow != -1;
            for (int i = 0; i < ListRepetitions; i++)
            {
                //Level A1
                for (int l = 0; l < _level1Rows.Count; l++)
                {
                    if (first || manualSelect)
                    {
                        if (l < StartRow - 1) continue;
                        if (l > _endRow - 1 && manualSelect) continue;
                    }
                    RowData trd = (RowData)_level1Rows[l];
                    if (ColumnData.EnableColKey == -1 || (bool)((trd.cells[ColumnData.EnableColKey] as CellData).value))
                    {
                        // repExe records the round in which the current execution row falls, once
                        // a top-level position reaches it.
                        if (J + 1 == _executionRow) repExe = i;

                        repeater = ColumnData.RepeaterColKey == -1 ? 1 : (int)(trd.cells[ColumnData.RepeaterColKey] as CellData).value;
                        // The repeater is raised to the largest per-mode repeat before executed
                        // runs are subtracted.
                        CheckMultiModRepetition(ref repeater, trd);
                        // Executed runs are subtracted in the execution row's round, or before
                        // that round is known. With _executionRow 0 this happens only in the first
                        // round.
                        if (repExe == -1 || repExe == i)
                            if (_executionRow != 0 || i <= 0)
                                repeater = ColumnData.ExecutedColKey == -1 ? repeater : repeater - (int)(trd.cells[ColumnData.ExecutedColKey] as CellData).value;


                        // For a list row the loop runs over the reduced repeater, so repetitions
                        // already executed add no positions to J here.
                        if (trd.islist)
                        {
                            //L2
                            for (int j = 0; j < repeater; j++)
                            {
                                for (int k = 0; k < trd.sons.Count; k++)
                                {
                                    var trdson = trd.sons[k] as RowData;
                                    if (ColumnData.EnableColKey == -1 || (bool)((trdson.cells[ColumnData.EnableColKey] as CellData).value))
                                    {
                                        // subindices records which list repetition holds the
                                        // current execution row.
                                        if (J + 1 == _executionRow)
                                        {
                                            subindices = j;
                                            repExe = i;
                                        }

                                        int rep = ColumnData.RepeaterColKey == -1 ? 1 : (int)(trdson.cells[ColumnData.RepeaterColKey] as CellData).value;
                                        CheckMultiModRepetition(ref rep, trdson);


                                        // This reads as (subindices == -1 && j == 0) || subindices
                                        // == j: a child's executed count is subtracted only in the
                                        // first repetition before the execution row is found, or
                                        // in the repetition that holds it.
                                        if (subindices == -1 && j == 0 || subindices == j)
                                            if (repExe == -1 || repExe >= i)
                                                rep = ColumnData.ExecutedColKey == -1 ? rep : rep - (int)(trdson.cells[ColumnData.ExecutedColKey] as CellData).value;

                                        J++;
                                        fileName = trdson.cells[ColumnData.FileNameColKey].value.ToString();
                                        // A child qualifies only with remaining repetitions and a
                                        // file name; children with an empty name are passed over.
                                        if (J >= actualRow && rep > 0 && !fileName.Equals(""))
                                        {
                                            return J;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            J++;
                            fileName = trd.cells[ColumnData.FileNameColKey].value.ToString();
                            if (J >= actualRow && repeater > 0 && !fileName.Equals(""))
                            {
                                return J;
                            }
                        }
                    }
                }
                first = false;
            }
            return -1;
        }

        /// <summary>
        /// Raises rep to the largest of itself and every per-mode repeat column that exists, and
        /// never lowers it. For example, rep 1 with mode 0 at 3 and mode 2 at 5 gives 5. Each
        /// present column's cell must hold a boxed int.
        /// </summary>
        void CheckMultiModRepetition(ref int rep, RowData trd)
        {
            rep = ColumnData.Mod0Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod0Rep] as CellData).value);
            rep = ColumnData.Mod1Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod1Rep] as CellData).value);
            rep = ColumnData.Mod2Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod2Rep] as CellData).value);
            rep = ColumnData.Mod3Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod3Rep] as CellData).value);
            rep = ColumnData.Mod4Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod4Rep] as CellData).value);
            rep = ColumnData.Mod5Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod5Rep] as CellData).value);
            rep = ColumnData.Mod6Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod6Rep] as CellData).value);
            rep = ColumnData.Mod7Rep == -1 ? rep : Math.Max(rep, (int)(trd.cells[ColumnData.Mod7Rep] as CellData).value);
        }

        //New version of LoadRowFieldDefault which loads row defaults for all cells; not just fields
        private void LoadRowDefault(RowData row, bool list)
        {
            // Same as the three-argument overload without a file name override.
            LoadRowDefault(row, list, null);
        }

        /// <summary>
        /// Replaces every cell of the row with a fresh CellData for its column set to the column
        /// default, and clears islist. With list set, most columns are disabled; with shortFileName
        /// given, the file name cell gets that name.
        /// </summary>
        private void LoadRowDefault(RowData row, bool list, string shortFileName)
        {
            row.islist = false;
            for (int i = 0; i < ColumnData.ColumnsCount; i++)
            {
                ColumnData column = ColumnData.Columns[i];
                // Cells are recreated rather than reset, so values, tags and disabled flags from
                // before are all dropped.
                row.cells[i] = new CellData(column);
                row.cells[i].row = row;
                row.cells[i].col = i;

                //Field & mirror F2 key value - 27.12.2012
                if (_F2KeyPressed)
                {
                    // While F2 is pressed, the Field and Mirror cells take the backed-up values
                    // instead of defaults. The field tag is stored 1-based as backup + 1, and the
                    // mirror tag and value are both the backed-up mirror value.
                    if (row.cells[i].column.dataType == ColumnData.dttType)
                    {
                        row.cells[ColumnData.FieldColKey].tag = _fieldTagBackUp + 1;
                        row.cells[ColumnData.FieldColKey].value = _fieldValueBackUp; //tag asume los valores 1 a 20 de new cad y 1 a 12 de old cad
                        continue;
                    }
                    else if (row.cells[i].column.dataType == ColumnData.dttMirror)
                    {
                        row.cells[ColumnData.MirrorColKey].tag = _mirrorValueBackUp;
                        row.cells[ColumnData.MirrorColKey].value = _mirrorValueBackUp;
                        continue;
                    }
                }
               
                if (list)
                {
                    // In a list row only the draw, enable, file name and repeater columns stay
                    // editable, plus length, height and depth when list dimensions are enabled.
                    row.cells[i].disabled = (column.dataType != ColumnData.dttDraw && column.dataType != ColumnData.dttEnable && column.dataType != ColumnData.dttFileName && column.dataType != ColumnData.dttRepeater && (!ColumnData.EnabledListDimensions || ((column.dataType != ColumnData.dttLength) && (column.dataType != ColumnData.dttHeight) && (column.dataType != ColumnData.dttDepth))));
                }
                if (column.msgStart != 0)
                {
                    // An empty or out-of-range combo default is rewritten to "1" on the shared
                    // column itself, so later rows see the corrected default. A non-numeric
                    // default makes Int32.Parse throw.
                    if (column.def == "") column.def = "1";
                    if (Int32.Parse(column.def) <= 0 || Int32.Parse(column.def) > column.ComboItems.Length) column.def = "1";
                    // Combo defaults are 1-based: a default of "2" gives the second item and tag
                    // 2.
                    row.cells[i].value = column.ComboItems[Int32.Parse(column.def) - 1];
                    row.cells[i].tag = Int32.Parse(column.def);
                }
                else
                {
                    switch (column.colType)
                    {
                        case "String":
                            row.cells[i].value = column.def;
                            break;
                        default:
                            // String columns keep the default text as it is; other types convert
                            // it, using "0" when the default is empty.
                            row.cells[i].value = column.def != "" ? TypeConversion.StringToValue(column.colType, column.def, row.cells[i].column.decimals) : TypeConversion.StringToValue(column.colType, "0", row.cells[i].column.decimals); break;
                    }
                }

                // The file name override is applied last, after the default for that column.
                if (shortFileName != null && column.dataType == ColumnData.dttFileName)
                    row.cells[i].value = shortFileName;
            }

        }

        /// <summary>
        /// Rebuilds _level1Rows from _rows in their order and renumbers them. Top-level rows get a
        /// 1-based index among top-level rows, and every row gets a 1-based genIndex over all of
        /// _rows. For example, rows A, a child of A and B give A index 1 gen 1, the child gen 2,
        /// and B index 2 gen 3.
        /// </summary>
        private void AdjustIndex()
        {
            int i = 1;
            int j = 1;
            _level1Rows.Clear();
            foreach (RowData trd in _rows)
            {
                if (!trd.isChild)
                {
                    _level1Rows.Add(trd);
                    // Child rows keep whatever index they already had; only top-level rows are
                    // renumbered here.
                    trd.index = i;
                    i++;
                }
                trd.genIndex = j;
                j++;

            }
        }


    }
}
