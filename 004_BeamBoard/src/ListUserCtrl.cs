/*
 * Hosts one editable execution list in a WinForms user control: a ProgList grid fills the control,
 * and a bottom panel holds New, Delete and List buttons plus a NumericUpDown for the list
 * repetitions. The owning BeamMainForm drives it through internal methods that select rows, set
 * the executing row and answer IpcComm requests by sending 'name=value' strings or
 * semicolon-joined row parameters. When the grid reports a change or a row selection, the handlers
 * parse each row's semicolon-separated '#code=value' fields, refresh dimension fields from the
 * referenced panel file and reload the panel preview in BeamMainForm1._edt. The loading,
 * AG_bEscludeEventoSelectRow and AG_bModificaLister flags coordinate these handlers, and
 * ListClosing decides after a Yes/No/Cancel prompt whether a close must be cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using RalneVo.ProgList.v2;

namespace BeamBoard {
    public class ListUserCtrl : UserControl {
        /// <summary>
        /// Holds the podsCount value given to the constructor.
        /// </summary>
        private int _railsCount;
        /// <summary>
        /// Channel the GetList* methods use to send their replies to a named machine.
        /// </summary>
        private IpcComm ipcs;
        private RalneVo.ClassLibraries.TpaLanguage lang;
        /// <summary>
        /// Height of the control as it stands after InitializeComponent has applied the designer
        /// size.
        /// </summary>
        private int oldH;
        /// <summary>
        /// True only while LoadList copies the loaded repetition count into ListRep. During that
        /// time ListRep_ValueChanged still updates ListRepetitions, but it does not mark the list
        /// modified or add the caption asterisk.
        /// </summary>
        internal bool loading;
        /// <summary>
        /// Set by CloseWoSave; when true, ListClosing skips the save prompt entirely.
        /// </summary>
        private bool myWoSave;
        /// <summary>
        /// Main form whose EnableEditButtons programList_OnSelectRow switches on and off.
        /// </summary>
        private BeamMainForm cnc;
        /// <summary>
        /// Static counter shared by all instances. Each constructor increments it and copies the
        /// new value into id, so the first control gets 1, the second 2, and so on for the life of
        /// the process.
        /// </summary>
        private static int listId;

        private DevComponents.DotNetBar.TabItem _tabItem;
        /// <summary>
        /// Sequence number of this instance, taken from listId at construction. Because listId only
        /// ever increments, a number is not reused when a control is closed.
        /// </summary>
        internal int id;

        // Istanzi della classe FunzioniGlobali
        public FunzioniGlobali Funzioni = new FunzioniGlobali();

        /// <summary>
        /// Main form whose editor (_edt), simulator, debug flag and title the handlers and LoadList
        /// use. The constructor's parameter of the same name shadows this field, so the field keeps
        /// its null value until it is assigned from outside; programList_OnModified returns early
        /// while it is null.
        /// </summary>
        public BeamMainForm BeamMainForm1 = null;
        /// <summary>
        /// Last row number passed to SetExecRow.
        /// </summary>
        public Int64 AG_nExecRow = 0;             // Numero di riga eseguita
        /// <summary>
        /// While true, programList_OnSelectRow only resets the cut display when the selected row
        /// differs from the execution row, and then returns. programList_OnModified raises it
        /// around its own SelectRow call.
        /// </summary>
        public bool AG_bEscludeEventoSelectRow = false;   // Per escludere evento di programList_OnSelectRow
        /// <summary>
        /// Set by New_Click, Cancel_Click and List_Click, and by programList_OnModified when the
        /// reloaded row matches the selected row on #288. A successful save clears it.
        /// </summary>
        public bool AG_bModificaLister = false;           // indica che si è modificato il lister

        internal bool isMainVent = true;

        /// <summary>
        /// Full semicolon-joined data of the row last selected in programList_OnSelectRow;
        /// programList_OnModified compares its #288 value with that of the reference row.
        /// </summary>
        public string AG_sRigaSelezionata = "";             // Riga selezionata nel programLInst per determinare l'aggiornamento del lister

        /// <summary>
        /// Builds the control for one list. It assigns a sequence id, stores the collaborators,
        /// creates the child controls, then localizes the button captions and sets up the file
        /// dialogs for .xmlst lists.
        /// </summary>
        internal ListUserCtrl(IpcComm ipcs, RalneVo.ClassLibraries.TpaLanguage lang, BeamMainForm cnc, int podsCount, BeamMainForm BeamMainForm1) {
            if (BeamMainForm1 != null) {
                Funzioni.frmMain1 = BeamMainForm1;
            }   // If BeamMainForm1 <> Nothing Then

            // The debug traces pass stage numbers 1 to 4, so a log shows how far construction got.
            if (BeamMainForm1.AG_bDebug) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }   // If BeamMainForm1.AG_bDebug Then

            // The counter is incremented before it is copied, so ids start at 1.
            listId++;
            id = listId;

            this.cnc = cnc;
            this.ipcs = ipcs;
            this.lang = lang;

            _railsCount = podsCount;

            // Paints the control through an off-screen buffer, which reduces flicker during
            // redraws.
            this.DoubleBuffered = true;

            if (BeamMainForm1.AG_bDebug) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 2, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }   // If BeamMainForm1.AG_bDebug Then

            // The child controls must exist before the captions, event subscriptions and dialog
            // settings below reference them.
            InitializeComponent();

            // Uses the localized text with every '&' removed, so no mnemonic underline or
            // accelerator key appears on the button.
            New.Text = lang.GetMessage(101).Replace("&", "");
            Cancel.Text = lang.GetMessage(201).Replace("&", "");

            List.Text = lang.GetMessage(210).Replace("&", "");

            if (BeamMainForm1.AG_bDebug) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 3, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }   // If BeamMainForm1.AG_bDebug Then

            programList.ShowFieldForm = false;
            programList.OnModified += programList_OnModified;

            programList.OnSelectRow += programList_OnSelectRow;

            // Both dialogs start in the list directory returned by TpaIni and show only .xmlst
            // files, replacing the designer filters that also offered all files.
            openList.InitialDirectory = RalneVo.ClassLibraries.TpaIni.GetDirList();
            openList.Filter = "List file (*.xmlst)|*.xmlst";

            saveList.InitialDirectory = RalneVo.ClassLibraries.TpaIni.GetDirList();
            saveList.Filter = "List file (*.xmlst)|*.xmlst";

            oldH = Height;

            if (BeamMainForm1.AG_bDebug) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 4, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }   // If BeamMainForm1.AG_bDebug Then
        }   // Public Sub New

        #region properties
        /// <summary>
        /// Write-only link to the tab that shows this list. SetCaptionModify and the save methods
        /// copy the caption to this tab whenever one is attached.
        /// </summary>
        public DevComponents.DotNetBar.TabItem TabItem {
            set {
                _tabItem = value;
            }   // Set
        }   // Public WriteOnly Property TabItem

        /// <summary>
        /// Returns programList.ActiveRow unchanged; programList_OnModified treats this value as
        /// zero-based and adds 1 to it.
        /// </summary>
        public int ActiveRow {
            get {
                return programList.ActiveRow;
            }   // Get
        }   // Public ReadOnly Property ActiveRow

        public bool ReadOnly {
            get {
                return programList.ReadOnly;
            }   // Get
        }   // Public ReadOnly Property ReadOnly

        /// <summary>
        /// Reports ProgList.ListInStart. The handlers use the same flag to block repetition edits
        /// and piece unloading while a list runs.
        /// </summary>
        public bool ListInRun {
            get {
                return programList.ListInStart;
            }   // Get
        }   // Public ReadOnly Property ListInRun()

        public int Columns {
            get {
                return (int)programList.ColCount;
            }   // Get
        }   // Public ReadOnly Property Columns

        /// <summary>
        /// Returns ExeRowCount, the same count GetListRows sends. This is not RowCount, which is
        /// what the row-scanning handlers walk.
        /// </summary>
        public int Rows {
            get {
                return programList.ExeRowCount;
            }   // Get
        }   // Public ReadOnly

        public int Repetitions {
            get {
                return (int)programList.ListRepetitions;
            }   // Get
            // The setter writes ProgList first, then ListRep. A standard NumericUpDown raises
            // ValueChanged when its value changes and throws ArgumentOutOfRangeException for
            // values outside 0 to 100000. So a new value also runs ListRep_ValueChanged, which
            // marks the list modified unless loading is set.
            set {
                programList.ListRepetitions = value;
                ListRep.Value = value;
            }   // Set
        }   // Public Property Repetitions

        public string FileName {
            get {
                return programList.FileName;
            }   // Get
        }   // Public ReadOnly Property FileName

        /// <summary>
        /// Mirrors ProgList.Modified. AddLine, AddList, SetLine, ClearList and DelLine set it, and
        /// a successful save clears it.
        /// </summary>
        public bool IsModified {
            get {
                return programList.Modified;
            }   // Get
        }   // Public ReadOnly Property IsModified

        #endregion properties

        /// <summary>
        /// Appends a single trailing '*' to the caption, never a second one, and copies the caption
        /// to the tab when one is attached. For example, 'a.xmlst' becomes 'a.xmlst*' and stays
        /// that way on later calls.
        /// </summary>
        private void SetCaptionModify() {
            if (!Text.EndsWith("*")) {
                Text = Text + "*";
            }   // If (Not Me.Text.EndsWith("*"))

            if (_tabItem != null) {
                _tabItem.Text = Text;
            }   // If (Not _tabItem Is Nothing)
        }   // Private Sub SetCaptionModify



        /// <summary>
        /// Takes a one-based row and converts it for SelectRowAbs, which receives row - 1;
        /// SelectRow(3) selects absolute index 2.
        /// </summary>
        internal void SelectRow(int row) {
            programList.SelectRowAbs(row - 1);
        }   // Internal Sub SelectRow

        internal void NotifyEndMachineToList(int module, bool isInEnd) {
            programList.NotifyEndMachineToList(module, isInEnd);
        }   // Internal Sub NotifyEndMachineToList

        /// <summary>
        /// Disables New, List and Delete together; ListRep is left as it is.
        /// </summary>
        internal void DisableButtons() {
            New.Enabled = false;
            List.Enabled = false;
            Cancel.Enabled = false;
        }   // Internal Sub DisableButtons

        internal void EnableButtons() {
            New.Enabled = true;
            List.Enabled = true;
            Cancel.Enabled = true;
        }   // Internal Sub EnableButtons

        /// <summary>
        /// Stores nRow in AG_nExecRow, lets ProgList move its execution marker, then shows the
        /// current repetition count in ListRep. The child flag, list name and step data that
        /// SetExecRow reports are discarded here.
        /// </summary>
        internal void SetExecRow(Int64 nRow, int positioning) {
            bool isChild;
            string listname;
            RowData stepChild;

            AG_nExecRow = nRow;
            programList.SetExecRow(nRow, out isChild, out listname, out stepChild);
            // Writing ListRep.Value raises ValueChanged when the count changes. That handler
            // leaves ProgList untouched whenever ListInStart or ReadOnly is true.
            ListRep.Value = programList.ListRepetitionsCurrent;
        }   // Internal Sub SetExecRow

        /// <summary>
        /// Answers a repetition query by sending 'ListRepetitions=' plus the current repetition
        /// count, for example 'ListRepetitions=3', to the named machine. Any exception is shown in
        /// a message box instead of propagating.
        /// </summary>
        internal void GetListRipetitions(int module, string machine) {
            try {
                string buff = "ListRepetitions=" + programList.ListRepetitionsCurrent.ToString();
                ipcs.SendListData(machine, buff, "", "", "");
            } catch (Exception ex) {
                MessageBox.Show("Error in Function GetListRows (" + ex.Message + ")");
            }   // Try
        }   // Internal Sub GetListRipetitions

        /// <summary>
        /// Sends 'ListRows=' followed by ExeRowCount, for example 'ListRows=12', with the other
        /// SendListData arguments left empty.
        /// </summary>
        internal void GetListRows(int module, string machine) {
            try {
                string buff = "ListRows=" + programList.ExeRowCount.ToString();
                ipcs.SendListData(machine, buff, "", "", "");
            } catch (Exception ex) {
                MessageBox.Show("Error in Function GetListRows (" + ex.Message + ")");
            }   // Try
        }   // Internal Sub GetListRows

        /// <summary>
        /// Asks ProgList, through GetNextExeRowWithRep, for the execution row that follows nRow,
        /// and replies with 'GetNextExeRow=' plus that row number.
        /// </summary>
        internal void GetNextExeRowIndex(int module, string machine, int nRow) {
            try {
                int nextRow = programList.GetNextExeRowWithRep(nRow);
                string buff = "GetNextExeRow=" + nextRow.ToString();
                ipcs.SendListData(machine, buff, "", "", "");
            } catch (Exception ex) {
                MessageBox.Show("Error in Function GetNextExeRow (" + ex.Message + ")");
            }   // Try
        }   // Internal Sub GetNextExeRowIndex

        /// <summary>
        /// Sends the parameters of one execution row as a single semicolon-terminated string,
        /// together with the notify table, notify field and list name reported for that row. The
        /// reply is sent only when GetExecRowInfo succeeds and the list is started. Otherwise a
        /// message box reports the invalid request and nothing is sent.
        /// </summary>
        internal void GetListData(int module, string machine, int row) {
            try {
                object[] parameters;
                string listName, notifyTable, notifyField;

                string buff = "";
                // Both conditions are required: a successful row lookup and a started list. The
                // out values are used only inside this branch.
                if (programList.GetExecRowInfo(row, out parameters, out notifyTable, out notifyField, out listName, false) && programList.ListInStart) {
                    // Null becomes 0 and booleans become 1 or 0. The listed integer and floating
                    // types and TimeSpan use ToString, and strings are copied as they are. Any
                    // other type adds nothing, not even a separator. Example: {true, 5, null,
                    // "P1"} gives "1;5;0;P1;".
                    foreach (object par in parameters) {
                        if (par == null) {
                            buff += "0;";
                        } else {
                            switch (par.GetType().ToString()) {
                                case "System.Boolean":
                                    if ((bool)par) {
                                        buff += "1;";
                                    } else {
                                        buff += "0;";
                                    }   // If (CBool(par))
                                    break;
                                case "System.Int16":
                                    buff += ((Int16)par).ToString() + ";";
                                    break;
                                case "System.Int32":
                                    buff += ((Int32)par).ToString() + ";";
                                    break;
                                case "System.UInt16":
                                    buff += ((UInt16)par).ToString() + ";";
                                    break;
                                case "System.UInt32":
                                    buff += ((UInt32)par).ToString() + ";";
                                    break;
                                case "System.Single":
                                    // Single and Double are formatted with the current culture, so
                                    // the decimal separator follows the machine's regional
                                    // settings.
                                    buff += ((Single)par).ToString() + ";";
                                    break;
                                case "System.Double":
                                    buff += ((double)par).ToString() + ";";
                                    break;
                                case "System.TimeSpan":
                                    buff += ((TimeSpan)par).ToString() + ";";
                                    break;
                                case "System.String":
                                    buff += (string)par + ";";
                                    break;
                            }   // Select [GetType](par).FullName
                        }   // If (par <> Nothing)
                    }   // For Each par

                    // An empty notify table is replaced by the control caption. That caption is
                    // the list file name after a load or save, and it may end with '*'.
                    if (notifyTable == "") {
                        notifyTable = Text;
                    }   // If (notifyTable = "")

                    ipcs.SendListData(machine, buff, notifyTable, notifyField, listName);
                } else {
                    MessageBox.Show("Invalid Request in Function GetListData from module=" + module.ToString() + " machine=" + machine.ToString() + " row=" + row.ToString());
                }   // If [nRow]
            } catch (Exception ex) {
                MessageBox.Show("Error in Function GetListData (" + ex.Message + ")");
            }   // Try
        }   // Internal Sub GetListData

        /// <summary>
        /// Only sets the flag. Its effect comes later, when ListClosing runs and skips the save
        /// prompt.
        /// </summary>
        public void CloseWoSave() {
            myWoSave = true;
        }   // Public Sub CloseWoSave

        /// <summary>
        /// Returns ProgList.ExecutionRow while the list is started and 0 otherwise. Callers
        /// therefore read a value of 0 or less as no running row.
        /// </summary>
        public int GetExeRow() {
            if (programList.ListInStart) {
                return (int)programList.ExecutionRow;
            }   // If (Me.ListInRun)

            return 0;
        }   // Public Function GetExeRow

        /// <summary>
        /// Marks the list modified even when AddRow reports failure; the caller still gets AddRow's
        /// result.
        /// </summary>
        public bool AddLine(string buff) {
            bool res = programList.AddRow(buff);
            programList.Modified = true;

            return res;
        }   // Public Function AddLine

        /// <summary>
        /// Appends the rows of another list file. Modified is set whatever AppendList returns.
        /// </summary>
        public bool AddList(string listFileName) {
            bool res = programList.AppendList(listFileName);
            programList.Modified = true;

            return res;
        }   // Public Function AddList

        public string[] GetColumnsInfo() {
            return programList.GetColInfo();
        }   // Public Function GetColumnsInfo

        /// <summary>
        /// Returns the row text filled in by GetRow, or an empty string when GetRow fails.
        /// </summary>
        public string GetLine(int row) {
            string buff = "";

            if (programList.GetRow(row, ref buff))
                return buff;
            else
                return "";
        }   // Public Function GetLine

        /// <summary>
        /// Splits on ';' before writing, so a trailing separator yields a final empty field: 'a;b;'
        /// becomes {"a", "b", ""}. Modified is set before the write takes place.
        /// </summary>
        public void SetLine(int row, string buff) {
            string[] fields = buff.Split(new Char[] {';'});

            programList.Modified = true;
            programList.WriteRowData(row, fields);
        }   // Public Sub SetLine

        /// <summary>
        /// Removes every row, marks the list modified and redraws the grid.
        /// </summary>
        public void ClearList() {
            programList.RemoveAllRows();
            programList.Modified = true;

            programList.Refresh();
        }   // Public Sub ClearList

        /// <summary>
        /// Returns true whenever DelRow returns; an exception from DelRow propagates to the caller.
        /// </summary>
        public bool DelLine(int row) {
            programList.DelRow(row);
            programList.Modified = true;

            return true;
        }   // Public Function DelLine

        /// <summary>
        /// Chooses the reader from the extension, compared case-insensitively: '.xmlst' uses
        /// ReadListXml and '.lst' uses ReadListLst. An empty name, any other extension or a failed
        /// read returns false without touching the caption. After a successful read, the repetition
        /// count is shown with loading raised, and the caption becomes the bare file name, so a
        /// path ending in 'a.XMLST' gives 'a.XMLST'.
        /// </summary>
        public bool LoadList(string listName) {
            try {
                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "LoadList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   // If BeamMainForm1.AG_bDebug Then

                if ((listName != "") && (Path.GetExtension(listName).ToUpperInvariant() == ".XMLST")) {
                    if (!programList.ReadListXml(listName)) {
                        return false;
                    }   // If (Not programList.ReadListXml(listName))
                }else if((listName != "") && (Path.GetExtension(listName).ToUpperInvariant() == ".LST")) {
                    if (!programList.ReadListLst(listName)) {
                        return false;
                    }   // If (Not programList.ReadListLst(listName))
                } else {
                    return false;
                }   // If (listName <> "" And Path.GetExtension(listName).ToUpperInvariant = "XMLST")

                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 2, 0, "LoadList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   // If BeamMainForm1.AG_bDebug Then

                // loading must be true before ListRep.Value is written, so that
                // ListRep_ValueChanged does not mark the freshly loaded list as modified. It is
                // cleared right after.
                loading = true;
                ListRep.Value = programList.ListRepetitions;
                loading = false;

                Text = Path.GetFileName(listName);

                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 3, 0, "LoadList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   // If BeamMainForm1.AG_bDebug Then

                return true;
            } catch (Exception ex) {
                // The catch writes to the log whatever the debug flag, unlike the trace calls
                // guarded by AG_bDebug, and it reports the failure as false.
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "LoadList-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
                return false;
            }   // Try
        }   // Public Function LoadList

        /// <summary>
        /// Asks ProgList for the index of the first row whose program name fails its check; -1
        /// means every row passes. The zero-based index is shown one-based in the localized
        /// message, so idx 4 is reported as row 5.
        /// </summary>
        public bool CheckProgramsNameCorrect() {
            int idx = programList.AllProgramNamesNotEmpty();

            if (idx != -1) {
                MessageBox.Show(ParentForm, lang.GetMessage(2524).Replace("$1", (idx + 1).ToString()), Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }   // If (idx <> -1)

            return true;
        }   // Public Function CheckProgramsNameCorrect

        /// <summary>
        /// Checks the program names and dimensions, then writes the list as XML; each failed check
        /// shows an error box and returns false. An empty newName opens the save dialog, and
        /// cancelling it leaves the name empty and returns false. On success, the caption and tab
        /// become the file name, Modified and AG_bModificaLister are both cleared, and true is
        /// returned. WriteListXml receives a freshly constructed BenchPosition.
        /// </summary>
        public bool SaveListAs(string newName) {
            RalneVo.WorkBed.v2.BenchPosition benchPos = new RalneVo.WorkBed.v2.BenchPosition();

            if (!CheckProgramsNameCorrect()) {
                return false;
            }   // If (Not CheckProgramsNameCorrect())

            // Uses the same -1 and zero-based index convention as CheckProgramsNameCorrect, so idx
            // 0 is reported as row 1.
            int idx = programList.AllProgramDimensionsValid();

            if (idx != -1) {
                MessageBox.Show(ParentForm, lang.GetMessage("!5006Invalid Program Dimensions in row $1").Replace("$1", (idx + 1).ToString()),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }   // If (idx <> -1)

            // The dialog is shown only when no name was passed; a non-empty newName is written
            // straight to that path without asking.
            if ((newName == "") && (saveList.ShowDialog(ParentForm) == DialogResult.OK)) {
                newName = saveList.FileName;
            }   // If newname = ""

            if (newName != "") {
                // Copies the spinner value into ProgList, so the file holds the repetition count
                // the user sees.
                programList.ListRepetitions = (int)ListRep.Value;

                if (programList.WriteListXml(newName, benchPos, false)) {
                    // The caption loses its '*' here because it is replaced by the bare file name.
                    Text = Path.GetFileName(newName);

                    if (_tabItem != null) {
                        _tabItem.Text = Text;
                    }   // If (Not _tabItem Is Nothing)

                    programList.Modified = false;
                } else {
                    return false;
                }   //If
            } else {
                return false;
            }   // If NewName <> ""

            AG_bModificaLister = false;

            return true;
        }   // Public Function SaveListAs

        /// <summary>
        /// Runs the same checks and write as SaveListAs, but the save dialog is always shown,
        /// pre-filled with newName. The result is true only when the user confirms and the write
        /// succeeds. Cancelling returns false and leaves the list state untouched.
        /// </summary>
        public bool SaveListAs5(string newName) {
            bool executesave = false;
            RalneVo.WorkBed.v2.BenchPosition benchPos = new RalneVo.WorkBed.v2.BenchPosition();

            if (!CheckProgramsNameCorrect()) {
                return false;
            }   // If (Not CheckProgramsNameCorrect())

            int idx = programList.AllProgramDimensionsValid();

            if (idx != -1) {
                MessageBox.Show(ParentForm, lang.GetMessage("!5006Invalid Program Dimensions in row $1").Replace("$1", (idx + 1).ToString()),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }   // If (idx <> -1)

            // Pre-filling FileName lets the user accept the given name or pick another; whatever
            // the dialog returns replaces newName.
            saveList.FileName = newName;
            if (saveList.ShowDialog(ParentForm) == DialogResult.OK) {
                newName = saveList.FileName;
                executesave = true;
            }   // If (saveList.ShowDialog(ParentForm) = DialogResult.OK)

            // Both conditions are required, so a cancelled dialog returns false even when newName
            // was non-empty.
            if ((newName != "") && (executesave)) {
                programList.ListRepetitions = (int)ListRep.Value;
                
                if (programList.WriteListXml(newName, benchPos, false)) {
                    Text = Path.GetFileName(newName);

                    if (_tabItem != null) {
                        _tabItem.Text = Text;
                    }   // If (Not _tabItem Is Nothing)

                    programList.Modified = false;
                } else {
                    return false;
                }   //If
            } else {
                return false;
            }   // If NewName <> ""

            // executesave is true whenever this point is reached, since every other path has
            // already returned false.
            if (executesave) {
                AG_bModificaLister = false;
            }

            return executesave;
        }   // Public Function SaveListAs5

        /// <summary>
        /// Reloads ProgList's stored settings, then replaces its font with the main form's
        /// message-bar font when that font exists and has a non-empty name; otherwise the loaded
        /// font stays.
        /// </summary>
        public void ResizeList() {
            programList.LoadSettings();

            if ((BeamMainForm1 != null) && (BeamMainForm1.AG_fontBarraMessaggi != null) && (BeamMainForm1.AG_fontBarraMessaggi.Name != "")) {
                programList.ListFont = BeamMainForm1.AG_fontBarraMessaggi;
            }   // If ((BeamMainForm1 <> Nothing) And (BeamMainForm1.AG_fontBarraMessaggi <> Nothing) And (BeamMainForm1.AG_fontBarraMessaggi.Name <> "") Then
        }   // Public Sub ResizeList

        public void CheckProgramsChanged() {
            programList.CheckProgramsChanged();
        }   // Public Sub CheckProgramsChanged

        #region controls events
        /// <summary>
        /// Pushes the spinner value into ProgList only while the list is neither started nor
        /// read-only; otherwise the change is ignored and ProgList keeps its count. LockNotify is
        /// held true for the whole update and reset to false at the end. When not loading, the list
        /// is also marked modified and the caption gets its '*'.
        /// </summary>
        private void ListRep_ValueChanged(object sender, EventArgs e) {
            if (!programList.ListInStart && !programList.ReadOnly) {
                programList.LockNotify = true;
                programList.ListRepetitions = (int)ListRep.Value;

                if (!loading) {
                    programList.LockNotify = true;
                    programList.Modified = true;
                    SetCaptionModify();
                }   // If (Not loading)

                programList.LockNotify = false;
            }   // If (Not programList.ListInStart AndAlso Not programList.ReadOnly)
        }   // Sub ListRep_ValueChanged

        /// <summary>
        /// Runs the same update as ListRep_ValueChanged on each key press. It reads ListRep.Value
        /// as it stands when the key event fires, before the keystroke has been applied to the
        /// text.
        /// </summary>
        private void ListRep_KeyPress(object sender, KeyPressEventArgs e) {
            if (!programList.ListInStart && !programList.ReadOnly) {
                programList.LockNotify = true;
                programList.ListRepetitions = (int)ListRep.Value;

                if (!loading) {
                    programList.LockNotify = true;
                    programList.Modified = true;
                    SetCaptionModify();
                }   // If (Not loading)

                programList.LockNotify = false;
            }   // If (Not programList.ListInStart AndAlso Not programList.ReadOnly)
        }   // Sub ListRep_KeyPress

        /// <summary>
        /// Adds a row through ProgList's parameterless AddRow and sets AG_bModificaLister.
        /// </summary>
        private void New_Click(object sender, EventArgs e) {
            programList.AddRow();
            AG_bModificaLister = true;
        }   // Sub New_Click

        /// <summary>
        /// Calls CutRows on the grid and sets AG_bModificaLister. programList_OnSelectRow disables
        /// this button while a child row is selected.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e) {
            programList.CutRows();
            AG_bModificaLister = true;
        }   // Sub Cancel_Click

        /// <summary>
        /// Lets the user pick a list file and appends its rows to the current list. A cancelled
        /// dialog or an empty name changes nothing. AG_bModificaLister is set once AppendList
        /// returns, whatever its result.
        /// </summary>
        private void List_Click(object sender, EventArgs e) {
            if (BeamMainForm1.AG_bDebug) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "List_Click", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }   // If BeamMainForm1.AG_bDebug Then

            if (openList.ShowDialog(ParentForm) == DialogResult.OK) {
                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 2, 0, "List_Click", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   // If BeamMainForm1.AG_bDebug Then

                if (openList.FileName != "") {
                    programList.AppendList(openList.FileName);
                    AG_bModificaLister = true;
                }   // If openList.FileName <> ""
            }   // If (OpenList.ShowDialog(ParentForm) = DialogResult.OK)
        }   // Sub List_Click

        private void programList_OnBeginEditCell(long rowPos, long col) {
            var frm = BeamMainForm1;
        }   // Private Sub programList_OnBeginEditCell

        private void programList_OnChangeCell(long rowPos, long col) {
            var frm = BeamMainForm1;
        }   // Private Sub programList_OnChangeCell

        private void programList_OnSelectionChanges() {
            var frm = BeamMainForm1;
        }   // Private Sub programList_OnSelectionChanges

        private void programList_OnEndEditCell(long rowPos, long col) {
            var frm = BeamMainForm1;
        }   // Private Sub programList_OnEndEditCell

        private void programList_OnModifiedFields(int field, bool field2, bool val) {
            var frm = BeamMainForm1;
        }   // Private Sub programList_OnModifiedFields

      
        /// <summary>
        /// Runs when ProgList reports a change. It rewrites the dimension fields from the active
        /// row to the last row. If the reference row was rewritten while a list or 3D simulation
        /// page is shown, it then reloads that row's panel into the editor, updates the main form
        /// title and may reselect a row. Finally it adds the '*' to the caption if the list is
        /// modified. Any exception is logged and not rethrown.
        /// </summary>
        private void programList_OnModified() {
            try {
                // BeamMainForm1 is assigned from outside; until it is set, the handler does
                // nothing.
                if (BeamMainForm1 == null) {
                    return;
                }   // If (BeamMainForm1 = Nothing) Then

                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   // If AG_bDebug Then

                // ActiveRow is zero-based, so adding 1 gives the one-based number this loop uses;
                // for example, ActiveRow 2 starts the scan at row 3. An ActiveRow of -1 gives 0,
                // which the idxProgram >= 1 test skips, so scanning then begins at row 1.
                var idxProgram = programList.ActiveRow + 1;
                // Sets the reference row for the panel reload: the running row from GetExeRow, or
                // the one-based active row when no list is running and GetExeRow returns 0.
                var execIndx = GetExeRow();
                if (execIndx <=0) {
                    execIndx = idxProgram;
                }
                var count = programList.RowCount;
                var ricaricapannello = false;

                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 2, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   //'If BeamMainForm1.AG_bDebug Then

                while (idxProgram <= count) {
                    if (idxProgram >= 1) {
                        // Each row is a semicolon-separated list of '#code=value' fields.
                        var dati = ((RowData)programList.Rows[idxProgram - 1]).GetRowData().Split(';');
                        string nome = "";
                        string L = "";
                        string H = "";
                        string P = "";
                        string xdim = "";
                        string ydim = "";

                        if (BeamMainForm1.AG_bDebug) {
                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 3, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }   //'If BeamMainForm1.AG_bDebug Then

                        // The #161 field is taken as a file path. When that file exists,
                        // LeggePannelloXmlDim fills L, H, P, xdim and ydim from it. If several
                        // #161 fields appear, the last one wins.
                        for (int jj = 0; jj < dati.Length; jj++) {
                            if (dati[jj].IndexOf("#161=") >= 0) {
                                nome = dati[jj].Substring("#161=".Length);

                                if (File.Exists(nome)) {
                                    BeamMainForm1._edt.LeggePannelloXmlDim(nome, ref L, ref H, ref P, ref xdim, ref ydim);
                                }
                            }   //End If   'If Dati[jj].IndexOf("#161=") <> -1 Then
                        }   //Next

                        if (BeamMainForm1.AG_bDebug) {
                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 4, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }   //'If BeamMainForm1.AG_bDebug Then

                        // The row is rebuilt only when a #161 path was found and the file exists;
                        // other rows keep their text.
                        if ((nome != "") && (File.Exists(nome))) {
                            var buff = "";

                            // Rebuilds the row field by field. Empty or blank fields are dropped,
                            // #168, #169, #170 and #602 receive L, H, P and xdim from the file,
                            // and every other field is copied. Matching uses IndexOf, so a field
                            // containing a tag anywhere is replaced. Example:
                            // '#161=p.xml;#168=0;;k=x' becomes '#161=p.xml;#168=<L>;k=x;', and the
                            // rebuilt row always ends with ';'.
                            for (int jj = 0; jj < dati.Length; jj++) {
                                if (dati[jj].Trim() == "") {
                                    continue;  // Next   //'continue For
                                }   //' empty fields

                                var bdati = false;
                                if (dati[jj].IndexOf("#168=") >= 0) {
                                    buff = buff + "#168=" + L + ";";
                                    bdati = true;
                                }   //End If   'If Dati[jj].IndexOf("#168=") <> -1 Then

                                if (dati[jj].IndexOf("#169=") >= 0) {
                                    buff = buff + "#169=" + H + ";";
                                    bdati = true;
                                }   //End If   'If Dati[jj].IndexOf("#169=") <> -1 Then

                                if (dati[jj].IndexOf("#170=") >= 0) {
                                    buff = buff + "#170=" + P + ";";
                                    bdati = true;
                                }   //End If   'If Dati[jj].IndexOf("#170=") <> -1 Then
                                        
                                if (dati[jj].IndexOf("#602=") >= 0) {
                                    buff = buff + "#602=" + xdim + ";";
                                    bdati = true;
                                }   //End If   'If Dati[jj].IndexOf("#602=") <> -1 Then

                                if (!bdati) {
                                    buff = buff + dati[jj] + ";";
                                }   //'If Not bdati Then
                            }   //Next   'For jj As Integer = 0 To Dati.Length - 1

                            if (BeamMainForm1.AG_bDebug) {
                                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 5, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                            }   //'If BeamMainForm1.AG_bDebug Then

                            // SetRow receives the same one-based number that was used to read Rows
                            // at idxProgram - 1.
                            programList.SetRow(idxProgram, buff);
                            //' Aggiorno il pannello solo se si è variata la riga corrente
                            if (idxProgram == execIndx) {
                                // The panel is reloaded later only when the rewritten row is the
                                // reference row and the main editor shows the list or 3D
                                // simulation page.
                                if (BeamMainForm1._edt.AG_bPaginaListe || BeamMainForm1._edt.AG_bPaginaSimul3D) {
                                    ricaricapannello = true;
                                }   //End If   'If BeamMainForm1._edt.AG_bPaginaListe Then
                            }   //End If   'If idxProgram = execIndx Then

                            if (BeamMainForm1.AG_bDebug) {
                                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 6, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                            }   //'If BeamMainForm1.AG_bDebug Then
                        }   //'If nome <> "" AndAlso File.Exists(nome) Then
                    }   //    'If row >= 0 Then
                    idxProgram ++;
                    
                }   //Loop

                // Reload path: it reads the reference row's #161 panel path and #165 value, checks
                // whether that row matches the selected row, loads the panel into the editor and
                // sets the main form title.
                if (ricaricapannello) {
                    //' Quando ho più programmi in giustapposizione e scelgo il pannello unico, quando vario il programma attivo non mi aggiornava il pannello correttamente
                    //' In questo evento aggiorno sempre il pannello grafico
                    string[] dati = ((RowData)programList.Rows[execIndx - 1]).GetRowData().Split(';');
                    string nome = "";
                    string L = "";
                    string H = "";
                    string P = "";
                    string xdim = "";
                    string ydim = "";

                    if (BeamMainForm1.AG_bDebug) {
                        BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 7, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                    }   //'If BeamMainForm1.AG_bDebug Then

                    // As in the loop above, the last #161 field wins.
                    for (int jj = 0; jj < dati.Length; jj++) {
                        if (dati[jj].IndexOf("#161=") >= 0) {
                            nome = dati[jj].Substring("#161=".Length);
                        }   //End If
                    }   //Next

                    if (BeamMainForm1.AG_bDebug) {
                        BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 8, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                    }   //'If BeamMainForm1.AG_bDebug Then

                    // Here xdim holds the row's own #165 value, which decides the reselection step
                    // below.
                    for (int jj = 0; jj < dati.Length; jj++) {
                        if (dati[jj].IndexOf("#165=") >= 0) {
                            xdim = dati[jj].Substring("#165=".Length);
                        }   //End If
                    }   //Next

                    // When a row has been selected, the #288 values of the reference row and of
                    // AG_sRigaSelezionata are compared. Equal values, including both missing and
                    // so both empty, set AG_bModificaLister.
                    if (AG_sRigaSelezionata != "") {
                        string rigaidexOrigine = "";
                        string rigaidexCorrente = "";
                        string[] caux;
                        for (int jj = 0; jj < dati.Length; jj++) {
                            if (dati[jj].IndexOf("#288=") >= 0) {
                                rigaidexOrigine = dati[jj].Substring("#288=".Length);
                            }   //End If
                        }   //Next

                        caux = AG_sRigaSelezionata.Split(';');
                        for (int jj = 0; jj < caux.Length; jj++) {
                            if (caux[jj].IndexOf("#288=") >= 0) {
                                rigaidexCorrente = caux[jj].Substring("#288=".Length);
                            }   //End If
                        }   //Next

                        if (rigaidexOrigine == rigaidexCorrente) {
                            AG_bModificaLister = true;
                        }   //End If
                    }   //End If

                    if (BeamMainForm1.AG_bDebug) {
                        BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 9, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                    }   //'If BeamMainForm1.AG_bDebug Then

                    // Cut overlays are cleared before the panel is read, and cleared again
                    // together with the panel if LeggePannelloXml fails. That failure returns
                    // early, which skips the reselection and the caption '*'.
                    BeamMainForm1._edt.ResetPannelloTagli();

                    string nomeOrig = "";
                    string nomeOrigDir = "";
                    string nomeLasHor = "";
                    BeamMainForm1.AG_bLeggeTutteLeEtichette = false;
                    var shapefigure = false;
                    if (!BeamMainForm1._edt.LeggePannelloXml(nome, true, false, false, true, ref nomeOrig, ref nomeOrigDir, ref nomeLasHor, ref shapefigure)) {
                        BeamMainForm1._edt.ResetPannelloTagli();
                        BeamMainForm1._edt.ResetPannello();
                        return;
                    } else {

                        BeamMainForm1._edt.LeggePannelloXmlLabel(nome, false, true);

                        if (BeamMainForm1.AG_bDebug) {
                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 10, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }   //'If BeamMainForm1.AG_bDebug Then

                        BeamMainForm1._edt.SettaTagliRip();

                        //' Visualizza se richiesto l'ID dei pezzi
                        BeamMainForm1._edt.ShowIDPezzi();

                        // The loaded path becomes the main form's current list panel. The title
                        // shows its file name after 'BeamBoard: ', or after 'BeamBoardV: ' when
                        // Program.AG_bBeamBoardStandUp is set.
                        BeamMainForm1.AG_sPannelloListe = nome;

                        BeamMainForm1.Text = "BeamBoard: " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                        if (Program.AG_bBeamBoardStandUp) {
                            BeamMainForm1.Text = "BeamBoardV: " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                        }
                        // Software NON commerciale
                        if (Program.AG_nChiave == 2) {
                            // When Program.AG_nChiave is 2, the title also carries resource string
                            // 285 in parentheses, for example 'BeamBoard (text): p.xml'.
                            string srtf = "";

                            // Utilizzo la risorsa del package resources
                            Funzioni.RisorsaStringa(285, BeamMainForm1.AG_sLingua, out srtf);
                            BeamMainForm1.Text = "BeamBoard (" + srtf + "): " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                            if (Program.AG_bBeamBoardStandUp) {
                                BeamMainForm1.Text = BeamMainForm1.Text = "BeamBoardV (" + srtf + "): " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                            }
                        }   // If AG_nChiave = 2 Then
                    }

                    //' A volte sul pannelloTipoFigura non viene settata bene l'immagine di prova
                    if (this.GetExeRow()<=0) {
                        // Runs only while no list is running and the reference row's #165 is '1'.
                        // It counts the rows from 1 up to the reference row whose #165 is '1' and
                        // selects that count as a row number. Example: #165 is '1' on rows 1 and 3
                        // and the reference row is 3, so the count is 2 and SelectRow(2) selects
                        // absolute index 1.
                        if (xdim == "1") {
                            var nrighebianche = 0;
                            for (int i = 1; i <= count; i++) {
                                if (i >= 0) {
                                    dati = ((RowData)programList.Rows[i - 1]).GetRowData().Split(';');
                                    for (int jj = 0; jj < dati.Length; jj++) {
                                        if (dati[jj].IndexOf("#165=") >= 0) {
                                            xdim = dati[jj].Substring("#165=".Length);
                                            if (xdim == "1") {
                                                BeamMainForm1._edt.LeggePannelloXmlDim(nome, ref L, ref H, ref P, ref xdim, ref ydim);
                                                nrighebianche = nrighebianche + 1;
                                            }
                                        }   //End If
                                    }   //Next

                                    // Counting stops at the reference row, so rows after it do not
                                    // contribute.
                                    if (i >= execIndx) {
                                        break; //' Exit For
                                    }   //'If i >= execIndx Then
                                }   //'If row >= 0 Then
                            }   //'Next i

                            if (nrighebianche>0) {
                                // The flag is raised around SelectRow, so that any OnSelectRow
                                // call this selection triggers takes its early branch instead of
                                // reloading the panel again.
                                AG_bEscludeEventoSelectRow = true;
                                SelectRow(nrighebianche);
                                AG_bEscludeEventoSelectRow = false;
                            }
                        }   //End If
                    
                        if (BeamMainForm1.AG_bDebug) {
                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 11, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }   //'If BeamMainForm1.AG_bDebug Then
                    }
                }   //End If 
                // Reached unless the panel load failed or an exception occurred.
                if (programList.Modified) {
                    SetCaptionModify();
                }   //End If

                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 12, 0, "programList_OnModified", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   //'If BeamMainForm1.AG_bDebug Then
            } catch (Exception ex) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "programList_OnModified-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }   // Try
        }   // Private Sub programList_OnModified

        //'Integra quasi come l'evento programList_OnModified ma non ribalta settaggi precedenti
        public void programList_AggiornaRiga() {
            // Refreshes the dimension fields of every row, from row 1 to RowCount, using each
            // row's #161 panel file. This works like the first loop of programList_OnModified, but
            // without reloading the panel, selecting rows or changing the caption. Besides #168,
            // #169, #170 and #602 it also writes #164 from ydim. Rows without an existing #161
            // file are left as they are.
            var count = programList.RowCount;

            for (int i = 1; i <= count; i++) {
                if (i >= 0) {
                    var dati = ((RowData)programList.Rows[i - 1]).GetRowData().Split(';');
                    string nome = "";
                    string L = "";
                    string H = "";
                    string P = "";
                    string xdim = "";
                    string ydim = "";

                    for (int jj = 0; jj < dati.Length; jj++) {
                        if (dati[jj].IndexOf("#161=") >= 0) {
                            nome = dati[jj].Substring("#161=".Length);

                            if (File.Exists(nome)) {
                                BeamMainForm1._edt.LeggePannelloXmlDim(nome, ref L, ref H, ref P, ref xdim, ref ydim);
                            }   // If File.Exists(nome) Then
                        }   //End If   'If Dati[jj].IndexOf("#161=") <> -1 Then
                    }   //Next

                    if ((nome != "") && (File.Exists(nome))) {
                        var buff = "";

                        for (int jj = 0; jj < dati.Length; jj++) {
                            if (dati[jj].Trim() == "") {
                                continue;  // Next   //'continue For
                            }   //' empty fields

                            var bdati = false;
                            if (dati[jj].IndexOf("#168=") >= 0) {
                                buff = buff + "#168=" + L + ";";
                                bdati = true;
                            }   //End If   'If Dati[jj].IndexOf("#168=") <> -1 Then

                            if (dati[jj].IndexOf("#169=") >= 0) {
                                buff = buff + "#169=" + H + ";";
                                bdati = true;
                            }   //End If   'If Dati[jj].IndexOf("#169=") <> -1 Then

                            if (dati[jj].IndexOf("#170=") >= 0) {
                                buff = buff + "#170=" + P + ";";
                                bdati = true;
                            }   //End If   'If Dati[jj].IndexOf("#170=") <> -1 Then

                            // #164 is rewritten only in this method, from the ydim value that
                            // LeggePannelloXmlDim returned.
                            if (dati[jj].IndexOf("#164=") >= 0) {
                                buff = buff + "#164=" + ydim + ";";
                                bdati = true;
                            }   //End If   'If Dati[jj].IndexOf("#164=") <> -1 Then

                            if (dati[jj].IndexOf("#602=") >= 0) {
                                buff = buff + "#602=" + xdim + ";";
                                bdati = true;
                            }   //End If   'If Dati[jj].IndexOf("#602=") <> -1 Then

                            if (!bdati) {
                                buff = buff + dati[jj] + ";";
                            }   //'If Not bdati Then
                        }   //Next   'For jj As Integer = 0 To Dati.Length - 1

                        // Uses the same one-based numbering as programList_OnModified: row i is
                        // read from Rows[i - 1] and written back with SetRow(i).
                        programList.SetRow(i, buff);
                    }   //'If nome <> "" AndAlso File.Exists(nome) Then
                }   //    'If row >= 0 Then
            }   //Next   'For i As Integer = 1 To count
        }   // Public Sub programList_AggiornaRiga
        #endregion controls events

        /// <summary>
        /// Returns true when the close must be cancelled. A running list always blocks closing with
        /// an error message. Otherwise, unless CloseWoSave was called, a modified list prompts
        /// Yes/No/Cancel. Yes saves under the current file name, where an empty name opens the
        /// dialog, and cancels the close if saving fails or is abandoned. No discards the changes,
        /// and Cancel keeps the list open. Whenever closing proceeds and OpenedLists reports 1, the
        /// parent's list buttons are disabled.
        /// </summary>
        internal bool ListClosing(BeamMainForm parent) {
            bool cancel = false;

            if (programList.ListInStart) {
                MessageBox.Show(ParentForm, lang.GetMessage(2544), Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                cancel = true;
            } else if (!myWoSave) {
                bool hasToBeSaved = false;

                if (programList.Modified || hasToBeSaved) {
                    string nomeListaAttiva;
                    if (programList.FileName == "") {
                        // With no file name, the caption is used with '*' trimmed from both ends,
                        // so 'L1*' is shown as 'L1'.
                        nomeListaAttiva = Text.Trim('*');
                    } else {
                        nomeListaAttiva = programList.FileName;
                    }   //If (programList.FileName = "") Then

                    // The localized question has '%1' replaced by the list name.
                    switch (MessageBox.Show(this, lang.GetMessage(2528).Replace("%1", nomeListaAttiva),
                             Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
                        case DialogResult.Yes:
                            // SaveListAs runs the name and dimension checks first, so an invalid
                            // row also cancels the close.
                            if (SaveListAs(programList.FileName)) {
                                if (parent.OpenedLists == 1) {
                                    parent.DisableListButtons();
                                }   // If (parent.OpenedLists = 1) Then
                            } else {
                                cancel = true;
                            }   // If SaveListAs(programList.FileName)
                            break;
                        case DialogResult.No:
                            if (parent.OpenedLists == 1) {
                                parent.DisableListButtons();
                            }   // If (parent.OpenedLists = 1) Then

                            break;
                        case DialogResult.Cancel:
                            cancel = true;
                            break;
                    }   // Select Case MessageBox.Show(Me,
                } else {
                    if (parent.OpenedLists == 1) {
                        parent.DisableListButtons();
                    }   // If (parent.OpenedLists = 1) Then
                }   // if (programList.Modif
            } else {
                if (parent.OpenedLists == 1) {
                    parent.DisableListButtons();
                }   // If (parent.OpenedLists = 1) Then
            }   // if(programList.ListInStart)

            // The grid settings are saved on every path, including a cancelled close.
            programList.SaveSettings();

            return cancel;
        }   // Internal Sub ListClosing

        /// <summary>
        /// Handles a grid row selection by comparing the selected row with the next execution row.
        /// Under AG_bEscludeEventoSelectRow, it only resets the cut display when the two differ.
        /// Otherwise a child row disables editing, while a normal row is stored in
        /// AG_sRigaSelezionata. On the list or 3D simulation page, that row's #161 panel is loaded
        /// into the editor and the simulation labels are shown or hidden. Editing is re-enabled
        /// when no list is running, and exceptions are logged with their stack trace.
        /// </summary>
        private void programList_OnSelectRow(bool child, bool list, RowData row) {
            try {
                var execIndx = 0;
                // row.index is one-based, and Rows is indexed with index - 1, so index 1 reads
                // Rows[0].
                int index = row.index;
                var rd = (RowData)programList.Rows[index - 1];
                string pezzoinesecuzione = "";

                if (rd != null) {
                    pezzoinesecuzione = rd.GetRowData(); //'select rowdata.
                }
                // GetNextExeRowWithRep(0) gives the next execution row counted from the start;
                // that row's data goes into pezzoinesecuzione2 for the comparisons below.
                execIndx = this.programList.GetNextExeRowWithRep(0);
                rd = (RowData)programList.GetExeRow(execIndx);
                string pezzoinesecuzione2 = "";

                if (rd != null) {
                    pezzoinesecuzione2 = rd.GetRowData();
                }
                int taglioinesecuzione = 0;
                // taglioinesecuzione is parsed from the main form's txtCutsManIndex text. TryParse
                // leaves 0 for empty or non-numeric text, and the tests below treat only values
                // above 0 as set.
                int.TryParse(BeamMainForm1.txtCutsManIndex.Text, out taglioinesecuzione);
                // Suppressed selection, as raised from programList_OnModified. When the selected
                // data differs from the execution row, ResetCutsMan runs, the simulation labels
                // are hidden and the preview fills Panel2. In either case the handler returns
                // here.
                if (AG_bEscludeEventoSelectRow) {
                    if (pezzoinesecuzione2 != pezzoinesecuzione) {
                        BeamMainForm1.ResetCutsMan();
                        BeamMainForm1._edt.lblSimulazione.Visible = false;
                        BeamMainForm1._edt.lblSimulOper.Visible = false;
                        BeamMainForm1._edt.lblSimulPezzo.Visible = false;
                        BeamMainForm1._edt.lblSimulPannelli.Visible = false;
                        BeamMainForm1._edt.lblSimulDim.Visible = false;
                        BeamMainForm1._edt.lblSimulazione.Left = 0;
                        BeamMainForm1._edt.prev._Simulazione = false;
                        BeamMainForm1._edt.prev.Top = 0;
                        BeamMainForm1._edt.prev.Left = 0;
                        BeamMainForm1._edt.prev.Width = BeamMainForm1.splitListe.Panel2.Width;
                        BeamMainForm1._edt.prev.Height = BeamMainForm1.splitListe.Panel2.Height;
                    }   //End If
                    return;
                }   //End If


                if (BeamMainForm1.AG_bDebug) {
                    BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }   //'If BeamMainForm1.AG_bDebug Then

                // A child row blocks editing: the main form's edit buttons and the Delete button
                // are turned off.
                if (child) {
                    cnc.EnableEditButtons(false);
                    Cancel.Enabled = false;
                } else {
                    if (BeamMainForm1.AG_bDebug) {
                        BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 2, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                    }   //'If BeamMainForm1.AG_bDebug Then

                    if (index >= 0) {
                        rd = (RowData)programList.Rows[index - 1];
                        AG_sRigaSelezionata = rd.GetRowData();

                        // ' Se non è in esecuzione ed è selezionata una linea già eseguita.
                        var execIndx2 = GetExeRow();
                        // While a list runs, GetExeRow's value is treated as a count of rows whose
                        // #165 is '1' and mapped to an absolute row. Example: #165 is '1' on rows
                        // 2 and 4 and GetExeRow returns 2, so i2 reaches 2 at row 4 and execIndx2
                        // becomes 4. With no match, execIndx2 stays as returned.
                        if (execIndx2 > 0) {
                            if (BeamMainForm1.AG_bDebug) {
                                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 3, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                            }   //'If BeamMainForm1.AG_bDebug Then

                            var exefind = false;
                            var i2 = 0;
                            long count = programList.RowCount;
                            for (int i = 1; i <= count; i++) {
                                rd = (RowData)programList.Rows[i - 1];
                                string[] dati = rd.GetRowData().Split(';');

                                for (int jj = 0; jj < dati.Length; jj++) {

                                    if (dati[jj].IndexOf("#165=") >= 0 && dati[jj].Substring("#165=".Length) == "1") {
                                        i2 ++;
                                        if (execIndx2 == i2) {
                                            execIndx2 = i;
                                            exefind = true;
                                        }   //End If
                                    }
                                }   //Next

                                if (exefind) {
                                    break;
                                }
                            }   //Next
                        }   //End If

                        if (BeamMainForm1.AG_bDebug) {
                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 4, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }   //'If BeamMainForm1.AG_bDebug Then

                        rd = (RowData)programList.Rows[index - 1];
                        string[] dati2 = rd.GetRowData().Split(';');
                        string pannelloinesecuzione = "";

                        // Each #161 field with a non-empty value triggers the display update, so a
                        // row with several such fields loads the panel once per field.
                        for (int jj = 0; jj < dati2.Length; jj++) {
                            if (dati2[jj].IndexOf("#161=") >= 0) {
                                pannelloinesecuzione = dati2[jj].Substring("#161=".Length);

                                if (pannelloinesecuzione != "") {
                                    if (BeamMainForm1._edt.AG_bPaginaListe || BeamMainForm1._edt.AG_bPaginaSimul3D) {
                                        //' Visualizzo il testo pannello in esecuzione solo se quello selezionato
                                        //' è quello attivo oppure c'è un taglio attivo ed ho selezionato il pezzo
                                        if (execIndx2 == index || (taglioinesecuzione > 0 && pezzoinesecuzione2 == pezzoinesecuzione)) {
                                            // The labels are shown when the selected row is the
                                            // mapped execution row, or when a cut is set and the
                                            // selected row's data equals the execution row's. The
                                            // preview then starts below lblSimulazione and is
                                            // shortened by the label's height; for example, a
                                            // 400-pixel Panel2 with a 20-pixel label gives a
                                            // 380-pixel preview at Top 20.
                                            BeamMainForm1._edt.lblSimulazione.Visible = true;
                                            BeamMainForm1._edt.lblSimulOper.Visible = true;
                                            BeamMainForm1._edt.lblSimulPezzo.Visible = true;
                                            BeamMainForm1._edt.lblSimulDim.Visible = true;
                                            BeamMainForm1._edt.lblSimulazione.Left = 0;
                                            BeamMainForm1._edt.prev._Simulazione = true;
                                            BeamMainForm1._edt.prev.Top = BeamMainForm1._edt.lblSimulazione.Height;
                                            BeamMainForm1._edt.prev.Left = 0;
                                            BeamMainForm1._edt.prev.Width = BeamMainForm1.splitListe.Panel2.Width;
                                            BeamMainForm1._edt.prev.Height = BeamMainForm1.splitListe.Panel2.Height - BeamMainForm1._edt.lblSimulazione.Height;
                                            BeamMainForm1.splitListe.Panel2.Invalidate();
                                            BeamMainForm1.splitListe.Panel2.Refresh();
                                        } else {
                                            //' Disabilitate le label della pagina di simulazione
                                            BeamMainForm1._edt.lblSimulazione.Visible = false;
                                            // In every other case the labels are hidden and the
                                            // preview fills Panel2 from its top-left corner.
                                            BeamMainForm1._edt.lblSimulOper.Visible = false;
                                            BeamMainForm1._edt.lblSimulPezzo.Visible = false;
                                            BeamMainForm1._edt.lblSimulDim.Visible = false;
                                            BeamMainForm1._edt.lblSimulazione.Left = 0;
                                            BeamMainForm1._edt.prev._Simulazione = false;
                                            BeamMainForm1._edt.prev.Top = 0;
                                            BeamMainForm1._edt.prev.Left = 0;
                                            BeamMainForm1._edt.prev.Width = BeamMainForm1.splitListe.Panel2.Width;
                                            BeamMainForm1._edt.prev.Height = BeamMainForm1.splitListe.Panel2.Height;
                                            BeamMainForm1.splitListe.Panel2.Invalidate();
                                            BeamMainForm1.splitListe.Panel2.Refresh();
                                            //' Ho selezionato un altro pezzo durante una esecuzione, dunque mi pulisco i tagli eseguiti
                                            //' UnloadPiece setta anche  LasOpr.LineaProgrammaEseguita = 0, dunque mun problema di continuazione
                                            if ((taglioinesecuzione > 0) && (pezzoinesecuzione2 != pezzoinesecuzione)) {
                                                // A set cut with a different piece selected clears
                                                // the cut state. UnloadPiece runs only when the
                                                // simulator exists and no list is started.
                                                // AG_nRigaSimulazionePrecedente is reset to 0
                                                // whenever the simulator exists, and ResetCutsMan
                                                // always follows.
                                                if (BeamMainForm1._simul != null) {
                                                    if (!programList.ListInStart && (taglioinesecuzione > 0)) {
                                                        BeamMainForm1._simul.UnloadPiece();
                                                    }   //End If   'If (Not Me.programList.ListInStart() And taglioinesecuzione > 0) Then
                                                    BeamMainForm1._simul.AG_nRigaSimulazionePrecedente = 0;
                                                }   //End If   'If (frmMain1._simul <> Nothing) Then
                                                BeamMainForm1.ResetCutsMan();
                                            }   //End If
                                        }   //End If   'If execIndx = index Then

                                        if (BeamMainForm1.AG_bDebug) {
                                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 5, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                                        }   //'If BeamMainForm1.AG_bDebug Then

                                        // Follows the same load sequence as
                                        // programList_OnModified: clear the cut overlays, then
                                        // read the panel. On failure it clears the panel and
                                        // returns, which also skips re-enabling the edit buttons
                                        // and Delete.
                                        BeamMainForm1._edt.ResetPannelloTagli();

                                        var nomeOrig = "";
                                        var nomeOrigDir = "";
                                        var nomeLasHor = "";
                                        BeamMainForm1.AG_bLeggeTutteLeEtichette = false;
                                        var shapefigure = false;
                                        if (!BeamMainForm1._edt.LeggePannelloXml(pannelloinesecuzione, true, false, false, true, ref nomeOrig, ref nomeOrigDir, ref nomeLasHor, ref shapefigure)) {
                                            BeamMainForm1._edt.ResetPannelloTagli();
                                            BeamMainForm1._edt.ResetPannello();
                                            return;
                                        }
                                        else {

                                            BeamMainForm1._edt.LeggePannelloXmlLabel(pannelloinesecuzione, false, true);

                                            if (BeamMainForm1.AG_bDebug) {
                                                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 6, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                                            }   //'If BeamMainForm1.AG_bDebug Then

                                            BeamMainForm1._edt.SettaTagliRip();

                                            //' Visualizza se richiesto l'ID dei pezzi
                                            BeamMainForm1._edt.ShowIDPezzi();

                                            BeamMainForm1.AG_sPannelloListe = pannelloinesecuzione;

                                            BeamMainForm1.Text = "BeamBoard: " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                                            if (Program.AG_bBeamBoardStandUp) {
                                                BeamMainForm1.Text = "BeamBoardV: " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                                            }
                                            // Software NON commerciale
                                            if (Program.AG_nChiave == 2) {
                                                string srtf = "";

                                                // Utilizzo la risorsa del package resources
                                                Funzioni.RisorsaStringa(285, BeamMainForm1.AG_sLingua, out srtf);
                                                BeamMainForm1.Text = "BeamBoard (" + srtf + "): " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                                                if (Program.AG_bBeamBoardStandUp) {
                                                    BeamMainForm1.Text = BeamMainForm1.Text = "BeamBoardV (" + srtf + "): " + System.IO.Path.GetFileName(BeamMainForm1.AG_sPannelloListe);
                                                }   //End If
                                            }   // If AG_nChiave = 2 Then
                                        }

                                        if (BeamMainForm1.AG_bDebug) {
                                            BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 7, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                                        }   //'If BeamMainForm1.AG_bDebug Then
                                    }
                                }   // 'If pannelloinesecuzione <> "" Then
                            }   //'If (dati2[jj].IndexOf("#161=") >= 0) Then
                        }   //'Next
                    }   // index

                    // Edit buttons are re-enabled only while no list is started, while Delete is
                    // enabled for any non-child row.
                    if (!programList.ListInStart) {
                        cnc.EnableEditButtons(true);
                    }   //' cntrl.programList.ListInStart

                    Cancel.Enabled = true;

                    if (BeamMainForm1.AG_bDebug) {
                        BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 8, 0, "programList_OnSelectRow", "", "", 1, BeamMainForm1.AG_sLingua, false);
                    }   //'If BeamMainForm1.AG_bDebug Then
                }   //If
            } catch (Exception ex) {
                BeamMainForm1.Funzioni.ScriveDebug("ListUserCtrl", 1, 0, "programList_OnSelectRow-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }   //Try
        }   //Private Sub programList_OnSelectRow

        #region Component Designer generated code
        /// <summary>
        /// Container for designer components. InitializeComponent leaves it null, so Dispose skips
        /// it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer;
            // the base class then releases the control.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }   // Protected Overloads Overrides Sub Dispose

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(ListUserCtrl));
            New = new Button();
            Cancel = new Button();
            openList = new OpenFileDialog();
            saveList = new SaveFileDialog();
            List = new Button();
            programList = new ProgList();
            controlPanel = new Panel();
            ListRep = new NumericUpDown();
            controlPanel.SuspendLayout();
            ((ISupportInitialize)ListRep).BeginInit();
            SuspendLayout();
            // 
            // New
            // 
            New.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            New.Location = new Point(8, 8);
            New.Name = "New";
            New.Size = new Size(80, 24);
            New.TabIndex = 1;
            New.Text = "!101New";
            New.Click += new System.EventHandler(New_Click);
            // 
            // Cancel
            // 
            Cancel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            Cancel.Location = new Point(96, 8);
            Cancel.Name = "Cancel";
            Cancel.Size = new Size(80, 24);
            Cancel.TabIndex = 2;
            Cancel.Text = "!201Delete";
            Cancel.Click += new System.EventHandler(Cancel_Click);
            // 
            // openList
            // 
            openList.Filter = "List file (*.xmlst)|*.xmlst|All files (*.*)|*.*";
            // 
            // saveList
            // 
            saveList.Filter = "List file (*.xmlst)|*.xmlst|All files (*.*)|*.*";
            // 
            // List
            // 
            List.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            List.Location = new Point(184, 8);
            List.Name = "List";
            List.Size = new Size(80, 24);
            List.TabIndex = 3;
            List.Text = "!210List";
            List.Click += new System.EventHandler(List_Click);
            // 
            // programList
            // 
            programList.BenchEnabled = false;
            programList.BkColor = Color.Black;
            programList.BkColorExecution = Color.Red;
            programList.BkColorLevel2 = Color.LightSkyBlue;
            programList.BkColorListRow = Color.LightGray;
            programList.BkColorSelection = Color.FromArgb(0, 0, 160);
            programList.CornerString = "";
            programList.Criterion = "";
            programList.DevicesToSave = (System.Collections.Generic.List<string>)resources.GetObject("programList.DevicesToSave");
            programList.Dock = DockStyle.Fill;
            programList.EnabledGraphics = true;
            programList.EnabledPodsSpoilBoard = false;
            programList.EnabledSpoilBoardLeft = false;
            programList.EnabledSpoilBoardRight = false;
            programList.FileName = "";
            programList.ListFont = new Font("Microsoft Sans Serif", 8.25F);
            programList.ListRepetitions = 1L;
            programList.Location = new Point(0, 0);
            programList.Modified = false;
            programList.MultiModule = false;
            programList.MxListerRows = 0L;
            programList.Name = "programList";
            programList.ReadOnly = false;
            programList.ShowFieldForm = false;
            programList.Size = new Size(885, 277);
            programList.StartRow = 1L;
            programList.TabIndex = 9;
            programList.TextColor = Color.Black;
            programList.TextColorExecution = Color.Black;
            programList.TextColorLevel2 = Color.White;
            programList.TextColorListRow = Color.Black;
            programList.TextColorSelection = Color.White;
            programList.TH = 0D;
            programList.ThicknessPodsOnSpoilBoard = 0D;
            programList.ThicknessSpoilBoardLeft = 0D;
            programList.ThicknessSpoilBoardRight = 0D;
            programList.TL = 0D;
            programList.TreeWidth = 16;
            programList.TS = 0D;
            // 
            // controlPanel
            // 
            controlPanel.Controls.Add(ListRep);
            controlPanel.Controls.Add(New);
            controlPanel.Controls.Add(List);
            controlPanel.Controls.Add(Cancel);
            controlPanel.Dock = DockStyle.Bottom;
            controlPanel.Location = new Point(0, 277);
            controlPanel.Name = "controlPanel";
            controlPanel.Size = new Size(885, 40);
            controlPanel.TabIndex = 4;
            // 
            // ListRep
            // 
            ListRep.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            ListRep.Location = new Point(798, 7);
            ListRep.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            ListRep.Name = "ListRep";
            ListRep.Enabled = false;
            ListRep.Size = new Size(79, 20);
            ListRep.TabIndex = 4;
            ListRep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            ListRep.ValueChanged += new System.EventHandler(ListRep_ValueChanged);
            ListRep.KeyPress += new KeyPressEventHandler(ListRep_KeyPress);
            // 
            // ListUserCtrl
            // 
            Controls.Add(programList);
            Controls.Add(controlPanel);
            Name = "ListUserCtrl";
            Size = new Size(885, 317);
            controlPanel.ResumeLayout(false);
            controlPanel.PerformLayout();
            ((ISupportInitialize)ListRep).EndInit();
            ResumeLayout(false);
        }   // Sub InitializeComponent

        #region buttons controls
        private Panel controlPanel;
        /// <summary>
        /// NumericUpDown for list repetitions, ranging from 0 to 100000, starting at 1 and created
        /// disabled. Its ValueChanged and KeyPress handlers copy the value into programList.
        /// </summary>
        internal NumericUpDown ListRep;
        #endregion buttons controls

        /// <summary>
        /// Open dialog that List_Click uses to append another list file.
        /// </summary>
        private OpenFileDialog openList;
        /// <summary>
        /// Save dialog shared by SaveListAs and SaveListAs5; SaveListAs5 pre-fills its FileName.
        /// </summary>
        public SaveFileDialog saveList;
        private Button New;
        private Button List;
        /// <summary>
        /// The grid that holds the list; most properties and methods of this control delegate to
        /// it.
        /// </summary>
        public ProgList programList;
        private Button Cancel;
        #endregion Component Designer generated code
    }   // Public Class ListUserCtrl
}   // Namespace BeamBoard
