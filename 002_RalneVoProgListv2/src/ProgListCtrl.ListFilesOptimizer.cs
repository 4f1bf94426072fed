/*
 * Loads a program list into the control's rows, either from a semicolon-separated text file or
 * from XML, writes it back as XML, and reads row values out for an optimizer. Both readers clear
 * the grid, switch off EnabledGraphics and push each parsed line or Row element through the AddRow
 * overloads. These build a RowData, insert it into _rows at a position worked out from
 * _level1Rows, and repaint only when graphics are enabled. Bench positions come from Bench
 * elements in the list or from a ".xmlven" file next to each program. Device values are kept as
 * "id;value;" strings in _devicesToSave for both reading and writing. The validation methods
 * return the index of the first bad row, or -1.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using RalneVo.ClassLibraries;
using System.Text.RegularExpressions;
using System.IO;
using RalneVo.StandardOptim.v2;
using RalneVo.FictitiousFields.v2;

namespace RalneVo.ProgList.v2
{
    #region Classi e interfacce di utilità
    #region Classe della progList
    public partial class ProgListCtrl : UserControl
    {
        #region Lettura lista
        #region ReadListLst
        public bool ReadListLst(string listName)
        {
            Match m;
            if (!IsList(listName))
            {
                return false;
            }
            _hasBanchData = false;
            EnabledGraphics = false;
            // Unlike ReadListXml, which clears the flag, loading the text format leaves the list
            // marked as modified.
            _modified = true;
            // Rows are cleared before the file is opened, so a failure part way through leaves
            // only the lines read so far in the grid.
            RemoveAllRows();
            FileStream stream = null;
            StreamReader reader = null;
            String line;
            try
            {
                measureUnit mU;
                string pFileName = string.Empty;
                String lastUpdated = string.Empty;
                double myLength = 0;
                double myHeight = 0;
                double myThickness = 0;
                double HAngle = 0;
                double VAngle = 0;
                double RAngle = 0;
                int numvars = 0;
                VariableList iVarList = new VariableList();
                stream = File.Open(listName, FileMode.Open, FileAccess.Read);
                reader = new StreamReader(stream);
                line = reader.ReadLine();
                while (line != null)
                {
                    int valueCnt = 0;
                    // A line whose trimmed text starts with "#" is taken to be already in token
                    // form and is split and added unchanged. A blank line fails this match, so it
                    // falls into the else branch and is processed like a data line.
                    m = Regex.Match(line.Trim(), "^#");
                    if (m.Success && line.Trim() != "")
                    {
                        string[] values = line.Split(';');
                        _loadRow = true;
                        AddRow(values);
                        _loadRow = false;
                    }
                    else
                    {
                        string[] values = line.Split(';');
                        // The prefix test is case-insensitive, so "lst;3" also sets
                        // ListRepetitions to 3. long.Parse throws when the line has no second
                        // value or that value is not an integer.
                        if (line.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("LST;"))
                        {
                            ListRepetitions = long.Parse(values[1]);
                        }
                        else
                        {
                            for (int counter = 0; counter < values.Length; counter++)
                            {
                                // A value that already contains "=" counts as an explicit token
                                // and is passed through untouched. Only bare values are converted
                                // below.
                                if (!values[counter].Contains("="))
                                {
                                    int columnType;
                                    // The column type is looked up by 1-based position in the
                                    // line, so the third value asks for column 3. A position with
                                    // no type (0) is blanked out rather than dropped, which keeps
                                    // the later positions in place.
                                    if ((columnType = ColumnData.GetLstColumnType(counter + 1)) != 0)
                                    {
                                        if (columnType == ColumnData.dttType)
                                        {
                                            int fieldNumber;

                                            // A field column may hold the field's name instead of
                                            // its number. The name is compared without case
                                            // against FieldsText and replaced by its 1-based
                                            // index. For example, if the second entry matches, the
                                            // value becomes "2". A name with no match is kept as
                                            // text.
                                            if (!int.TryParse(values[counter], out fieldNumber))
                                            {
                                                string[] fieldsText = ColumnData.FieldsText.ToArray();
                                                string fieldText = values[counter].Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                                                for (int fieldIndex = 1; fieldIndex <= fieldsText.Length; fieldIndex++)
                                                {
                                                    if (fieldsText[fieldIndex - 1].Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == fieldText)
                                                    {
                                                        values[counter] = fieldIndex.ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (columnType == ColumnData.dttFileName)
                                        {
                                            // The program named in this column is resolved to a
                                            // full path, and its dimensions and variable list are
                                            // loaded into the locals and into iVarList. The
                                            // variable columns later on the same line take their
                                            // numbers from that list. On failure, graphics and
                                            // redraw are switched back on before returning false,
                                            // because the finally block does not restore them.
                                            pFileName = FullFileName(values[counter], false);
                                            if (!Utility.FileEvolutionInfo(pFileName, out lastUpdated, out myLength, out myHeight, out myThickness, out HAngle, out VAngle, out RAngle, out numvars, out mU, iVarList))
                                            {
                                                MessageBox.Show("File not found or invalid [" + values[counter] + "]");
                                                EnabledGraphics = true;
                                                _redraw = true;
                                                return false;
                                            }

                                        }
                                        // Variable columns are matched to the program's variables
                                        // by their order among the variable columns on this line.
                                        // For example, if iVarList[0].number is 12 and the value
                                        // is "40", the token becomes "@12=40". Variable columns
                                        // beyond the list's count are blanked.
                                        if (columnType == ColumnData.dttVariable)
                                        {
                                            if (valueCnt < iVarList.Count)
                                            {
                                                values[counter] = "@" + ((Variable)iVarList[valueCnt]).number.ToString() + "=" + values[counter];
                                            }
                                            else
                                            {
                                                values[counter] = "";
                                            }
                                            valueCnt++;
                                        }
                                        else
                                        {
                                            // Every other typed column, including the file-name
                                            // column itself, becomes "#type=value". For example,
                                            // "5" in a column of type 3 becomes "#3=5".
                                            values[counter] = "#" + columnType.ToString() + "=" + values[counter];
                                        }
                                    }
                                    else
                                    {
                                        values[counter] = "";
                                    }
                                }
                            }
                            // _loadRow is raised only for the length of the AddRow call, so that
                            // AddRow and the code it reaches run in loading mode.
                            _loadRow = true;
                            AddRow(values);
                            _loadRow = false;
                        }
                    }
                    line = reader.ReadLine();
                }
            }
            finally
            {
                // The stream and the reader are both closed whether the loop ends normally or
                // throws.
                if (stream != null)
                {
                    stream.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Graphics were off during the whole load, so AddRow skipped Invalidate for each row.
            // Setting _redraw here lets the control repaint once.
            EnabledGraphics = true;
            _redraw = true;
            return true;
        }
        #endregion

		#region ReadListXml
		/// <summary>
		/// Rebuilds the grid from an XML list in one forward pass. Rows attributes set list-wide
		/// properties. Each Row element is handed to AddRow together with the reader, so the row
		/// reads its own content. Bench elements attach pod positions to the list or to one row,
		/// and Dev elements update existing device entries. Returns false when the name is not
		/// accepted by IsList, when a row fails to load or when a bench fails to load. FileName is
		/// set only on success.
		/// </summary>
		public bool ReadListXml(string listName)
        {
            if (!IsList(listName))
            {
                return false;
            }
            _hasBanchData = false;
            EnabledGraphics = false;
            _modified = false;
            RemoveAllRows();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(listName, settings);
            int row = 0;
            int position = 0;
            try
            {
                while (reader.Read())
                {
                    // Only attributes present on the element are applied, so any property whose
                    // attribute is missing keeps the value it had before loading.
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Rows"))
                    {
                        if (reader.HasAttributes)
                        {
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "Repetitions":
                                        ListRepetitions = long.Parse(reader.Value);
                                        break;

                                    case "TL":
                                        // The thickness range and the criterion are read only when
                                        // list dimensions are enabled. Otherwise they are ignored
                                        // and the current values stay.
                                        if (!ColumnData.EnabledListDimensions)
                                            break;
                                        ThicknessLow = Conversion.StringToDouble(reader.Value);
                                        break;

                                    case "TH":
                                        if (!ColumnData.EnabledListDimensions)
                                            break;
                                        ThicknessHigh = Conversion.StringToDouble(reader.Value);
                                        break;

                                    case "TS":
                                        if (!ColumnData.EnabledListDimensions)
                                            break;
                                        ThicknessStep = Conversion.StringToDouble(reader.Value);
                                        break;

                                    case "Criterion":
                                        if (!ColumnData.EnabledListDimensions)
                                            break;
                                        Criterion = reader.Value;
                                        break;
                                    case "ThicknessSpoilBoardLeft":
                                        ThicknessSpoilBoardLeft = Conversion.StringToDouble(reader.Value);
                                        break;
                                    case "ThicknessSpoilBoardRight":
                                        ThicknessSpoilBoardRight = Conversion.StringToDouble(reader.Value);
                                        break;
                                    case "ThicknessPodsOnSpoilBoard":
                                        ThicknessPodsOnSpoilBoard = Conversion.StringToDouble(reader.Value);
                                        break;
                                    case "EnabledSpoilBoardLeft":
                                        // Any value other than "0", including an empty one, turns
                                        // the flag on.
                                        EnabledSpoilBoardLeft = reader.Value == "0"? false : true;
                                        break;
                                    case "EnabledPodsSpoilBoard":
                                        EnabledPodsSpoilBoard = reader.Value == "0" ? false : true;
                                        break;
                                    case "EnabledSpoilBoardRight":
                                        EnabledSpoilBoardRight = reader.Value == "0" ? false : true;
                                        break;
                                }
                            }
                            // Moves the reader from the last attribute back to the element, so the
                            // next Read() continues from the element and not from inside its
                            // attributes.
                            reader.MoveToElement();
                        }
                    }
                    else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Row"))
                    {
                        // A row whose FileName is itself a list is flagged, so that AddRow takes
                        // its list path for it.
                        string attribute = reader.GetAttribute("FileName");
                        bool addRowIsList = IsList(attribute);
                        _loadRow = true;
                        // On failure, the loading flag is cleared before the early return. The
                        // finally block below still re-enables graphics and closes the reader.
                        if (!AddRow(attribute, reader, addRowIsList))
                        {
                            _loadRow = false;
                            return false;
                        }
                        _loadRow = false;
                    }
                    else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Bench"))
                    {
                        // With benches disabled, the Bench element is skipped and its content is
                        // left for the following Read() calls.
                        if (!_benchEnabled)
                        {
                            continue;
                        }
                        // Defaults for each Bench element: row 0 (the list itself) and position 1,
                        // used when the attributes are absent.
                        row = 0;
                        position = 1;
                        if (reader.HasAttributes)
                        {
                            
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "Row":
                                        row = int.Parse(reader.Value);
                                        break;

                                    case "Position":
                                        position = int.Parse(reader.Value);
                                        break;
                                }
                            }
                            reader.MoveToElement();
                        }
                        // Row 0 means the list-level bench. A new BenchData object is created and
                        // loaded in place, and _hasBanchData records that the list has one.
                        if (row == 0)
                        {
                            BenchData = new RalneVo.WorkBed.v2.BenchPosition();
                            RalneVo.WorkBed.v2.BenchPosition benchData = BenchData;

                            _hasBanchData = true;
                            if (!_benchData.LoadBench(reader, ref benchData, ref row))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A non-zero Row is taken as 1-based, so Row="2" sets a bench position
                            // on _rows[1]. The row it names must already exist in _rows at this
                            // point in the file.
                            RalneVo.WorkBed.v2.BenchPosition benchData = new RalneVo.WorkBed.v2.BenchPosition();
                            if (!_benchData.LoadBench(reader, ref benchData, ref row))
                            {
                                return false;
                            }
                            ((RowData)_rows[row - 1])
                                .SetBenchPositioning(position, benchData);
                        }
                    }
                    else if (SaveDevicesInList && (reader.NodeType == XmlNodeType.Element) && (reader.Name == "Dev") && reader.HasAttributes)
                    {   //RalneVo V2.9.4.2
                        // Only existing entries are rewritten. The entry must start with the id
                        // followed by ";", so id "1" matches "1;0;" but not "12;0;". For example,
                        // Dev id="7" value="1" turns "7;0;" into "7;1;". Ids with no entry are
                        // ignored.
                        string id = reader.GetAttribute("id");
                        string value = reader.GetAttribute("value");
                        for (int i = 0; i < _devicesToSave.Count; i++)
                            if (_devicesToSave[i].StartsWith(id + ";", StringComparison.Ordinal))
                                _devicesToSave[i] = id + ";" + value + ";";
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early returns inside the loop, so the control
                // is never left with graphics disabled by this method.
                EnabledGraphics = true;
                _redraw = true;
                reader.Close();
            }
            // Reached only after the whole document was read without a failed row or bench.
            FillVarRPropertyList();
            FileName = listName;
            return true;
        }
        #endregion

        #region LoadMultiBenchForRow
        /// <summary>
        /// Looks for a bench file that belongs to a single program and loads every Bench element in
        /// it into the given row, keyed by the element's Position. Returns true only when the file
        /// existed and every bench loaded. In that case the row's active positioning is reset and
        /// the row is flagged as having external bench data.
        /// </summary>
        public bool LoadMultiBenchForRow(RowData row, string fileName)
        {
            if (row != null)
            {
                // The flag is cleared first, so a row whose bench file is missing or fails to load
                // never keeps a true value from an earlier load.
                row.ExternalBenchData = false;
            }
            // The bench file sits beside the program and has the same base name. For example,
            // "C:\\p\\door.xml" gives "C:\\p\\door.xmlven".
            string benchFileName = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".xmlven";
            if (_benchEnabled && (row != null) && File.Exists(benchFileName))
            {
                int row2 = 0;
                int position = 0;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                XmlReader reader = XmlReader.Create(benchFileName, settings);
                try
                {
                    while (reader.Read())
                    {
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Bench"))
                        {
                            RalneVo.WorkBed.v2.BenchPosition benchData = new RalneVo.WorkBed.v2.BenchPosition();

                            // Each Bench element defaults to position 1 when it has no Position
                            // attribute.
                            position = 1;
                            if (reader.HasAttributes)
                            {
                                while (reader.MoveToNextAttribute())
                                {
                                    string name;
                                    if ((name = reader.Name) != null)
                                    {
                                        if (name == "Position")
                                        {
                                            position = int.Parse(reader.Value);
                                        }
                                    }
                                }
                                reader.MoveToElement();
                            }
                            // row2 only satisfies LoadBench's ref parameter. The target row is
                            // always the one passed in. If a load fails, the positions set by
                            // earlier elements remain on the row.
                            if (!_benchData.LoadBench(reader, ref benchData, ref row2))
                            {
                                return false;
                            }
                            row.SetBenchPositioning(position, benchData);
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
                // Done only after all elements are loaded, so the active positioning is reset once
                // against the complete set.
                row.ResetActivePositioning();
                row.ExternalBenchData = true;
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        #region Scrittura lista
        /// <summary>
        /// Serve per fare il reset dele variabili _flagS, _flagA, _flagT, _flagR, _flagS2, _flagA2, _flagT2, _flagR2
        /// </summary>
        public void ResetFieldCnt()
        {
            _flagS = false;
            _flagA = false;
            _flagT = false;
            _flagR = false;
            _flagS2 = false;
            _flagA2 = false;
            _flagT2 = false;
            _flagR2 = false;
        }
        #region WriteListXml
        /// <summary>
        /// Writes the list as one XML document with a root element "List". Depending on the flags,
        /// it holds a Rows element with list attributes and one child per row, the list-level bench
        /// and per-row benches, and a Devices element. Returns false when the name is not accepted
        /// by IsList or when a row or bench refuses to write. In that case a message is shown and
        /// the open elements are closed. Any exception is rethrown as a plain Exception that
        /// carries the list name and the original message.
        /// </summary>
        public bool WriteListXml(string listName, RalneVo.WorkBed.v2.BenchPosition podsPosition, bool saveRows, bool savePods)
        {
            if (!IsList(listName))
            {
                return false;
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(listName, settings);
                writer.WriteStartDocument();

                writer.WriteStartElement("List");
                if (saveRows)
                {
                    writer.WriteStartElement("Rows");
                    // Only the file name without its directory is stored.
                    writer.WriteAttributeString("Name", Path.GetFileName(listName));
                    writer.WriteAttributeString("Repetitions", ListRepetitions.ToString());
                    if (ColumnData.EnabledListDimensions)
                    {
                        writer.WriteAttributeString("TL", Conversion.DoubleToString(ThicknessLow));
                        writer.WriteAttributeString("TH", Conversion.DoubleToString(ThicknessHigh));
                        writer.WriteAttributeString("TS", Conversion.DoubleToString(ThicknessStep));
                        writer.WriteAttributeString("Criterion", Criterion);
                    }
                    // Thicknesses are written only when positive and flags only when true, as "1".
                    // When ReadListXml loads the file, the missing attributes leave the
                    // corresponding properties untouched.
                    if (ThicknessSpoilBoardLeft > 0)
                        writer.WriteAttributeString("ThicknessSpoilBoardLeft", Conversion.DoubleToString(ThicknessSpoilBoardLeft));
                    if (ThicknessSpoilBoardRight > 0)
                        writer.WriteAttributeString("ThicknessSpoilBoardRight", Conversion.DoubleToString(ThicknessSpoilBoardRight));
                    if (ThicknessPodsOnSpoilBoard > 0)
                        writer.WriteAttributeString("ThicknessPodsOnSpoilBoard", Conversion.DoubleToString(ThicknessPodsOnSpoilBoard));
                    if (EnabledSpoilBoardLeft)
                        writer.WriteAttributeString("EnabledSpoilBoardLeft", "1");
                    if (EnabledSpoilBoardRight)
                        writer.WriteAttributeString("EnabledSpoilBoardRight", "1");
                    if (EnabledPodsSpoilBoard)
                        writer.WriteAttributeString("EnabledPodsSpoilBoard", "1");
                    foreach (RowData data in _rows)
                    {
                        // Each row serialises itself. The first failure stops the write, and the
                        // document written up to that point is flushed and closed by the finally
                        // block.
                        if (!data.Write(writer, listName))
                        {
                            MessageBox.Show(this.ParentForm, _cncboardLang.GetMessage(0x1392), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            writer.WriteEndElement();
                            writer.WriteEndDocument();
                            return false;
                        }
                    }
                    writer.WriteEndElement();
                }

                if (savePods)
                {
                    // The list-level bench is written first, then each row writes its own bench
                    // data through the same bench object.
                    if (!_benchData.SaveBench(writer, podsPosition, 0, 0))
                    {
                        MessageBox.Show(this.ParentForm, _cncboardLang.GetMessage(0x1392), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        return false;
                    }
                    else
                    {
                        foreach (RowData data in _rows)
                        {
                            if (!data.SaveBanch(_benchData, writer))
                            {
                                MessageBox.Show(this.ParentForm, _cncboardLang.GetMessage(0x1392), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                writer.WriteEndElement();
                                writer.WriteEndDocument();
                                return false;
                            }
                        }
                    }
                }
                //RalneVo V2.9.4.2
                if (SaveDevicesInList)
                {
                    writer.WriteStartElement("Devices");
                    foreach (string s in _devicesToSave)
                    {
                        try
                        {
                            // Each entry must split into at least an id and a value. For example,
                            // "7;1;" gives id "7" and value "1". An entry such as "7;;" yields
                            // only one part once empty parts are removed. The index error is then
                            // wrapped here and wrapped again by the outer catch.
                            string[] sF = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            writer.WriteStartElement("Dev");
                            writer.WriteAttributeString("id", sF[0]);
                            writer.WriteAttributeString("value", sF[1]);
                            writer.WriteEndElement();
                        }
                        catch (Exception exception)
                        {
                            throw new Exception("Error in Write List " + listName + " error=" + exception.Message);
                        }
                    }
                    writer.WriteEndElement();
                }
                //RalneVo V2.9.4.2
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // The stored file name is updated only after a complete successful write.
                _fileName = listName;
                return true;
            }
            catch (Exception exception2)
            {
                // Catches both writer errors and the device-entry exception thrown above, and
                // rethrows them with the list name added to the message.
                throw new Exception("Error in Write List " + listName + " error=" + exception2.Message);
            }
            finally
            {
                if (writer != null)
                {
                    // Runs on the early false returns as well, so the partly written document is
                    // flushed to disk and the file is released.
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        #region overload
        /// <summary>
        /// Always saves rows, and saves pods only when asked.
        /// </summary>
        public bool WriteListXml(string listName, RalneVo.WorkBed.v2.BenchPosition podsPosition, bool savePods)
        {
            return WriteListXml(listName, podsPosition, true, savePods);
        }
        #endregion
        #endregion
        #endregion

        #region function
        #region AllProgramNamesNotEmpty
        /// <summary>
        /// Check that the array contains data
        /// Controlla che il vettore contenga i dati
        /// </summary>
        /// <returns></returns>
        public int AllProgramNamesNotEmpty()
        {
            //Controlla che ad ogni passata ci sia il FileName
            for (int i = 0; i < _rows.Count; i++)
            {
                // Returns the 0-based index of the first row whose file-name cell is an empty
                // string, or -1 when every row has one.
                RowData rowData = (RowData)_rows[i];
                if (rowData.cells[ColumnData.FileNameColKey].value.ToString() == "")
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region AllProgramDimensionsValid
        /// <summary>
        /// Check that the program holds valid values
        /// Controlla che ogni passata abbia valori validi
        /// </summary>
        /// <returns></returns>
        public int AllProgramDimensionsValid()
        {
            // Returns the 0-based index of the first non-list row whose length or height is zero,
            // or -1. When list dimensions are disabled, every row is skipped and the result is
            // always -1.
            int i = 0;
            try
            {
                for (i = 0; i < _rows.Count; i++)
                {
                    RowData rowData = (RowData)_rows[i];
                    // Rows that are sub-lists carry no dimensions of their own and are never
                    // checked.
                    if (rowData.islist || !(ColumnData.EnabledListDimensions))
                    {
                        continue;
                    }

                    // The processed value, when present, takes priority over the raw cell value.
                    // Both must be boxed doubles. Otherwise the cast throws.
                    double length = (rowData.cells[ColumnData.LengthColKey].processedValue != null) ? (double)rowData.cells[ColumnData.LengthColKey].processedValue : (double)rowData.cells[ColumnData.LengthColKey].value;
                    double height = (rowData.cells[ColumnData.HeightColKey].processedValue != null) ? (double)rowData.cells[ColumnData.HeightColKey].processedValue : (double)rowData.cells[ColumnData.HeightColKey].value;

                    if (length == 0 || height == 0)
                    {
                        return i;
                    }
                }
            }
            catch
            {
                // Any exception, such as a cell that does not hold a double, reports the row being
                // checked at that moment as the invalid one.
                return i;
            }
            return -1;
        }
        #endregion

        #region EstraiDatiPerOttimizzatore
        /// <summary>
        /// Same extraction, for callers that do not need the vertical mirror result.
        /// </summary>
        public bool EstraiDatiPerOttimizzatore(long Row, ref String ProgramName, ref String sVariables, ref long nField, ref bool MirrorField, ref double Length, ref double Height, ref double Thickness, ref double OffsetX, ref double OffsetY, ref double OffsetZ, ref int rotationPiece)
        {

            bool MirrorYField = false;
            return EstraiDatiPerOttimizzatore(Row, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height, ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece, ref MirrorYField);
        }


        /// <summary>
        /// Estrae i dati per l'ottimizzatore
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="ProgramName"></param>
        /// <param name="sVariables"></param>
        /// <param name="nField"></param>
        /// <param name="MirrorField"></param>
        /// <param name="Length"></param>
        /// <param name="Height"></param>
        /// <param name="Thickness"></param>
        /// <param name="OffsetX"></param>
        /// <param name="OffsetY"></param>
        /// <param name="OffsetZ"></param>
        /// <returns></returns>
        public bool EstraiDatiPerOttimizzatore(long Row, ref String ProgramName, ref String sVariables, ref long nField, ref bool MirrorField, ref double Length, ref double Height, ref double Thickness, ref double OffsetX, ref double OffsetY, ref double OffsetZ, ref int rotationPiece, ref bool MirrorYField)
        {
            // Finds the row by its execution number through FindExeRow and copies its values into
            // the ref parameters. Returns false when no row is found, or when a dimension or
            // offset cell present in the grid holds no double. An output whose column does not
            // exist keeps the caller's value.
            int rowPositionInGrid;
            RowData rowData = FindExeRow(Row, out rowPositionInGrid, false);
            if (rowData != null)
            {
                // extract data from double buffered that will be saved in datacell
                int varCount = 0;
                string varCaption = rowData.varCaptions;
                // varCaptions holds one caption per variable column, joined by "||". Captions are
                // matched to variable cells by order, and empty captions still use up a slot.
                String[] cSplitExt = varCaption.Split(new string[] { "||" }, StringSplitOptions.None);
                CellData[] cellArray = rowData.cells;
                foreach (CellData data in cellArray)
                {
                    string dSplitValue;
                    if (data.value == null)
                        dSplitValue = "";
                    else
                        dSplitValue = data.value.ToString();

                    if (data.column.dataType == ColumnData.dttVariable)
                    {
                        if (varCount < cSplitExt.Length)
                        {
                            ColumnData.FindVarPosition(varCount);
                            if (!(cSplitExt[varCount] == ""))
                            {
                                String[] cSplit = cSplitExt[varCount].Split('=');
                                // The caption part before "=" names the variable. For example,
                                // captions "A=x||B=y" with cell values 10 and 20 append
                                // "#A=10|#B=20|". The text is appended to whatever sVariables
                                // already held, so callers pass it in empty.
                                sVariables = sVariables + "#" + cSplit[0] + "=" + dSplitValue + "|";
                            }
                            varCount++;
                        }
                    }
                    else if (data.column.dataType == ColumnData.dttType)
                    {
                        // Here the field number is the cell's tag as stored. The RowData overload
                        // subtracts one from it.
                        nField = (int)data.tag;
                    }
                }
                ProgramName = rowData.fullFileName;
                int colPosition;
                int mirrorYPosition;

                // The field-reduction column, when present and checked, moves the field number up
                // by 36.
                if (((colPosition = ColumnData.FindColPosition(ColumnData.dttFieldReduction)) >= 0) && ((bool)rowData.cells[ColumnData.FindColPosition(ColumnData.dttFieldReduction)].value))
                {
                    nField += 36; // 37° to 72° field
                }
                
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttMirror)) >= 0)
                {
                    if ((bool)rowData.cells[ColumnData.FindColPosition(ColumnData.dttMirror)].value)
                    {
                        MirrorField = true;
                    }
                    else
                    {
                        MirrorField = false;
                    }
                }
                else
                {
                    // With no mirror column, the mirror is derived from parity: an even field
                    // number gives true and an odd one gives false. For example, field 4 is
                    // mirrored and field 5 is not. Adding 36 above keeps the parity, so reduction
                    // does not change the result.
                    MirrorField = (nField % 2L) != 0L ? false : true;
                }

                MirrorYField = false;
                if (((mirrorYPosition = ColumnData.FindColPosition(ColumnData.dttMirrorY)) >= 0) && ((bool)rowData.cells[mirrorYPosition].value))
                {
                    MirrorYField = true;
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttLength)) >= 0)
                {
                    // Each dimension and offset uses the raw value when it is a double, and
                    // otherwise the processed value when that is a double. For example, a cell
                    // holding a formula string with a computed 600.0 yields 600.
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Length = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Length = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        // Returning here leaves the outputs already assigned above changed, while
                        // the later ones keep the caller's values.
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttHeight)) >= 0)
                {
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Height = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Height = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttDepth)) >= 0)
                {
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Thickness = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Thickness = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoX)) >= 0)
                {
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetX = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetX = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoY)) >= 0)
                {
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetY = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetY = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoZ)) >= 0)
                {
                    if (rowData.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetZ = (double)rowData.cells[colPosition].value;
                    }
                    else if ((rowData.cells[colPosition].processedValue != null) && (rowData.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetZ = (double)rowData.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttRotationPiece)) >= 0)
                {
                    // The rotation cell's tag is 1-based, and the output is 0-based. A tag of 1
                    // gives 0.
                    rotationPiece = (int)rowData.cells[colPosition].tag - 1;
                }
                return true;
            }
            return false;
        }
        #endregion

		#region EstraiDatiPerOttimizzatore
		/// <summary>
		/// Same extraction from an existing RowData, for callers that do not need the vertical
		/// mirror result.
		/// </summary>
		public bool EstraiDatiPerOttimizzatore(RowData trd, ref String ProgramName, ref String sVariables, ref long nField, ref bool MirrorField, ref double Length, ref double Height, ref double Thickness, ref double OffsetX, ref double OffsetY, ref double OffsetZ, ref int rotationPiece)
        {

            bool MirrorYField = false;
            return EstraiDatiPerOttimizzatore(trd, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height, ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece, ref MirrorYField);
        }

        #region overload
        /// <summary>
        /// Estrae i dati per l'ottimizzatore
        /// </summary>
        /// <param name="trd"></param>
        /// <param name="ProgramName"></param>
        /// <param name="sVariables"></param>
        /// <param name="nField"></param>
        /// <param name="MirrorField"></param>
        /// <param name="Length"></param>
        /// <param name="Height"></param>
        /// <param name="Thickness"></param>
        /// <param name="OffsetX"></param>
        /// <param name="OffsetY"></param>
        /// <param name="OffsetZ"></param>
        /// <returns></returns>
        public bool EstraiDatiPerOttimizzatore(RowData trd, ref String ProgramName, ref String sVariables, ref long nField, ref bool MirrorField, ref double Length, ref double Height, ref double Thickness, ref double OffsetX, ref double OffsetY, ref double OffsetZ, ref int rotationPiece, ref bool MirrorYField)
        {
            // Works like the execution-number overload but takes the RowData directly and computes
            // the field number differently. The result is false only for a null row, or for a
            // present dimension or offset cell with no double value.
            if (trd != null)
            {
                // extract data from double buffered that will be saved in datacell
                int varCount = 0;
                string varCaption = trd.varCaptions;
                String[] cSplitExt = varCaption.Split(new string[] { "||" }, StringSplitOptions.None);
                CellData[] cellArray = trd.cells;
                foreach (CellData data in cellArray)
                {
                    string dSplitValue;
                    if (data.value == null)
                        dSplitValue = "";
                    else
                        dSplitValue = data.value.ToString();

                    if (data.column.dataType == ColumnData.dttVariable)
                    {
                        if (varCount < cSplitExt.Length)
                        {
                            ColumnData.FindVarPosition(varCount);
                            if (!(cSplitExt[varCount] == ""))
                            {
                                String[] cSplit = cSplitExt[varCount].Split('=');
                                sVariables = sVariables + "#" + cSplit[0] + "=" + dSplitValue + "|";
                            }
                            varCount++;
                        }
                    }
                    else if (data.column.dataType == ColumnData.dttType)
                    {
                        // The tag is normally reduced by one. When PossibleSimilFields is
                        // non-empty and the reduced value reaches its length, the unreduced tag is
                        // used instead. With 4 entries, tag 3 gives 2 and tag 5 gives 5.
                        nField = (int)data.tag - 1;
                        if ((FieldsData.PossibleSimilFields != null) &&
                            (FieldsData.PossibleSimilFields.Length > 0) &&
                            (nField >= FieldsData.PossibleSimilFields.Length))
                        {
                            nField = (int)data.tag;
                        }
                    }
                }
                ProgramName = trd.fullFileName;

                int colPosition;
                int mirrorYPosition;
                if (((colPosition = ColumnData.FindColPosition(ColumnData.dttFieldReduction)) >= 0) && ((bool)trd.cells[ColumnData.FindColPosition(ColumnData.dttFieldReduction)].value))
                {
                    nField += 36; // 37° to 72° field
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttMirror)) >= 0)
                {
                    if ((bool)trd.cells[ColumnData.FindColPosition(ColumnData.dttMirror)].value)
                    {
                        MirrorField = true;
                    }
                    else
                    {
                        MirrorField = false;
                    }
                }
                else
                {
                    // The same parity rule as the other overload applies, but to the field number
                    // derived above. Tag 3 therefore gives 2 here and is mirrored, while the
                    // execution-number overload gives 3 and is not mirrored.
                    MirrorField = (nField % 2L) != 0L ? false : true;
                }

                MirrorYField = false;
                if (((mirrorYPosition = ColumnData.FindColPosition(ColumnData.dttMirrorY)) >= 0) && ((bool)trd.cells[mirrorYPosition].value))
                {
                    MirrorYField = true;
                }

                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttLength)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Length = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Length = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }

                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttHeight)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Height = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Height = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttDepth)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        Thickness = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        Thickness = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoX)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetX = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetX = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoY)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetY = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetY = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttOffPezzoZ)) >= 0)
                {
                    if (trd.cells[colPosition].value.GetType().ToString() == "System.Double")
                    {
                        OffsetZ = (double)trd.cells[colPosition].value;
                    }
                    else if ((trd.cells[colPosition].processedValue != null) && (trd.cells[colPosition].processedValue.GetType().ToString() == "System.Double"))
                    {
                        OffsetZ = (double)trd.cells[colPosition].processedValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                if ((colPosition = ColumnData.FindColPosition(ColumnData.dttRotationPiece)) >= 0)
                {
                    rotationPiece = (int)trd.cells[colPosition].tag - 1;
                }
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        #region AddRow
        #region overaloading
        #region AddRow(string)
        /// <summary>
        /// Requests a row after the current last one and always returns true, whatever that call
        /// does.
        /// </summary>
        public bool AddRow()
        {
            AddRow((long)(_rows.Count + 1));
            return true;
        }
        #endregion

        #region AddRow(long, string)
        /// <summary>
        /// Splits the buffer on RowData.Delimiter and inserts at the requested row number. The
        /// result is true when the array overload returns a row object.
        /// </summary>
        public bool AddRow(long Row, string Buff)
        {
            String[] values = Buff.Split(RowData.Delimiter, StringSplitOptions.None);

            return AddRow(Row, values) != null;
        }
        #endregion

        #region AddRow(string)
        /// <summary>
        /// Like the overload above, but always targets the position after the last row.
        /// </summary>
        public bool AddRow(string buff)
        {
            String[] values = buff.Split(RowData.Delimiter, StringSplitOptions.None);
            long row = _rows.Count + 1;
            return AddRow(row, values) != null;
        }
        #endregion

        #region AddRow(String[])
        /// <summary>
        /// Used by ReadListLst with values already converted to tokens. Targets the position after
        /// the last row.
        /// </summary>
        public bool AddRow(String[] data)
        {
            long Row = _rows.Count + 1;
            return AddRow(Row, data) != null;
        }
        #endregion
        #endregion

        #region AddRow principal one
        /// <summary>
        /// Entry point for XML loading. The new row goes after the last existing row.
        /// </summary>
        public bool AddRow(string fileName, XmlReader reader, bool isList)
        {
            long row = _rows.Count + 1;
            return AddRow(row, fileName, reader, isList);
        }
        #endregion

        #region AddRow(long , string, XmlReader reader, bool isList)
        /// <summary>
        /// Creates a RowData for the program or sub-list in fileName and fills it from the XML
        /// reader. Program rows are inserted into _rows directly, together with their external
        /// bench file. A sub-list is flattened into a token array and passed to the array overload
        /// at the same row number. Returns false when the file cannot be resolved or the row fails
        /// to read.
        /// </summary>
        public bool AddRow(long row, string fileName, XmlReader reader, bool isList)
        {
            _redraw = true;
            
            int index;
            
            // A row number outside 1.._level1Rows.Count appends at the end. Otherwise the new row
            // is inserted before the existing level-one row at that number, at its 1-based
            // genIndex minus one. For example, row 2 with genIndex 5 inserts at index 4.
            if (row > _level1Rows.Count || _level1Rows.Count == 0 || row < 1)
            {
                index = _rows.Count;
            }
            else
            {
                RowData progRow = (RowData)_level1Rows[(int)(row - 1)];
                index = progRow.genIndex - 1;
            }
            
            RowData renderedRow = new RowData(ColumnData.ColumnsCount);
           
            // Defaults are applied before Read, so values the XML does not supply keep their
            // default.
            LoadRowDefault(renderedRow, isList);
            string str = FullFileName(fileName, true);
            // An empty resolved path means the file was not found, and the row is not created.
            if (str == "")
            {
                MessageBox.Show(this, "File " + fileName + " doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string simpleFileName = CompactFileName(fileName);
            if (!renderedRow.Read(str, simpleFileName, reader, isList))
            {
                return false;
            }

            if (!isList)
            {                
                // The bench file result is not checked. A program without a ".xmlven" file still
                // gets added, with ExternalBenchData false.
                LoadMultiBenchForRow(renderedRow, str);
                _rows.Insert(index, renderedRow);

                // The scroll bar range follows the row count. It is made visible once the rows
                // plus two extra row heights exceed the control's height. For example, 10 rows of
                // height 20 need 240 against a height of 200. It is not hidden again here.
                vScrollBar1.Maximum = _rows.Count;
                if ((_rows.Count + 2) * _rowHeigth > this.Height)
					vScrollBar1.Visible = true;

                AdjustIndex();
                if (ListInStart)
                {
                    LoadExeList();
                }
                // During ReadListLst and ReadListXml, graphics are disabled, so repainting is left
                // to the single redraw after loading.
                if (EnabledGraphics)
                {
                    Invalidate();
                }
                CheckField();
                return true;
            }
            // For a sub-list, renderedRow itself is not inserted. Its data as a token array is
            // added instead, at the same requested row number.
            return AddRow(row, renderedRow.GetRowData());
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion
    #endregion

}
