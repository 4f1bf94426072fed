/*
 * Wraps an inner program-list control and passes its state, events and operations through one-line
 * forwards, so callers talk to this control while the inner one does all the list work. A static
 * flag, read only while an instance is being built, picks one of two layouts: the inner list on
 * its own, or a split view whose right pane has tabs for a row's dimensions, offsets and R
 * variables. In the split layout, selecting a row or finishing a cell edit refills those tabs from
 * the row's cells. Edits made in the tabs are pushed back into the inner list and set it as
 * modified. A shared flag stops a refill from being sent back as a user edit. The split position
 * is written to and read from the current user's registry only when the host calls the save and
 * load methods.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using DevComponents.DotNetBar;

using RalneVo.Controls;
using RalneVo.FieldSelector.v2;
using RalneVo.PreviewInterface.v2;
using RalneVo.WorkBed.v2;
using RalneVo.ClassLibraries;

using Infragistics.Win.UltraWinGrid;

using Microsoft.Win32;

using RalneVo.ProgList.v2.Properties;

using ColumnStyle = System.Windows.Forms.ColumnStyle;
using Padding = System.Windows.Forms.Padding;
using SplitContainer = System.Windows.Forms.SplitContainer;
using TabControl = DevComponents.DotNetBar.TabControl;


#endregion

namespace RalneVo.ProgList.v2
{
    /// <summary>
    /// Hosts the inner list control and, when the static vertical flag was true at construction, a
    /// side panel that mirrors the active row. Almost every public member is a direct forward to
    /// progListCtrl. The extra logic lives in building the layout, keeping the side panel in step
    /// with the list, and moving the splitter position to and from the registry.
    /// </summary>
    public class ProgList : UserControl
    {
        #region Global data

        #region PRIVATE AND INTERNAL FIELDS

        /// <summary>
        /// Container that owns the three tab items. CreaTabItems creates it, and only in the split
        /// layout, so it stays null in the single layout; Dispose checks for that before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabItem tabOffset;
        private TabItem tabDims;
        private TabItem tabVarR;
        private TabControlPanel tabControlPanelOfs;
        private TabControlPanel tabControlPanelDims;
        private TabControlPanel tabControlPanelVarR;
        private PictureBox picDimL;
        private PictureBox picDimH;
        private PictureBox picDimS;
        private TextBox edtDimL;
        private TextBox edtDimH;
        private TextBox edtDimS;
        private PictureBox picOfsX;
        private PictureBox picOfsY;
        private PictureBox picOfsZ;
        private TextBox edtOfsX;
        private TextBox edtOfsY;
        private TextBox edtOfsZ;
        /// <summary>
        /// The tab control, its panels, images and edit boxes are created only in the split layout.
        /// In the single layout they all stay null, which is why every use of them is guarded by
        /// _showVerticalRVars.
        /// </summary>
        private TabControl tabControlVars;
        /// <summary>
        /// Null in the single layout. SaveSettings and LoadSettings use that null as their signal
        /// to do nothing.
        /// </summary>
        private SplitContainer splitContainer1;
        /// <summary>
        /// The inner list that every forward targets. It is created in InitializeProgList and must
        /// exist before RegistryProgListEvent subscribes to it.
        /// </summary>
        private ProgListCtrl progListCtrl;
        /// <summary>
        /// Grid that lists the selected row's enabled R variables. Each property's ID is the
        /// variable number, and PropertyValueChanged hands that ID back to the inner control.
        /// </summary>
        private PropertyList propertyList;

        /// <summary>
        /// Text an edit box held when it gained focus. One field serves all six boxes because only
        /// one has focus at a time. edtVars_LostFocus compares against it so that an unchanged
        /// value is not written back.
        /// </summary>
        private string backUpValue = "";
        /// <summary>
        /// Static, so it is shared by every instance. The constructor, InitializeProgList,
        /// RegistryProgListEvent, ReadOnly and the row handlers all read it. It must be set through
        /// ShowVerticalRVars before an instance is constructed. Changing it afterwards does not
        /// build or remove the side panel of instances that already exist.
        /// </summary>
        private static bool _showVerticalRVars = false;
        private static bool _ShowHorizontalRVars = true;
        /// <summary>
        /// Guards the write-back path. It is false while the handlers below fill the grid and edit
        /// boxes from a row, so the property grid's change event and the edit boxes' commit handler
        /// ignore those programmatic updates. It is true at every other time.
        /// </summary>
        private bool _updateFromGUI = true;

        /// <summary>
        /// Copies of the colours last set through BkColor and TextColor. They are applied to each R
        /// property row when the grid is refilled. If colours are set directly on the inner
        /// control, these stay Color.Empty.
        /// </summary>
        private Color _backColor = Color.Empty;
        private Color _textColor = Color.Empty;

        /// <summary>
        /// Selection colours kept for the property grid. The selection colour setters also push
        /// them to the grid at once when the grid exists.
        /// </summary>
        private Color _selectionBackColor = Color.Empty;
        private Color _selectionTextColor = Color.Empty;

        #endregion


        #region CONST FIELDS

        /// <summary>
        /// Value name under the application's registry key that holds the splitter distance, shared
        /// by SaveSettings and LoadSettings.
        /// </summary>
        private const string SPLITTER_DISTANCE = "SplitterDist";

        /// <summary>
        /// Horizontal gap, in pixels, from an image's left edge to its edit box when the side
        /// panels are laid out on resize.
        /// </summary>
        private const int PIC_DELTA_X = 70;
        /// <summary>
        /// Vertical step between stacked images. The resize methods also use it as part of the
        /// horizontal step when they start a new column.
        /// </summary>
        private const int PIC_DELTA_Y = 65;
        /// <summary>
        /// Extra room an image needs below itself before the resize methods stack it vertically
        /// instead of starting a new column.
        /// </summary>
        private const int PIC_MARGIN = 5;

        #endregion

        #endregion

        #region Public construction

        #region Public construction

        //******* GESTIONE EVENTI ESTERNI ***********
        public delegate void OnModifiedEventHandler();

        /// <summary>
        /// The event parameters below match the inner control's events one to one, because each
        /// handler in this class only re-raises what it receives. OnEndEditCell is the exception:
        /// its row position is lowered by one first.
        /// </summary>
        public delegate void OnModifiedFieldsEventHandler(int field, bool field2, bool val);

        public delegate void OnChangeProgramEventHandler(long rowPos, string programName);

        public delegate void OnChangeCellEventHandler(long rowPos, long col);

        public delegate void OnSelectListEventHandler(long rowPos, string listName, RowData row);

        public delegate void OnSelectRowEventHandler(bool child, bool list, RowData row);

        public delegate void OnSelectionChangesEventHandler();
        /// <summary>
        /// Callback-style event: the handler fills the out parameter.
        /// progListCtrl_GetActualBenchPosition relays the inner control's request to this control's
        /// subscriber.
        /// </summary>
        public delegate void GetActualBenchPositionEventHandler(out BenchPosition benchPositioning);
        public delegate void OnRedrawingBenchEventHandler(BenchPosition benchPositioning);
        //******* FINE GESTIONE EVENTI ESTERNI ***********

        public ProgList()
        {
            // Order matters here. InitializeComponent sets the base control's properties.
            // InitializeProgList then creates progListCtrl and, in the split layout, the side
            // panel. RegistryProgListEvent must come after both, because it subscribes to
            // progListCtrl.
            InitializeComponent();
            InitializeProgList();

            RegistryProgListEvent();

            // Editor handlers are wired only in the split layout, because in the single layout the
            // grid and edit boxes are null.
            if (_showVerticalRVars)
            {
                propertyList.ShowCategoryGrid = true;
                propertyList.BackColor = Color.FromKnownColor(KnownColor.Control);
                // At this point _selectionBackColor and _selectionTextColor still hold whatever
                // the field initialisers gave them. Later changes reach the grid through the
                // BkColorSelection and TextColorSelection setters.
                propertyList.SelectedBackColor = _selectionBackColor;
                propertyList.SelectedTextColor = _selectionTextColor;
                propertyList.PropertyValueChanged += propertyList_PropertyValueChanged;

                // When the grid loses focus, AcceptChanges is called so a value still being typed
                // is committed before focus moves on.
                propertyList.Leave += propertyList_Leave;

                // All six edit boxes share the same three handlers, and the handlers tell the
                // boxes apart by comparing sender. GotFocus saves the starting text, LostFocus
                // writes back a changed value, and KeyPress lets Enter commit without leaving the
                // box.
                edtDimL.GotFocus += edtVars_GotFocus;
                edtDimL.LostFocus += edtVars_LostFocus;
                edtDimL.KeyPress += edtVars_KeyPress;

                edtDimH.GotFocus += edtVars_GotFocus;
                edtDimH.LostFocus += edtVars_LostFocus;
                edtDimH.KeyPress += edtVars_KeyPress;

                edtDimS.GotFocus += edtVars_GotFocus;
                edtDimS.LostFocus += edtVars_LostFocus;
                edtDimS.KeyPress += edtVars_KeyPress;

                edtOfsX.GotFocus += edtVars_GotFocus;
                edtOfsX.LostFocus += edtVars_LostFocus;
                edtOfsX.KeyPress += edtVars_KeyPress;

                edtOfsY.GotFocus += edtVars_GotFocus;
                edtOfsY.LostFocus += edtVars_LostFocus;
                edtOfsY.KeyPress += edtVars_KeyPress;

                edtOfsZ.GotFocus += edtVars_GotFocus;
                edtOfsZ.LostFocus += edtVars_LostFocus;
                edtOfsZ.KeyPress += edtVars_KeyPress;
            }
        }
        #endregion

        #region Public properties

        public bool LockNotify
        {
            get { return progListCtrl.LockNotify; }
            set { progListCtrl.LockNotify = value; }
        }

        public bool MultiModule
        {
            get { return progListCtrl.MultiModule; }
            set
            {
                progListCtrl.MultiModule = value;
            }
        }

        /// <summary>
        /// Static and write-only. It sets a static on the inner control type, so it applies to
        /// every list, not only this instance.
        /// </summary>
        public static bool GetLastDirectoryProgram { set { ProgListCtrl.GetLastDirectoryProgram = value; } }

        public ProgListCtrl ListControl
        {
            get { return progListCtrl; }
        }

        /// <summary>
        /// Sets the local static flag and also ProgListCtrl.ShowVariablesCol, a static on the inner
        /// control type, so the choice is shared by all instances.
        /// </summary>
        public static bool ShowHorizontalRVars
        {
            set
            {
                _ShowHorizontalRVars = value;
                ProgListCtrl.ShowVariablesCol = value;
            }
        }

        /// <summary>
        /// Only stores the flag. It takes effect for instances constructed after this call, because
        /// the layout and event wiring read the flag during construction.
        /// </summary>
        public static bool ShowVerticalRVars
        {
            set
            {
                _showVerticalRVars = value;
            }
        }

        /// <summary>
        /// Also the name of the subkey that SaveSettings and LoadSettings open. It is static, so
        /// all instances share one registry location.
        /// </summary>
        public static string ApplicationRegistryName
        { get { return ProgListCtrl.ApplicationRegistryName; } set { ProgListCtrl.ApplicationRegistryName = value; } }

        public int RowHeigth
        {
            get { return progListCtrl.RowHeigth; }
        }

        public Font ListFont
        {
            get { return progListCtrl.ListFont; }
            set { progListCtrl.ListFont = value; }
        }

        public string Criterion
        {
            get { return progListCtrl.Criterion; }

            set
            {
                progListCtrl.Criterion = value;
            }
        }

        public double TL
        {
            get { return progListCtrl.ThicknessLow; }
            set { progListCtrl.ThicknessLow = value; }
        }

        public double TH
        {
            get { return progListCtrl.ThicknessHigh; }
            set { progListCtrl.ThicknessHigh = value; }
        }

        public double TS
        {
            get { return progListCtrl.ThicknessStep; }
            set { progListCtrl.ThicknessStep = value; }
        }

        public double ThicknessSpoilBoardLeft
        {
            get { return progListCtrl.ThicknessSpoilBoardLeft; }
            set { progListCtrl.ThicknessSpoilBoardLeft = value; }
        }

        public double ThicknessSpoilBoardRight
        {
            get { return progListCtrl.ThicknessSpoilBoardRight; }
            set { progListCtrl.ThicknessSpoilBoardRight = value; }
        }

        public double ThicknessPodsOnSpoilBoard
        {
            get { return progListCtrl.ThicknessPodsOnSpoilBoard; }
            set { progListCtrl.ThicknessPodsOnSpoilBoard = value; }
        }

        public bool EnabledPodsSpoilBoard
        {
            get { return progListCtrl.EnabledPodsSpoilBoard; }
            set { progListCtrl.EnabledPodsSpoilBoard = value; }
        }

        public bool EnabledSpoilBoardLeft
        {
            get { return progListCtrl.EnabledSpoilBoardLeft; }
            set { progListCtrl.EnabledSpoilBoardLeft = value; }
        }

        public bool EnabledSpoilBoardRight
        {
            get { return progListCtrl.EnabledSpoilBoardRight; }
            set { progListCtrl.EnabledSpoilBoardRight = value; }
        }

        public bool BenchEnabled
        {
            get { return progListCtrl.BenchEnabled; }
            set { progListCtrl.BenchEnabled = value; }
        }

        public bool HasBanchData
        {
            get { return progListCtrl.HasBanchData; }
        }

        public BenchPosition BenchData
        {
            get
            {
                return progListCtrl.BenchData;
            }

            set
            {
                progListCtrl.BenchData = value;
            }
        }

        public ArrayList Rows
        {
            get { return progListCtrl.Rows; }
        }

        public static TpaLanguage ListLanguage
        {
            get { return ProgListCtrl.ListLanguage; }
            set { ProgListCtrl.ListLanguage = value; }
        }

        public static TpaLanguage CncBoardLanguage
        {
            get { return ProgListCtrl.CncBoardLanguage; }
            set { ProgListCtrl.CncBoardLanguage = value; }
        }

        public static bool EnabledBanchMenu
        {
            get { return ProgListCtrl.EnabledBanchMenu; }
            set { ProgListCtrl.EnabledBanchMenu = value; }
        }

        public string FileName
        {
            get { return progListCtrl.FileName; }
            set { progListCtrl.FileName = value; }
        }

        public int ActiveRow
        {
            get { return progListCtrl.ActiveRow; }
        }

        public bool LockPrograms
        {
            set { progListCtrl.LockPrograms = value; }
        }

        public RalneVo.FieldSelector.v2.FieldSelector.FieldsType FieldType
        {
            get { return progListCtrl.FieldType; }
            set { progListCtrl.FieldType = value; }
        }

        public bool ShowFieldForm
        {
            get { return progListCtrl.ShowFieldForm; }
            set { progListCtrl.ShowFieldForm = value; }
        }

        public static IOpenFileDialogPreview OpenDialogPreview
        {
            get { return ProgListCtrl.OpenDialogPreview; }
            set { ProgListCtrl.OpenDialogPreview = value; }
        }

        /// <summary>
        /// Besides forwarding, keeps a copy in _backColor so that R variable rows created at the
        /// next grid refill use the same background.
        /// </summary>
        public Color BkColor
        {
            get { return progListCtrl.BkColor; }
            set
            {
                progListCtrl.BkColor = value;
                _backColor = value;
            }
        }

        public Color BkColorLevel2
        {
            get { return progListCtrl.BkColorLevel2; }
            set { progListCtrl.BkColorLevel2 = value; }
        }

        public Color BkColorExecution
        {
            get { return progListCtrl.BkColorExecution; }
            set { progListCtrl.BkColorExecution = value; }
        }

        /// <summary>
        /// propertyList is null in the single layout, hence the check. The stored copy keeps the
        /// value in this class as well.
        /// </summary>
        public Color BkColorSelection
        {
            get { return progListCtrl.BkColorSelection; }
            set
            {
                progListCtrl.BkColorSelection = value;
                if (propertyList != null)
                    propertyList.SelectedBackColor = value;
                _selectionBackColor = value;
            }
        }

        public Color BkColorListRow
        {
            get { return progListCtrl.BkColorListRow; }
            set { progListCtrl.BkColorListRow = value; }
        }

        /// <summary>
        /// Forwards the colour and stores it in _textColor. The grid refill applies _textColor as
        /// the text colour of each R property row.
        /// </summary>
        public Color TextColor
        {
            get { return progListCtrl.TextColor; }
            set
            {
                progListCtrl.TextColor = value;
                _textColor = value;
            }
        }

        public Color TextColorLevel2
        {
            get { return progListCtrl.TextColorLevel2; }
            set { progListCtrl.TextColorLevel2 = value; }
        }

        public Color TextColorExecution
        {
            get { return progListCtrl.TextColorExecution; }
            set { progListCtrl.TextColorExecution = value; }
        }

        /// <summary>
        /// Same pattern as BkColorSelection: it forwards the colour, applies it to the grid when
        /// the grid exists, and keeps a copy.
        /// </summary>
        public Color TextColorSelection
        {
            get { return progListCtrl.TextColorSelection; }
            set
            {
                progListCtrl.TextColorSelection = value;
                if (propertyList != null)
                    propertyList.SelectedTextColor = value;
                _selectionTextColor = value;
            }
        }

        public Color TextColorListRow
        {
            get { return progListCtrl.TextColorListRow; }
            set { progListCtrl.TextColorListRow = value; }
        }

        public string CornerString
        {
            get { return progListCtrl.CornerString; }
            set { progListCtrl.CornerString = value; }
        }

        public long ExecutionRow
        {
            get { return progListCtrl.ExecutionRow; }
        }

        public long ListRepetitions
        {
            get { return progListCtrl.ListRepetitions; }
            set { progListCtrl.ListRepetitions = value; }
        }

        public long RowCount
        {
            get { return progListCtrl.RowCount; }
        }

        public long ListRepetitionsCurrent
        {
            get { return progListCtrl.ListRepetitionsCurrent; }
        }

        public int ExeRowCount
        {
            get { return progListCtrl.ExeRowCount; }
        }

        public long ColCount
        {
            get { return progListCtrl.ColCount; }
        }

        public long MxListerRows
        {
            get { return progListCtrl.MxListerRows; }
            set { progListCtrl.MxListerRows = value; }
        }

        public long StartRow
        {
            get { return progListCtrl.StartRow; }
            set { progListCtrl.StartRow = value; }
        }

        public long EndRow
        {
            get { return progListCtrl.EndRow; }
        }

        public int TreeWidth
        {
            get { return progListCtrl.TreeWidth; }
            set { progListCtrl.TreeWidth = value; }
        }

        public bool ListInStart
        {
            get { return progListCtrl.ListInStart; }
        }

        /// <summary>
        /// Setting this enables or disables the side panel's editors to match before forwarding.
        /// When the inner control itself changes read-only state, progListCtrl_OnReadOnlyChanged
        /// does the same, so both paths keep the editors in step.
        /// </summary>
        public bool ReadOnly
        {
            get { return progListCtrl.ReadOnly; }
            set
            {
                if (_showVerticalRVars)
                {
                    propertyList.Enabled = !value;
                    edtDimL.Enabled = edtDimH.Enabled = edtDimS.Enabled = !value;
                    edtOfsX.Enabled = edtOfsY.Enabled = edtOfsZ.Enabled = !value;
                }

                progListCtrl.ReadOnly = value;
            }
        }

        public bool EnabledGraphics
        {
            get { return progListCtrl.EnabledGraphics; }
            set { progListCtrl.EnabledGraphics = value; }
        }

        public bool Modified
        {
            get { return progListCtrl.Modified; }
            set { progListCtrl.Modified = value; }
        }

        public ArrayList SelectedRows
        {
            get { return progListCtrl.SelectedRows; }
        }

        public List<string> DevicesToSave
        {
            get { return progListCtrl.DevicesToSave; }
            set { progListCtrl.DevicesToSave = value; }
        }
        #endregion

        #region Public events
        /// <summary>
        /// Each event below is raised only by the matching progListCtrl_* handler in this class,
        /// and is skipped when nobody has subscribed.
        /// </summary>
        public event OnModifiedEventHandler OnModified;

        public event OnModifiedFieldsEventHandler OnModifiedFields;

        public event OnChangeProgramEventHandler OnChangeProgram;

        public event OnChangeCellEventHandler OnChangeCell;
        /// <summary>
        /// OnBeginEditCell receives the inner control's row position unchanged. OnEndEditCell
        /// receives it lowered by one, see progListCtrl_OnEndEditCell.
        /// </summary>
        public event OnChangeCellEventHandler OnBeginEditCell;
        public event OnChangeCellEventHandler OnEndEditCell;

        public event OnSelectListEventHandler OnSelectList;

        public event OnSelectRowEventHandler OnSelectRow;

        public event OnSelectionChangesEventHandler OnSelectionChanges;

        /// <summary>
        /// If no one subscribes, the relaying handler returns a null bench position to the inner
        /// control.
        /// </summary>
        public event GetActualBenchPositionEventHandler GetActualBenchPosition;

        public event OnRedrawingBenchEventHandler OnRedrawingBench;
        #endregion

        #region Public methods

        /// <summary>
        /// Writes the current splitter distance to the registry. It does nothing in the single
        /// layout, where splitContainer1 is null. The host has to call it, for example on shutdown,
        /// because nothing in this class calls it.
        /// </summary>
        public void SaveSettings()
        {
            if (splitContainer1 == null)
                return;

            // Each CreateSubKey opens the key or creates it if it is missing, under
            // HKEY_CURRENT_USER. The name of the last level is the static ApplicationRegistryName.
            using (RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey("Software"))
            using (RegistryKey vendorKey = softwareKey.CreateSubKey("Example Vendor"))
            using (RegistryKey subKey = vendorKey.CreateSubKey(ApplicationRegistryName))
            {
                // Stored as an integer value. LoadSettings reads it back through readReg and
                // int.Parse.
                subKey.SetValue(SPLITTER_DISTANCE, splitContainer1.SplitterDistance);
            }
        }
        public static string CompactFileName(string fileName)
        {
            return ProgListCtrl.CompactFileName(fileName);
        }
        public static string FullFileName(string filename, bool allowList)
        {
            return ProgListCtrl.FullFileName(filename, allowList);
        }
        public Rectangle GetCellOfRowPosition(RowData row, int dataType)
        {
            return progListCtrl.GetCellOfRowPosition(row, dataType);
        }
        public void SelectRow(int numRow)
        {
            progListCtrl.SelectRow(numRow);
        }

        public void SelectRowAbs(int numRow)
        {
            progListCtrl.SelectRowAbs(numRow);
        }

        public void SetActualBench(BenchPosition benchPosition)
        {
            progListCtrl.SetActualBench(benchPosition);
        }

        public bool GetRelativeListPolicy(int listNumber, ref string criterion)
        {
            return progListCtrl.GetRelativeListPolicy(listNumber, ref criterion);
        }
        public bool GetRelativeListPosition(int listNumber, out BenchPosition listRelativePositions)
        {
            return progListCtrl.GetRelativeListPosition(listNumber, out listRelativePositions);
        }
        public bool GetExpressionsValue(List<ExpressionData> expressionDataCollection, string expression, ref double value)
        {
            return progListCtrl.GetExpressionsValue(expressionDataCollection, expression, ref value);
        }
        public bool ResolveRowsExpressionInList(int listNumber, List<ExpressionData> expressionDataCollection, ref int unresolvedRow, ref string unresolvedExpression)
        {
            return progListCtrl.ResolveRowsExpressionInList(listNumber, expressionDataCollection, ref unresolvedRow, ref unresolvedExpression);
        }
        public void GetBenchOptimizerInfo(ref int listCount, List<List<string>> expressionsDataCollection, List<BaseListData> listDimensionsCollection, List<BaseRowData> baseRowDataCollection)
        {
            progListCtrl.GetBenchOptimizerInfo(ref listCount, expressionsDataCollection, listDimensionsCollection, baseRowDataCollection);
        }
        public RowData GetRowList(int nList)
        {
            return progListCtrl.GetRowList(nList);
        }
        public int GetListCountInRows()
        {
            return progListCtrl.GetListCountInRows();
        }

        public RowData GetExeRow(long row)
        {
            return progListCtrl.GetExeRow(row);
        }

        public int GetNextExeRowWithRep(int actualRow)
        {
            return progListCtrl.GetNextExeRowWithRep(actualRow);
        }
        public bool GetRow(long row, ref string rowData)
        {
            return progListCtrl.GetRow(row, ref rowData);
        }

        public bool StartList()
        {
            return progListCtrl.StartList();
        }

        public bool NewL(out object[,] MxLister, out string[] NameProg, out string[] sVariables)
        {
            return progListCtrl.NewL(out MxLister, out NameProg, out sVariables);
        }

        public void EndList()
        {
            progListCtrl.EndList();
        }

        public void BreakList()
        {
            progListCtrl.BreakList();
        }

        public bool WriteData(string[] Dati)
        {
            return progListCtrl.WriteData(Dati);
        }

        public bool WriteRowData(int Row, string[] Dati)
        {
            return progListCtrl.WriteRowData(Row, Dati);
        }

        public bool ToggleStartLine()
        {
            return progListCtrl.ToggleStartLine();
        }

        public bool ToggleEndLine()
        {
            return progListCtrl.ToggleEndLine();
        }

        public bool SetRowColor(long row, Color bkColor, Color foColor)
        {
            return progListCtrl.SetRowColor(row, bkColor, foColor);
        }

        public bool ResetRowColor(long row)
        {
            return progListCtrl.ResetRowColor(row);
        }

        public void ResetRowsColor()
        {
            progListCtrl.ResetRowsColor();
        }

        public bool SetExecRow(long nRow, out bool child, out string listName, out RowData exeRow)
        {
            return progListCtrl.SetExecRow(nRow, out child, out listName, out exeRow);
        }

        public bool GetExecRowInfo(long nRow, out object[] rowData, out string listName, out string programName, out string programVariables)
        {
            return progListCtrl.GetExecRowInfo(nRow, out rowData, out listName, out programName, out programVariables);
        }

        public bool GetDisabledWorksList(int nRow, out List<int> disabledWorks)
        {
            return progListCtrl.GetDisabledWorksList(nRow, out disabledWorks);
        }

        public bool GetSequencedWscWorksList(int nRow, out List<int> sequencedWscWorks)
        {
            return progListCtrl.GetSequencedWscWorksList(nRow, out sequencedWscWorks);
        }

        public bool GetExecRowInfo(long nRow, out object[] rowData, out string listName, out string programName, out string programVariables, bool invertOfsy)
        {
            return progListCtrl.GetExecRowInfo(nRow, out rowData, out listName, out programName, out programVariables, invertOfsy);
        }

        public bool StartTimer()
        {
            return progListCtrl.StartTimer();
        }

        public bool HoldTimer()
        {
            return progListCtrl.HoldTimer();
        }

        public void DeselectAll()
        {
            progListCtrl.DeselectAll();
        }

        public void DisableLines()
        {
            progListCtrl.DisableLines();
        }

        public void EnableLines()
        {
            progListCtrl.EnableLines();
        }



        public bool AppendList(string ListName)
        {
            return progListCtrl.AppendList(ListName);
        }


        public bool AddRow(long Row)
        {
            return progListCtrl.AddRow(Row);
        }

        public void CheckField()
        {
            progListCtrl.CheckField();
        }

        public void ResetMachineStatus()
        {
            progListCtrl.ResetMachineStatus();
        }

        public void ResetMachineStatus(string machine)
        {
            progListCtrl.ResetMachineStatus(machine);
        }

        public string[] GetColInfo()
        {
            return progListCtrl.GetColInfo();
        }

        #region Clipboard

        #region Copy rows

        public bool CopyRows()
        {
            return progListCtrl.CopyRows();
        }

        #endregion

        #region Delete row

        public void DelRow(int row)
        {
            progListCtrl.DelRow(row);
        }

        public RowData GetActiveRow()
        {
            return progListCtrl.GetActiveRow();
        }

        #endregion

        #region Delete rows


        /// <summary>
        ///   Rimuove le righe attive.
        /// </summary>
        public bool DelRows()
        {
            return progListCtrl.DelRows();
        }

        #endregion

        #region Cut rows

        public bool CutRows()
        {
            return progListCtrl.CutRows();
        }

        #endregion

        #region Add empty row

        public void AddRowAfter()
        {
            progListCtrl.AddRowAfter();
        }

        public void AddRowBefore()
        {
            progListCtrl.AddRowBefore();
        }

        #endregion

        #region Paste rows


        public bool PasteRows()
        {
            return progListCtrl.PasteRows();
        }

        #endregion

        #endregion

        /// <summary>
        ///   Legge elemento di tipo stringa
        /// </summary>
        public bool ReadElement(out string Data, long Row, long Column, out long ColumnKey)
        {
            return progListCtrl.ReadElement(out Data, Row, Column, out ColumnKey);
        }

        /// <summary>
        ///   Legge l'elemento di tipo Column data una chiave di colonna
        /// </summary>
        /// <param name="Data"> dato letto </param>
        /// <param name="Row"> numero di riga </param>
        /// <param name="Column"> varibile di ritorno numero di colonna </param>
        /// <param name="ColumnKey"> chiave di ricerca </param>
        public bool ReadElement(out string Data, long Row, out long Column, long ColumnKey)
        {
            return progListCtrl.ReadElement(out Data, Row, out Column, ColumnKey);
        }

        public bool ReadElement(out string Data, RowData trd, long Column, out long ColumnKey)
        {
            return progListCtrl.ReadElement(out Data, trd, Column, out ColumnKey);
        }

        public bool ReadElement(out string Data, RowData trd, out long Column, long ColumnKey)
        {
            return progListCtrl.ReadElement(out Data, trd, out Column, ColumnKey);
        }

        public void RemoveAllRows()
        {
            progListCtrl.RemoveAllRows();
        }


        /// <summary>
        /// Overrides the control's refresh but only refreshes the inner list. base.Refresh is not
        /// called, so this call does not repaint the wrapper or the side panel.
        /// </summary>
        public override void Refresh()
        {
            progListCtrl.Refresh();
        }

        public void SelectAll()
        {
            progListCtrl.SelectAll();
        }

        public bool SetRow(long Row, string Buff)
        {
            return progListCtrl.SetRow(Row, Buff);
        }

        public bool SetRow(long Row, string[] Data)
        {
            return progListCtrl.SetRow(Row, Data);
        }

        public bool WriteElement(string Data, long Row, long Column, out long ColumnKey)
        {
            return progListCtrl.WriteElement(Data, Row, Column, out ColumnKey);
        }

        public bool WriteElement(string Data, long Row, out long Column, long ColumnKey)
        {
            return progListCtrl.WriteElement(Data, Row, out Column, ColumnKey);
        }

        public bool ReadListLst(string listName)
        {
            return progListCtrl.ReadListLst(listName);
        }
        public bool ReadListXml(string listName)
        {
            return progListCtrl.ReadListXml(listName);
        }

        public bool LoadMultiBenchForRow(RowData row, string fileName)
        {
            return progListCtrl.LoadMultiBenchForRow(row, fileName);
        }

        public void ResetFieldCnt()
        {
            progListCtrl.ResetFieldCnt();
        }

        public bool WriteListXml(string listName, BenchPosition podsPosition, bool saveRows, bool savePods)
        {
            return progListCtrl.WriteListXml(listName, podsPosition, saveRows, savePods);
        }
        public bool WriteListXml(string listName, BenchPosition podsPosition, bool savePods)
        {
            return progListCtrl.WriteListXml(listName, podsPosition, savePods);
        }

        public int AllProgramNamesNotEmpty()
        {
            return progListCtrl.AllProgramNamesNotEmpty();
        }

        public int AllProgramDimensionsValid()
        {
            return progListCtrl.AllProgramDimensionsValid();
        }

        public bool EstraiDatiPerOttimizzatore(long Row, ref string ProgramName, ref string sVariables,
                                               ref long nField, ref bool MirrorField, ref double Length, ref double Height,
                                               ref double Thickness, ref double OffsetX, ref double OffsetY,
                                               ref double OffsetZ, ref int rotationPiece)
        {
            return
                progListCtrl.EstraiDatiPerOttimizzatore(Row, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height,
                                                        ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece);
        }

        public bool EstraiDatiPerOttimizzatore(RowData trd, ref string ProgramName, ref string sVariables, ref long nField,
                                         ref bool MirrorField, ref double Length, ref double Height, ref double Thickness,
                                         ref double OffsetX, ref double OffsetY,
                                         ref double OffsetZ, ref int rotationPiece)
        {
            return
                progListCtrl.EstraiDatiPerOttimizzatore(trd, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height,
                                                        ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece);
        }

        public bool EstraiDatiPerOttimizzatore(long Row, ref string ProgramName, ref string sVariables,
                                               ref long nField, ref bool MirrorField, ref double Length, ref double Height,
                                               ref double Thickness, ref double OffsetX, ref double OffsetY,
                                               ref double OffsetZ, ref int rotationPiece, ref bool MirrorYField)
        {
            return
                progListCtrl.EstraiDatiPerOttimizzatore(Row, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height,
                                                        ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece, ref MirrorYField);
        }

        public bool EstraiDatiPerOttimizzatore(RowData trd, ref string ProgramName, ref string sVariables, ref long nField,
                                         ref bool MirrorField, ref double Length, ref double Height, ref double Thickness,
                                         ref double OffsetX, ref double OffsetY,
                                         ref double OffsetZ, ref int rotationPiece, ref bool MirrorYField )
        {
            return
                progListCtrl.EstraiDatiPerOttimizzatore(trd, ref ProgramName, ref sVariables, ref nField, ref MirrorField, ref Length, ref Height,
                                                        ref Thickness, ref OffsetX, ref OffsetY, ref OffsetZ, ref rotationPiece, ref MirrorYField);
        }
        #region AddRow overload

        public bool AddRow()
        {
            return progListCtrl.AddRow();
        }
        public bool AddRow(long Row, string Buff)
        {
            return progListCtrl.AddRow(Row, Buff);
        }

        /// <summary>
        /// Unlike the other AddRow overloads, this one also moves the selection to the last row
        /// after adding. It does so whatever the add returned, as long as the list is not empty.
        /// </summary>
        public bool AddRow(string buff)
        {
            bool ret = progListCtrl.AddRow(buff);

            // The count check avoids SelectRow(-1) on an empty list. With 4 rows after the add,
            // the call is SelectRow(3).
            if (progListCtrl.Rows.Count > 0)
                progListCtrl.SelectRow(progListCtrl.Rows.Count - 1);
            
            return ret;
        }

        public bool AddRow(string[] data)
        {
            return progListCtrl.AddRow(data);
        }

        public bool AddRow(string fileName, XmlReader reader, bool isList)
        {
            return progListCtrl.AddRow(fileName, reader, isList);
        }

        public bool AddRow(long row, string fileName, XmlReader reader, bool isList)
        {
            return progListCtrl.AddRow(row, fileName, reader, isList);
        }

        public RowData AddRow(long Row, string[] Data)
        {
            return progListCtrl.AddRow(Row, Data);
        }

        #endregion

        #endregion

        #region Public static methods

        public static bool IsProgram(string fileName)
        {
            return ProgListCtrl.IsProgram(fileName);
        }

        public static bool IsList(string fileName)
        {
            return ProgListCtrl.IsList(fileName);
        }

        public void NotifyEndMachineToList(int module, bool isInEnd)
        {
            progListCtrl.NotifyEndMachineToList(module, isInEnd);
        }

        public void ShowMirrorForm(string configurationFile)
        {
            progListCtrl.ShowMirrorForm(configurationFile);
        }
        #endregion

        /// <summary>
        /// Restores the splitter distance saved by SaveSettings. It does nothing in the single
        /// layout, and the host has to call it after construction.
        /// </summary>
        public void LoadSettings()
        {
            if (splitContainer1 == null)
                return;

            // The current distance (571 from InitializeProgList, unless changed) becomes the
            // default, so a missing registry value leaves the splitter where it is.
            int splitterDistance = splitContainer1.SplitterDistance;
            using (RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey("Software"))
            using (RegistryKey vendorKey = softwareKey.CreateSubKey("Example Vendor"))
            using (RegistryKey subKey = vendorKey.CreateSubKey(ApplicationRegistryName))
            {
                // readReg returns the stored value as text, or the default text when the key or value
                // is missing. int.Parse throws if the stored text is not an integer.
                splitterDistance =
                        int.Parse(readReg(subKey, SPLITTER_DISTANCE, splitterDistance.ToString()));
            }

            splitContainer1.SplitterDistance = splitterDistance;
        }

        public void CheckProgramsChanged()
        {
            progListCtrl.CheckProgramsChanged();
        }
        public void UpdateSavedIDs()
        {
            progListCtrl.UpdateSavedIDs();
        }

        #endregion Public construction

        #region Private and internal construction

        #region Private and internal methods
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            DoubleBuffered = true;
            Name = "ProgList";
            Size = new Size(838, 429);
            Load += ProgList_Load;
            Resize += ProgList_Resize;
            ResumeLayout(false);
        }

        /// <summary>
        /// components is created only by CreaTabItems, so in the single layout it is null and only
        /// the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one of the two layouts based on the static flag. In the split layout, the list
        /// goes in the left panel and the tab control fills the right panel. In the single layout,
        /// the list fills the whole control. Both paths call LoadProgListCtrl for the inner
        /// control's defaults and rename the control.
        /// </summary>
        private void InitializeProgList()
        {
            if (_showVerticalRVars)
            {
                splitContainer1 = new SplitContainer();
                progListCtrl = new ProgListCtrl();
                // Must come before the grid is created, because CreaTabItems creates
                // tabControlPanelVarR, which the grid is added to on the next line.
                CreaTabItems();

                propertyList = new PropertyList();
                tabControlPanelVarR.Controls.Add(propertyList);

                // Layout is suspended for the split container and this control while children and
                // sizes are set, so each step does not trigger a layout pass. The matching
                // ResumeLayout calls come at the end of this branch.
                splitContainer1.Panel1.SuspendLayout();
                splitContainer1.SuspendLayout();
                SuspendLayout();
                // splitContainer1
                splitContainer1.Dock = DockStyle.Fill;
                splitContainer1.Location = new Point(0, 0);
                splitContainer1.Name = "splitContainer1";
                splitContainer1.AutoSize = true;
                // splitContainer1.Panel1
                splitContainer1.Panel1.Controls.Add(progListCtrl);
                splitContainer1.Size = new Size(838, 429);
                // Starting split: with the 838-pixel-wide container, the list gets 571 pixels and
                // the tab pane gets the rest. LoadSettings later overwrites this with a saved
                // value.
                splitContainer1.SplitterDistance = 571;
                splitContainer1.TabIndex = 0;
                // splitContainer1.Panel2
                splitContainer1.Panel2.Controls.Add(tabControlVars);

                tabControlPanelVarR.Controls.Add(propertyList);
                // Dock = Fill, set below, takes over the size once layout runs, so this explicit
                // size only matters until then.
                propertyList.Size = new Size(tabControlPanelVarR.Width, tabControlPanelVarR.Height);
                propertyList.HelpVisible = false;
                propertyList.ToolbarVisible = false;
                propertyList.Dock = DockStyle.Fill;
                LoadProgListCtrl();
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                Controls.Add(splitContainer1);
                Name = "ProgListSplit";
                Size = new Size(838, 429);
                splitContainer1.Panel1.ResumeLayout(false);
                splitContainer1.ResumeLayout(false);
                ResumeLayout(false);
            }
            else
            {
                // Single layout: no split container, tabs, grid or edit boxes are created, so
                // those fields stay null.
                progListCtrl = new ProgListCtrl();
                SuspendLayout();
                LoadProgListCtrl();
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                Controls.Add(progListCtrl);
                Name = "ProgListSplit";
                Size = new Size(838, 429);
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Sets the inner list to a known starting state: no bench data and bench disabled, empty
        /// colours and text, one repetition, start row 1, zero thicknesses, docked to fill its
        /// parent. Colour setters on this wrapper are not used here, so _backColor and the other
        /// copies stay Empty.
        /// </summary>
        private void LoadProgListCtrl()
        {
            progListCtrl.Dock = DockStyle.Fill;
            progListCtrl.BenchData = null;
            progListCtrl.BenchEnabled = false;
            progListCtrl.BkColor = Color.Empty;
            progListCtrl.BkColorExecution = Color.Empty;
            progListCtrl.BkColorLevel2 = Color.Empty;
            progListCtrl.BkColorListRow = Color.Empty;
            progListCtrl.BkColorSelection = Color.Empty;
            progListCtrl.CornerString = "";
            progListCtrl.Criterion = "";
            progListCtrl.EnabledGraphics = true;
            progListCtrl.EnabledSpoilBoardLeft = false;
            progListCtrl.EnabledSpoilBoardRight = false;
            progListCtrl.FieldType = RalneVo.FieldSelector.v2.FieldSelector.FieldsType.All;
            progListCtrl.FileName = "";
            progListCtrl.ListFont = new Font("Microsoft Sans Serif", 8.25F);
            progListCtrl.ListRepetitions = 1;
            progListCtrl.Location = new Point(3, 3);
            progListCtrl.Modified = false;
            progListCtrl.MxListerRows = 0;
            progListCtrl.Name = "progListCtrl";
            progListCtrl.ReadOnly = false;
            progListCtrl.ShowFieldForm = false;
            progListCtrl.Size = new Size(565, 423);
            progListCtrl.StartRow = 1;
            progListCtrl.TabIndex = 0;
            progListCtrl.TextColor = Color.Empty;
            progListCtrl.TextColorExecution = Color.Empty;
            progListCtrl.TextColorLevel2 = Color.Empty;
            progListCtrl.TextColorListRow = Color.Empty;
            progListCtrl.TextColorSelection = Color.Empty;
            progListCtrl.ThicknessHigh = 0;
            progListCtrl.ThicknessSpoilBoardLeft = 0;
            progListCtrl.ThicknessSpoilBoardRight = 0;
            progListCtrl.ThicknessLow = 0;
            progListCtrl.TreeWidth = 16;
            progListCtrl.ThicknessStep = 0;

        }
        /// <summary>
        /// Creates the tab control, its three panels and their tab items, then fills the dimension
        /// and offset panels. It must run before anything uses tabControlPanelVarR, tabDims or
        /// tabOffset.
        /// </summary>
        private void CreaTabItems()
        {
            // The tab items are created with this container so that Dispose disposes them with it.
            components = new System.ComponentModel.Container();
            tabControlVars = new TabControl();
            tabControlPanelDims = new TabControlPanel();
            tabControlPanelOfs = new TabControlPanel();
            tabControlPanelVarR = new TabControlPanel();
            tabDims = new TabItem(components);
            tabOffset = new TabItem(components);
            tabVarR = new TabItem(components);

            //
            // tabControlVars
            //
            tabControlPanelDims.SuspendLayout();
            tabControlPanelOfs.SuspendLayout();
            tabControlPanelVarR.SuspendLayout();
            tabControlVars.Dock = DockStyle.Fill;
            tabControlVars.BackColor = Color.Black;
            tabControlVars.CanReorderTabs = true;
            tabControlVars.ColorScheme.TabBackground = Color.LightGray;
            tabControlVars.ColorScheme.TabBackground2 = Color.LightGray;
            tabControlVars.ColorScheme.TabItemSelectedBackground = Color.LightBlue;
            tabControlVars.ColorScheme.TabPanelBackground = SystemColors.Control;
            tabControlVars.Controls.Add(tabControlPanelDims);
            tabControlVars.Controls.Add(tabControlPanelOfs);
            tabControlVars.Controls.Add(tabControlPanelVarR);
            tabControlVars.Location = new Point(0, 0);
            tabControlVars.Name = "tabControlVars";
            tabControlVars.SelectedTabFont = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            tabControlVars.SelectedTabIndex = 1;
            tabControlVars.Size = new Size(433, 90);
            tabControlVars.Style = eTabStripStyle.VS2005Dock;
            tabControlVars.TabIndex = 1;
            // This later assignment overrides the true set a few lines above, so the tabs cannot
            // be reordered.
            tabControlVars.CanReorderTabs = false;
            tabControlVars.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            tabControlVars.Tabs.Add(tabDims);
            tabControlVars.Tabs.Add(tabOffset);
            tabControlVars.Tabs.Add(tabVarR);

            tabControlVars.Text = "tabControl1";

            // tabControlPanelDims
            LoadPanelDims();
            //
            // tabControlPanelOffset
            //
            LoadPanelOfs();
            // tabControlPanelR
            tabControlPanelVarR.Dock = DockStyle.Fill;
            tabControlPanelVarR.Location = new Point(0, 26);
            tabControlPanelVarR.Name = "tabControlPanelVarR";
            tabControlPanelVarR.Padding = new Padding(1);
            tabControlPanelVarR.Size = new Size(433, 318);
            tabControlPanelVarR.Style.BackColor1.Color = SystemColors.Control;
            tabControlPanelVarR.Style.BackColor2.Color = SystemColors.ControlDark;
            tabControlPanelVarR.Style.Border = eBorderType.SingleLine;
            tabControlPanelVarR.Style.BorderColor.Color = SystemColors.ControlDarkDark;
            tabControlPanelVarR.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            tabControlPanelVarR.Style.GradientAngle = 90;
            tabControlPanelVarR.TabIndex = 1;
            tabControlPanelVarR.TabItem = tabVarR;
            // tabVarR
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgListCtrl));
            tabDims.AttachedControl = tabControlPanelDims;
            tabDims.BackColor = SystemColors.Control;
            tabDims.BackColor2 = SystemColors.ControlDark;
            tabDims.Image = Resources.Piece_16x16;
            tabDims.Name = "tabDims";
            // Captions come from the static CncBoardLanguage, so it must be set before the first
            // instance is constructed in the split layout.
            tabDims.Text = CncBoardLanguage.GetMessage("!439 DIM");
            tabOffset.AttachedControl = tabControlPanelOfs;
            tabOffset.BackColor = SystemColors.Control;
            tabOffset.BackColor2 = SystemColors.ControlDark;
            tabOffset.Image = Resources.Next_16x16;
            tabOffset.Name = "tabOffset";
            tabOffset.Text = CncBoardLanguage.GetMessage("!440 OFS");
            tabVarR.AttachedControl = tabControlPanelVarR;
            tabVarR.BackColor = SystemColors.Control;
            tabVarR.BackColor2 = SystemColors.ControlDark;
            tabVarR.Image = Resources.Edit_16x16;
            tabVarR.Name = "tabVarR";
            tabVarR.Text = CncBoardLanguage.GetMessage("!441 VARS");

            tabControlPanelDims.ResumeLayout();
            tabControlPanelOfs.ResumeLayout();
            tabControlPanelVarR.ResumeLayout();

        }

        /// <summary>
        /// Creates the three offset images with their edit boxes and adds them to the offset panel.
        /// The panel's Resize event is hooked to ResizeVerticalControlOfs, which moves these
        /// controls whenever the panel size changes.
        /// </summary>
        private void LoadPanelOfs()
        {
            edtOfsX = new TextBox();
            picOfsX = new PictureBox();
            picOfsY = new PictureBox();
            edtOfsY = new TextBox();
            picOfsZ = new PictureBox();
            edtOfsZ = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picOfsX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOfsY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOfsZ)).BeginInit();
            this.tabControlPanelOfs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanelOfs.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanelOfs.Name = "tabControlPanelOfs";
            this.tabControlPanelOfs.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanelOfs.Size = new System.Drawing.Size(433, 90);
            this.tabControlPanelOfs.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanelOfs.Style.BackColor2.Color = System.Drawing.SystemColors.ControlDark;
            this.tabControlPanelOfs.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanelOfs.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDarkDark;
            // The positions given below are only a starting layout. Each resize of the panel,
            // including the one caused by docking, recomputes them in ResizeVerticalControlOfs.
            this.tabControlPanelOfs.Resize += new System.EventHandler(this.tabControlPanelOfs_Resize);
            this.tabControlPanelOfs.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanelOfs.Style.GradientAngle = 90;
            this.tabControlPanelOfs.TabIndex = 1;
            this.tabControlPanelOfs.TabItem = this.tabOffset;

            this.tabControlPanelOfs.Controls.Add(this.edtOfsX);
            this.tabControlPanelOfs.Controls.Add(this.picOfsX);
            this.tabControlPanelOfs.Controls.Add(this.picOfsY);
            this.tabControlPanelOfs.Controls.Add(this.edtOfsY);
            this.tabControlPanelOfs.Controls.Add(this.picOfsZ);
            this.tabControlPanelOfs.Controls.Add(this.edtOfsZ);

            this.picOfsX.Location = new System.Drawing.Point(10, 10);
            this.picOfsX.Name = "picOfsX";
            this.picOfsX.Size = new System.Drawing.Size(66, 66);
            this.picOfsX.TabIndex = 1;
            this.picOfsX.TabStop = false;
            this.picOfsX.Image = global::RalneVo.ProgList.v2.Properties.Resources.OffsetX_64x64;
            this.picOfsX.BackColor = System.Drawing.Color.Transparent;

            this.picOfsY.Location = new System.Drawing.Point(22, 89);
            this.picOfsY.Name = "picOfsY";
            this.picOfsY.Size = new System.Drawing.Size(66, 66);
            this.picOfsY.TabIndex = 3;
            this.picOfsY.TabStop = false;
            this.picOfsY.Image = global::RalneVo.ProgList.v2.Properties.Resources.OffsetY_64x64;
            this.picOfsY.BackColor = System.Drawing.Color.Transparent;

            this.picOfsZ.Location = new System.Drawing.Point(22, 159);
            this.picOfsZ.Name = "picOfsZ";
            this.picOfsZ.Size = new System.Drawing.Size(66, 66);
            this.picOfsZ.TabIndex = 5;
            this.picOfsZ.TabStop = false;
            this.picOfsZ.Image = global::RalneVo.ProgList.v2.Properties.Resources.OffsetZ_64x64;
            this.picOfsZ.BackColor = System.Drawing.Color.Transparent;

            this.edtOfsX.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The box's top is placed 17 pixels (32 − 15) below the image's top, which roughly
            // centres a 29-pixel-high box on the midline of a 64-pixel image. The resize methods
            // use the same offset.
            this.edtOfsX.Location = new System.Drawing.Point(94, this.picOfsX.Location.Y + 32 - 15);
            this.edtOfsX.Name = "edtOfsX";
            this.edtOfsX.Size = new System.Drawing.Size(80, 29);
            this.edtOfsX.TabIndex = 0;
            this.edtOfsX.Text = "0.0";

            this.edtOfsY.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtOfsY.Location = new System.Drawing.Point(94, this.picOfsY.Location.Y + 32 - 15);
            this.edtOfsY.Name = "edtOfsY";
            this.edtOfsY.Size = new System.Drawing.Size(80, 29);
            this.edtOfsY.TabIndex = 2;
            this.edtOfsY.Text = "0.0";

            this.edtOfsZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtOfsZ.Location = new System.Drawing.Point(94, this.picOfsZ.Location.Y + 32 - 15);
            this.edtOfsZ.Name = "edtOfsZ";
            this.edtOfsZ.Size = new System.Drawing.Size(80, 29);
            this.edtOfsZ.TabIndex = 4;
            this.edtOfsZ.Text = "0.0";


            ((System.ComponentModel.ISupportInitialize)(this.picOfsX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOfsY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOfsZ)).EndInit();
        }
        
        /// <summary>
        /// Same structure as LoadPanelOfs for the length, height and thickness images. These images
        /// are 51 pixels high instead of 66, which lowers the height the panel needs before an
        /// image wraps to a new column.
        /// </summary>
        private void LoadPanelDims()
        {
            edtDimL = new TextBox();
            picDimL = new PictureBox();
            picDimH = new PictureBox();
            edtDimH = new TextBox();
            picDimS = new PictureBox();
            edtDimS = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picDimL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDimH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDimS)).BeginInit();
            this.tabControlPanelDims.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanelDims.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanelDims.Name = "tabControlPanelDims";
            this.tabControlPanelDims.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanelDims.Size = new System.Drawing.Size(433, 318);
            this.tabControlPanelDims.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanelDims.Style.BackColor2.Color = System.Drawing.SystemColors.ControlDark;
            this.tabControlPanelDims.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanelDims.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDarkDark;
            this.tabControlPanelDims.Resize += new System.EventHandler(this.tabControlPanelDims_Resize);
            this.tabControlPanelDims.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanelDims.Style.GradientAngle = 90;
            this.tabControlPanelDims.TabIndex = 1;
            this.tabControlPanelDims.TabItem = this.tabDims;

            this.tabControlPanelDims.Controls.Add(this.edtDimL);
            this.tabControlPanelDims.Controls.Add(this.picDimL);
            this.tabControlPanelDims.Controls.Add(this.picDimH);
            this.tabControlPanelDims.Controls.Add(this.edtDimH);
            this.tabControlPanelDims.Controls.Add(this.picDimS);
            this.tabControlPanelDims.Controls.Add(this.edtDimS);

            this.picDimL.Location = new System.Drawing.Point(10, 10);
            this.picDimL.Name = "picDimL";
            this.picDimL.Size = new System.Drawing.Size(66, 51);
            this.picDimL.TabIndex = 1;
            this.picDimL.TabStop = false;
            this.picDimL.Image = global::RalneVo.ProgList.v2.Properties.Resources.Piece_L_64x64;
            this.picDimL.BackColor = System.Drawing.Color.Transparent;

            this.picDimH.Location = new System.Drawing.Point(22, 89);
            this.picDimH.Name = "picDimH";
            this.picDimH.Size = new System.Drawing.Size(66, 51);
            this.picDimH.TabIndex = 3;
            this.picDimH.TabStop = false;
            this.picDimH.Image = global::RalneVo.ProgList.v2.Properties.Resources.Piece_H_64x64;
            this.picDimH.BackColor = System.Drawing.Color.Transparent;

            this.picDimS.Location = new System.Drawing.Point(22, 159);
            this.picDimS.Name = "picDimS";
            this.picDimS.Size = new System.Drawing.Size(66, 51);
            this.picDimS.TabIndex = 5;
            this.picDimS.TabStop = false;
            this.picDimS.Image = global::RalneVo.ProgList.v2.Properties.Resources.Piece_S_64x64;
            this.picDimS.BackColor = System.Drawing.Color.Transparent;

            this.edtDimL.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtDimL.Location = new System.Drawing.Point(94, this.picDimL.Location.Y + 32 - 15);
            this.edtDimL.Name = "edtDimL";
            this.edtDimL.Size = new System.Drawing.Size(80, 29);
            this.edtDimL.TabIndex = 0;
            this.edtDimL.Text = "0.0";

            this.edtDimH.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtDimH.Location = new System.Drawing.Point(94, this.picDimH.Location.Y + 32 - 15);
            this.edtDimH.Name = "edtDimH";
            this.edtDimH.Size = new System.Drawing.Size(80, 29);
            this.edtDimH.TabIndex = 2;
            this.edtDimH.Text = "0.0";

            this.edtDimS.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtDimS.Location = new System.Drawing.Point(94, this.picDimS.Location.Y + 32 - 15);
            this.edtDimS.Name = "edtDimS";
            this.edtDimS.Size = new System.Drawing.Size(80, 29);
            this.edtDimS.TabIndex = 4;
            this.edtDimS.Text = "0.0";


            ((System.ComponentModel.ISupportInitialize)(this.picDimL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDimH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDimS)).EndInit();
        }
        /// <summary>
        /// Lays out the three dimension image/box pairs. Each pair is stacked below the previous
        /// one while the panel is tall enough; otherwise a new column starts at the top. The first
        /// image never moves, and each edit box sits PIC_DELTA_X to the right of its image, 17
        /// pixels below the image's top.
        /// </summary>
        private void ResizeVerticalControlDims()
        {
            int x;
            int y;

            x = picDimL.Location.X;
            y = picDimL.Location.Y;

            // The first box keeps its Y and only follows the image horizontally: with the image at
            // x 10, the box lands at x 80.
            edtDimL.Location = new Point(x + PIC_DELTA_X, edtDimL.Location.Y);

            // Fit test for stacking: with the first image at y 10, the test is 10 + 65 + 51 + 5 =
            // 131, so the H image stacks at y 75 only when the panel is taller than 131 pixels.
            if ((y + PIC_DELTA_Y + picDimH.Height + PIC_MARGIN) < tabControlPanelDims.Height)
            {
                y += PIC_DELTA_Y;
                picDimH.Location = new Point(x, y);
            }
            else
            {
                // Wrap to a new column: x moves by 65 + box width 80 + 25 = 170, so from x 10 the
                // H image goes to (180, 10) and its box to (250, 27).
                x += PIC_DELTA_Y + edtDimL.Size.Width + 25;
                y = picDimL.Location.Y;
                picDimH.Location = new Point(x, y);
            }

            edtDimH.Location = new Point(x + PIC_DELTA_X, y + 32 - 15);


            // Same test from the current y. After stacking H at 75, S needs 75 + 65 + 51 + 5 = 196
            // < panel height. After a wrap, y is back at 10, so with a panel 131 pixels or shorter
            // S wraps too, landing at x 350 and putting all three pairs in one row.
            if ((y + PIC_DELTA_Y + picDimS.Height + PIC_MARGIN) < tabControlPanelDims.Height)
            {
                y += PIC_DELTA_Y;
                picDimS.Location = new Point(x, y);
            }
            else
            {
                // A new column again steps x by 170 from the current column, not from the first
                // image.
                x += PIC_DELTA_Y + edtDimH.Size.Width + 25;
                y = picDimL.Location.Y;
                picDimS.Location = new Point(x, y);
            }

            edtDimS.Location = new Point(x + PIC_DELTA_X, y + 32 - 15);

        }

        /// <summary>
        /// Offset counterpart of ResizeVerticalControlDims with the same rules. Because the offset
        /// images are 66 pixels high, the first stacking test is 10 + 65 + 66 + 5 = 146, so the Y
        /// image stacks only when the panel is taller than 146 pixels; otherwise it moves to (180,
        /// 10).
        /// </summary>
        private void ResizeVerticalControlOfs()
        {
            int x;
            int y;

            x = picOfsX.Location.X;
            y = picOfsX.Location.Y;

            edtOfsX.Location = new Point(x + PIC_DELTA_X, edtOfsX.Location.Y);

            if ((y + PIC_DELTA_Y + picOfsY.Height + PIC_MARGIN) < tabControlPanelOfs.Height)
            {
                y += PIC_DELTA_Y;
                picOfsY.Location = new Point(x, y);
            }
            else
            {
                x += PIC_DELTA_Y + edtOfsX.Size.Width + 25;
                y = picOfsX.Location.Y;
                picOfsY.Location = new Point(x, y);
            }

            edtOfsY.Location = new Point(x + PIC_DELTA_X, y + 32 - 15);


            // After stacking Y at 75, Z needs 75 + 65 + 66 + 5 = 211 < panel height to stack at
            // 140. Otherwise it starts a new column 170 pixels to the right.
            if ((y + PIC_DELTA_Y + picOfsZ.Height + PIC_MARGIN) < tabControlPanelOfs.Height)
            {
                y += PIC_DELTA_Y;
                picOfsZ.Location = new Point(x, y);
            }
            else
            {
                x += PIC_DELTA_Y + edtOfsY.Size.Width + 25;
                y = picOfsX.Location.Y;
                picOfsZ.Location = new Point(x, y);
            }

            edtOfsZ.Location = new Point(x + PIC_DELTA_X, y + 32 - 15);

        }
        /// <summary>
        /// Returns def when the key is null or the value does not exist. Otherwise it returns the
        /// stored value converted to text, whatever its registry type.
        /// </summary>
        private static string readReg(RegistryKey key, string name, string def)
        {
            if ((key == null) || (key.GetValue(name) == null))
                return def;

            return key.GetValue(name).ToString();
        }

        /// <summary>
        /// Chooses the editor type of a grid property from the runtime type of the cell's value.
        /// The match is on exact type names, so a boxed 12.5 gives Float and a boxed 3 gives Int,
        /// while any other type, such as a long or float, falls back to Text. cell.value must not
        /// be null; the only caller checks this.
        /// </summary>
        private RalneVo.Controls.PropertyType GetTypeCell(CellData cell)
        {
            switch (cell.value.GetType().ToString())
            {
                case "System.Double":
                    return RalneVo.Controls.PropertyType.Float;
                case "System.Int32":
                    return RalneVo.Controls.PropertyType.Int;
                case "System.String":
                    return RalneVo.Controls.PropertyType.Text;
            }

            return RalneVo.Controls.PropertyType.Text;

        }

        #endregion

        #region Events database control gestione

        /// <summary>
        /// Subscribes this control's relay handlers to the inner control's events. The four
        /// side-panel events are wired only in the split layout, because their handlers use
        /// controls that exist only there.
        /// </summary>
        private void RegistryProgListEvent()
        {
            progListCtrl.OnModified += progListCtrl_OnModified;
            progListCtrl.OnModifiedFields += progListCtrl_OnModifiedFields;
            progListCtrl.OnChangeProgram += progListCtrl_OnChangeProgram;
            progListCtrl.OnChangeCell += progListCtrl_OnChangeCell;
            progListCtrl.OnBeginEditCell += progListCtrl_OnBeginEditCell;
            progListCtrl.OnEndEditCell += progListCtrl_OnEndEditCell;
            progListCtrl.OnSelectList += progListCtrl_OnSelectList;
            progListCtrl.OnSelectRow += progListCtrl_OnSelectRow;
            progListCtrl.OnSelectionChanges += progListCtrl_OnSelectionChanges;
            progListCtrl.GetActualBenchPosition += progListCtrl_GetActualBenchPosition;
            progListCtrl.OnRedrawingBench += progListCtrl_OnRedrawingBench;

            if (_showVerticalRVars)
            {
                progListCtrl.OnReadOnlyChanged += progListCtrl_OnReadOnlyChanged;
                progListCtrl.OnUpdateRVariables += progListCtrl_OnUpdateRVariables;
                progListCtrl.OnUpdateDims += progListCtrl_OnUpdateDims;
                progListCtrl.OnUpdateOffsets += progListCtrl_OnUpdateOffsets;
            }
        }

        private void ProgList_Resize(object sender, EventArgs e)
        {
        }

        private void ProgList_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the grid and edit boxes enabled only while the inner list is editable. This covers
        /// read-only changes that do not come through this control's ReadOnly setter.
        /// </summary>
        private void progListCtrl_OnReadOnlyChanged(bool readOnly)
        {
            if (_showVerticalRVars)
            {
                propertyList.Enabled = !readOnly;
                edtDimL.Enabled = edtDimH.Enabled = edtDimS.Enabled = !readOnly;
                edtOfsX.Enabled = edtOfsY.Enabled = edtOfsZ.Enabled = !readOnly;
            }
        }
        
        /// <summary>
        /// Copies the first enabled, non-null L, H and S cell values of the row into the three
        /// dimension boxes. _updateFromGUI is cleared while doing so. A box whose key is missing
        /// from the row keeps its previous text, and a null row leaves all three unchanged.
        /// </summary>
        private void progListCtrl_OnUpdateDims(RowData row)
        {
            _updateFromGUI = false;

            int count = 0;
            if (row != null)
            {
                string[] varCaptions = row.varCaptions.Split(new[] { "||" }, StringSplitOptions.None);

                foreach (CellData cell in row.cells)
                {
                    if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.L) && (cell.value != null) &&
                        !cell.disabled)
                    {
                        edtDimL.Text = cell.value.ToString();
                        count++;
                    }
                    else if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.H) && (cell.value != null) &&
                             !cell.disabled)
                    {
                        edtDimH.Text = cell.value.ToString();

                        count++;
                    }
                    else if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.S) && (cell.value != null) &&
                             !cell.disabled)
                    {
                        edtDimS.Text = cell.value.ToString();
                        count++;
                    }

                    // Stops early after three matches. The counter counts matches rather than
                    // distinct keys, so a repeated key also counts toward the three.
                    if (count == 3)
                        break;
                }
            }

            // Restored only at the end, so focus changes while the boxes are being filled do not
            // write values back.
            _updateFromGUI = true;

        }

        /// <summary>
        /// Same as progListCtrl_OnUpdateDims, but for the X, Y and Z offset cells and the offset
        /// boxes.
        /// </summary>
        private void progListCtrl_OnUpdateOffsets(RowData row)
        {
            _updateFromGUI = false;

            int count = 0;
            if (row != null)
            {
                string[] varCaptions = row.varCaptions.Split(new[] { "||" }, StringSplitOptions.None);

                foreach (CellData cell in row.cells)
                {
                    if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.X) && (cell.value != null) &&
                        !cell.disabled)
                    {
                        edtOfsX.Text = cell.value.ToString();
                        count++;
                    }
                    else if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.Y) && (cell.value != null) &&
                             !cell.disabled)
                    {
                        edtOfsY.Text = cell.value.ToString();

                        count++;
                    }
                    else if ((cell.column.dataType == (int)EnterQuotes.TeachKeys.Z) && (cell.value != null) &&
                             !cell.disabled)
                    {
                        edtOfsZ.Text = cell.value.ToString();
                        count++;
                    }

                    if (count == 3)
                        break;
                }
            }

            _updateFromGUI = true;

        }
        
        /// <summary>
        /// Rebuilds the grid from the row's enabled, non-null R cells. Each one gets a property
        /// whose ID and label come from the matching segment of the row's varCaptions. Unlike the
        /// dimension and offset boxes, the grid is cleared first, so a null row leaves it empty.
        /// </summary>
        private void progListCtrl_OnUpdateRVariables(RowData row)
        {
            _updateFromGUI = false;

            // BeginUpdate and EndUpdate bracket the clear and the refill, and _updateFromGUI is
            // false for the whole time, so filling in values does not trigger writes back to the
            // list.
            propertyList.BeginUpdate();
            propertyList.Clear();

            if (row != null)
            {
                Property exOptions;
                int count = 0;

                // varCaptions is split on "||". The R cells consume the segments in order, because
                // count advances only for cells that pass the filter.
                string[] varCaptions = row.varCaptions.Split(new[] { "||" }, StringSplitOptions.None);

                foreach (CellData cell in row.cells)
                {
                    if ((cell.column.dataType == (int) EnterQuotes.TeachKeys.R) && (cell.value != null) &&
                        !cell.disabled)
                    {
                        // The variable number is the text before the first '=' of the segment. For
                        // segments "5=…||7=…", the first accepted R cell gets ID 5 and the label
                        // "[R5] header", and the second gets 7. There must be at least as many
                        // segments as accepted R cells, and each number must parse as an int.
                        string varCaption = varCaptions[count].Split('=')[0];
                        exOptions = propertyList.CreateProperty(int.Parse(varCaption),
                                                                "[R" + varCaption + "] " + cell.header +
                                                                "      ", GetTypeCell(cell));

                        // The cell's own value is shown, and the colour copies kept by the
                        // wrapper's colour setters style the row.
                        exOptions.Value = cell.value;
                        exOptions.CaptionBackColor = Color.DarkGray;
                        exOptions.CaptionTextColor = Color.White;
                        exOptions.BackColor = _backColor;
                        exOptions.TextColor = _textColor;
                        count++;
                    }
                }
            }

            propertyList.EndUpdate();
            _updateFromGUI = true;

        }

        /// <summary>
        /// Runs for user edits and for the grid's own updates. The _updateFromGUI check drops the
        /// updates made during a refill. A real edit sends the property's ID, the R number, and its
        /// value to the inner control, then marks the list modified.
        /// </summary>
        private void propertyList_PropertyValueChanged(object sender, RalneVo.Controls.PropertyValueChangedEventArgs e)
        {
            if (_updateFromGUI == true)
            {
                Property prop = propertyList.GetItemByID(e.ID);
                progListCtrl.UpdateDataCell(prop.ID, (object) prop.Value);

                progListCtrl.Modified = true;
            }
        }

        /// <summary>
        /// Remembers the starting text so that LostFocus can skip writing back when nothing
        /// changed.
        /// </summary>
        private void edtVars_GotFocus(object sender, EventArgs e)
        {
            backUpValue = ((TextBox) sender).Text;
        }

        /// <summary>
        /// Enter runs the commit logic at once while focus stays in the box. The null event args
        /// are fine because the handler does not read them.
        /// </summary>
        private void edtVars_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                edtVars_LostFocus(sender, null);
        }

        /// <summary>
        /// Writes a changed edit box back to the inner list under the key that matches the box: L,
        /// H or S for dimensions, X, Y or Z for offsets. The text is passed on unparsed, and any
        /// edit that gets through then sets the modified flag.
        /// </summary>
        private void edtVars_LostFocus(object sender, EventArgs e)
        {
            TextBox edt = (TextBox) sender;
            // Ignored while the boxes are being filled from a row.
            if (!_updateFromGUI)
                return;

            // Leaving a box with the same text it had on focus writes nothing and does not mark
            // the list modified.
            if (backUpValue == ((TextBox) sender).Text)
                return;

            if (edt == edtDimL)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.L, edtDimL.Text);
            }
            else if (edt == edtDimH)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.H, edtDimH.Text);
            }
            else if (edt == edtDimS)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.S, edtDimS.Text);
            }

            else if (edt == edtOfsX)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.X, edtOfsX.Text);
            }
            else if (edt == edtOfsY)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.Y, edtOfsY.Text);
            }
            else if (edt == edtOfsZ)
            {
                progListCtrl.UpdateDataGenericCell((int)EnterQuotes.TeachKeys.Z, edtOfsZ.Text);
            }
            progListCtrl.Modified = true;
        }

        private void progListCtrl_OnRedrawingBench(BenchPosition benchPositioning)
        {
            if (OnRedrawingBench != null) OnRedrawingBench(benchPositioning);
        }

        /// <summary>
        /// The out parameter is set to null first, so the inner control gets a defined result when
        /// nobody subscribes to GetActualBenchPosition.
        /// </summary>
        private void progListCtrl_GetActualBenchPosition(out BenchPosition benchPositioning)
        {
            benchPositioning = null;
            if (GetActualBenchPosition != null) GetActualBenchPosition(out benchPositioning);
        }

        private void progListCtrl_OnSelectionChanges()
        {
            if (OnSelectionChanges != null) OnSelectionChanges();
        }

        /// <summary>
        ///   Agigorna la grid in base alle variabili della riga nel caso ci siano
        /// </summary>
        private void progListCtrl_OnSelectRow(bool child, bool list, RowData row)
        {
            // The side panel is refreshed before OnSelectRow is raised, so subscribers already see
            // the grid and boxes for the new row.
            if (_showVerticalRVars)
            {
                progListCtrl_OnUpdateRVariables(row);
                progListCtrl_OnUpdateDims(row);
                progListCtrl_OnUpdateOffsets(row);
            }

            if (OnSelectRow != null) OnSelectRow(child, list, row);
        }

        private void progListCtrl_OnSelectList(long rowPos, string listName, RowData row)
        {
            if (OnSelectList != null) OnSelectList(rowPos, listName, row);
        }

        private void progListCtrl_OnEndEditCell(long rowPos, long col)
        {
            // The inner control's position is treated as one-based here: a reported 3 reads
            // Rows[2] for the refresh and is passed on as 2. OnEndEditCell subscribers therefore
            // get a value one lower than OnBeginEditCell and OnChangeCell subscribers get.
            rowPos--;
            if (_showVerticalRVars)
            {
                // After a cell edit in the list, the grid and boxes are refilled from the same
                // row, so values edited in the list show in the side panel.
                progListCtrl_OnUpdateRVariables((RowData)progListCtrl.Rows[(int) rowPos]);
                progListCtrl_OnUpdateDims((RowData)progListCtrl.Rows[(int)rowPos]);
                progListCtrl_OnUpdateOffsets((RowData)progListCtrl.Rows[(int)rowPos]);
            }
            if (OnEndEditCell != null) OnEndEditCell(rowPos, col);
        }

        private void progListCtrl_OnBeginEditCell(long rowPos, long col)
        {
            if (OnBeginEditCell != null) OnBeginEditCell(rowPos, col);
        }

        private void progListCtrl_OnChangeCell(long rowPos, long col)
        {
            if (OnChangeCell != null) OnChangeCell(rowPos, col);
        }

        private void progListCtrl_OnChangeProgram(long rowPos, string programName)
        {
            if (OnChangeProgram != null) OnChangeProgram(rowPos, programName);
        }

        private void progListCtrl_OnModifiedFields(int field, bool field2, bool val)
        {
            if (OnModifiedFields != null) OnModifiedFields(field, field2, val);
        }

        private void progListCtrl_OnModified()
        {
            if (OnModified != null) OnModified();
        }

        /// <summary>
        /// Commits any value still being edited in the grid when it loses focus, so the change goes
        /// through PropertyValueChanged before another control acts.
        /// </summary>
        private void propertyList_Leave(object sender, EventArgs e)
        {
            propertyList.AcceptChanges();
        }

        #endregion

        #region Resizing VerticalControl
        /// <summary>
        /// Re-runs the offset layout each time the panel's size changes, so the pairs stack or move
        /// into columns to suit the new height.
        /// </summary>
        private void tabControlPanelOfs_Resize(object sender, EventArgs e)
        {
            ResizeVerticalControlOfs();
        }

        /// <summary>
        /// Same for the dimensions panel, with its lower fit thresholds because its images are
        /// shorter.
        /// </summary>
        private void tabControlPanelDims_Resize(object sender, EventArgs e)
        {
            ResizeVerticalControlDims();
        }

        #endregion

        #endregion


    }
}
