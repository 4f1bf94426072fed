/*
 * A custom-painted list control that keeps rows in ArrayLists, tracks selection and an active
 * cell, and edits cells through a TextBox and a ComboBox it hides and overlays itself. Every event
 * stores its subscribers in a private delegate field through explicit add/remove accessors, and
 * the private fields hold what the properties read and write. The static properties are shared by
 * every instance, and at run time the two language objects must be assigned before any instance is
 * built. The constructor builds the shared open-file dialog only once, sets up the editors,
 * scrollbars and drawing styles, and loads configuration. Dispose writes the column widths back to
 * the registry before releasing components.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Timers;
using System.Text;
using System.Threading;

using RalneVo.ClassLibraries;

using RalneVo.WorkBed.v2;
using RalneVo.PreviewInterface.v2;

namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Summary description for ProgList.
	/// </summary>
	[ToolboxBitmap(typeof(Bitmap))]

	public partial class ProgListCtrl : System.Windows.Forms.UserControl
	{
		#region Constant

		/// <summary>
		/// Two runs of six consecutive codes, 0–5 and 6–11. The second run starts where the first
		/// ends, so no value repeats across the twelve.
		/// </summary>
		private const short AREA_N = 0;
		private const short AREA_M = 1;
		private const short AREA_S = 2;
		private const short AREA_A = 3;
		private const short AREA_T = 4;
		private const short AREA_R = 5;

		private const short AREA_N1 = 6;
		private const short AREA_M1 = 7;
		private const short AREA_S1 = 8;
		private const short AREA_A1 = 9;
		private const short AREA_T1 = 10;
		private const short AREA_R1 = 11;

		/// <summary>
		/// At 100, this offset lies well above the highest area code, which is 11.
		/// </summary>
		private const short OFFSET_FICTFIELDS = 100;
		const int MIN_HEADER_WIDTH = 80;
		#endregion

		#region Private Variables
		/// <summary>
		/// Rows hands out this list itself, not a copy, so callers change the control's own data
		/// through it.
		/// </summary>
		private ArrayList _rows = new ArrayList();
		/// <summary>
		/// RowCount counts this list, and StartRow indexes into it with a one-based position.
		/// </summary>
		private ArrayList _level1Rows = new ArrayList();
		/// <summary>
		/// Holds RowData objects in the order they were selected. SelectedRows turns them into
		/// plain indexes and drops the child rows.
		/// </summary>
		private ArrayList _selectedRows = new ArrayList();
		private ArrayList _executionsList = new ArrayList();
		private List<ColumnWidthInfo> _columnsWidth = new List<ColumnWidthInfo>();
		private ArrayList _clipRows = new ArrayList();

		/// <summary>
		/// These delegate fields back the events below. An accessor adds a subscriber with
		/// Delegate.Combine and takes one out with Delegate.Remove, and a field is null while it
		/// has no subscribers.
		/// </summary>
		private ReadOnlyEventHandler readOnlyChangedHandler;
		private CellData _lastCellActivated;
		private BenchPosition _benchDataPosition;
		/// <summary>
		/// The BenchData setter turns this on whatever value it is given, null included, and
		/// nothing in this file turns it off.
		/// </summary>
		bool _hasBanchData;

		/// <summary>
		/// While this is true, the Modified setter still stores the new value but does not raise
		/// OnModified.
		/// </summary>
		bool _lockNotify;
		string _fieldValueBackUp = string.Empty;
		bool _flagS;
		bool _flagA;
		bool _flagT;
		bool _flagR;
		bool _flagS2;
		bool _flagA2;
		bool _flagT2;
		bool _flagR2;
		List<int> _machinesInEnd = new List<int>();
		private OnUpdateVariablesEventHandler updateRVariablesHandler;
		private OnUpdateVariablesEventHandler updateVariablesHandler;
		private OnUpdateVariablesEventHandler updateOffsetsHandler;
		/// <summary>
		/// The constructor subtracts the selector and splitter widths, together with _fixedWidth,
		/// from the control width to size the horizontal scrollbar. Dispose saves _selectorWidth to
		/// the registry.
		/// </summary>
		private	 int	_childTreeWidth		= 20;
		private	 int	_selectorWidth			= 80;
		private	 int	_splitterWidth		= 3;
		private OnModifiedEventHandler modifiedHandler;
		private OnModifiedFieldsEventHandler modifiedFieldsHandler;
		private OnChangeProgramEventHandler changeProgramHandler;
		private OnChangeCellEventHandler cellChanged;
		private OnChangeCellEventHandler beginEditCellHandler;
		private OnChangeCellEventHandler endEditCellHandler;
		private OnSelectListEventHandler selectListHandler;
		private OnSelectRowEventHandler selectRowHandler;
		private OnSelectionChangesEventHandler selectionChangesHandler;

		FieldSelector.v2.FieldSelector fieldSelector;
		ColumnWidthInfo _changingCol;
		Boolean _changingSelector;
		bool _redraw;
		private bool _clear;
		private bool _F2KeyPressed;
		private bool _doubleClick;
		private int _fieldTagBackUp;
		private bool _mirrorValueBackUp;

		private bool	_multiModule		= false;
		private GetActualBenchPositionEventHandler actualBenchPositionRequested;
		private OnRedrawingBenchEventHandler redrawingBenchHandler;

		/// <summary>
		/// This field has no initializer, so it is 0 when the constructor sizes the horizontal
		/// scrollbar.
		/// </summary>
		private int _fixedWidth;

		/// <summary>
		/// Plain storage for the matching public properties. Nothing in this file checks their
		/// ranges.
		/// </summary>
		private double thicknessLow = 0.0;
		private double thicknessHigh = 0.0;
		private double thicknessStep = 0.0;

		private double _thicknessSpoilBoardLeft = 0.0;
		private double _thicknessSpoilBoardRight = 0.0;
		private double _thicknessPodsOnSpoilBoard = 0.0;

		private bool _enabledPodsSpoilBoard = false;
		private bool _enabledSpoilBoardLeft = false;
		private bool _enabledSpoilBoardRight = false;

		private int _drawIndex;
		private int _firstVisibleCol;
		private int _firstVisRow;
		private int _lastVisRow;
		private long _executionRow = 0;
		private long _mxListerRow = 0;
		private bool _listInStart = false;

		private bool _readOnly = false;
		private RowData _activeRowData = null;
		private int _internalExeRow = -1;

		private bool _lockPrograms = false;
		private RowData _exeRow = null;

		private bool _modified = false;
		private bool _loadRow = false;

		private bool _showFieldForm;
		private FieldSelector.v2.FieldSelector.FieldsType _fieldType;
		private bool _benchEnabled;

		/// <summary>
		/// Static, so one dialog serves every instance. The constructor builds it only while it is
		/// still null, which means only the first instance pays for creating the folder and loading
		/// the bitmaps.
		/// </summary>
		private static OpenFileDialog _openList;

		private IContainer components;

		private ImageList imageList1;
		private ImageList imageList2;
		private ImageList imageList3;

		private	ToolTip					toolTip				= new ToolTip();

		private Hashtable _alredyAnsweredFile = new Hashtable();
		private string _fileName = "";

		/// <summary>
		/// Builds the shared dialog so it filters for .xmlst files and opens in the MODELS
		/// subfolder of PrinefenIni.GetDirList(). The folder is created if it is missing. The
		/// method also loads the two pod bitmaps from the control's resources.
		/// </summary>
		private void InitializeStaticComponent() 
		{
			_openList = new OpenFileDialog();

			// The filter string is a series of description|pattern pairs, so this gives two
			// choices: list files and all files.
			_openList.Filter = "List file (*.xmlst)|*.xmlst|All files (*.*)|*.*";
			_openList.InitialDirectory = Path.Combine(RalneVo.ClassLibraries.PrinefenIni.GetDirList(), "MODELS");
			// Assigning InitialDirectory only stores a path string, so it can come before this
			// existence check. The check creates the folder that the dialog will open in.
			if(!Directory.Exists(Path.Combine(RalneVo.ClassLibraries.PrinefenIni.GetDirList(), "MODELS")))
				Directory.CreateDirectory(Path.Combine(RalneVo.ClassLibraries.PrinefenIni.GetDirList(), "MODELS"));

			// The resource manager reads the resources tied to ProgListCtrl. GetObject returns
			// null for a missing name, and a cast of null to Bitmap gives null, not an exception.
			System.ComponentModel.ComponentResourceManager rm = new System.ComponentModel.ComponentResourceManager(typeof(ProgListCtrl));
			_podOff = (Bitmap)rm.GetObject("PodOff");
			_podOn = (Bitmap)rm.GetObject("PodOn");
		}

		#endregion

		private System.Windows.Forms.ImageList imgList_20;

		/// <summary>
		/// The active row and column start at -1, which lies outside any zero-based index.
		/// ActiveRow returns _activeRow unchanged.
		/// </summary>
		private int		_activeRow			= -1;
		private int		_activeCol			= -1;
		private int		_initialRow			= -1;
		/// <summary>
		/// The default height in pixels. The ListFont setter recomputes it, and the constructor
		/// uses it to place and size the vertical scrollbar.
		/// </summary>
		private int			_rowHeigth		= 19;
		private FilesLocker _filesLocker = new FilesLocker();
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar hScrollBar1;
		/// <summary>
		/// Both editors start hidden and are added as child controls in the constructor, together
		/// with their key and focus handlers.
		/// </summary>
		TextBox _editorTB = new TextBox();
		ComboBox _editorCB = new ComboBox();
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar vScrollBar1;

		#region Attributi
		/// <summary>
		/// The ListRepetitions setter copies its value into _listRepetitionsCurrent as well, so
		/// setting the total also resets the current count.
		/// </summary>
		long	_listRepetitions		= 1;
		long	_listRepetitionsCurrent	= 1;
		string	_criterion				= "";

		string	_cornerString			= "";

		/// <summary>
		/// _startRow is one-based, matching the StartRow setter, and _endRow starts at -1.
		/// </summary>
		long	_startRow				= 1;
		long	_endRow					= -1;

		bool	_enabledGraphics		= true;

		int	_treeWidth				= 16;

		/// <summary>
		/// The interval is 1000 ms. A System.Timers.Timer raises Elapsed on a thread-pool thread,
		/// so the handler runs off the UI thread. The constructor sets AutoReset and attaches the
		/// handler but does not start the timer.
		/// </summary>
		System.Timers.Timer _timer = new System.Timers.Timer(1000);

		/// <summary>
		/// The default list font. _rowHeigth is not recalculated from it until ListFont is
		/// assigned.
		/// </summary>
		System.Drawing.Font _ListFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
		Color	_bkColor;
		Color	_bkColorLevel2;
		Color	_bkColorExecution;
		Color	_bkColorSelection;
		Color	_bkColorListRow;

		Color	_textColor;
		Color	_textColorLevel2;
		Color	_textColorExecution;
		Color	_textColorSelection;
		Color	_textColorListRow;

		#endregion

		#region Events

		/// <summary>
		/// OnReadOnlyChanged EventHandler declaration
		/// </summary>
		internal delegate	void ReadOnlyEventHandler(bool readOnly);

		/// <summary>
		/// OnReadOnlyChanged event declaration
		/// </summary>
		internal event ReadOnlyEventHandler OnReadOnlyChanged
		{
			// Delegate.Combine with a null field simply returns the new handler, and removing the
			// last handler sets the field back to null. Every accessor pair below follows this
			// pattern.
			add
			{
				readOnlyChangedHandler =(ReadOnlyEventHandler)Delegate.Combine(readOnlyChangedHandler,value);
			}
			remove
			{
				readOnlyChangedHandler =(ReadOnlyEventHandler)Delegate.Remove(readOnlyChangedHandler,value);
			}
		}

		/// <summary>
		/// One signature serves the three events OnUpdateRVariables, OnUpdateDims and
		/// OnUpdateOffsets, and each event keeps its own backing field.
		/// </summary>
		internal delegate	void OnUpdateVariablesEventHandler(RowData row);

		internal event	OnUpdateVariablesEventHandler OnUpdateRVariables
		{
			add
			{
				updateRVariablesHandler =(OnUpdateVariablesEventHandler)Delegate.Combine(updateRVariablesHandler,value);
			}
			remove
			{
				updateRVariablesHandler =(OnUpdateVariablesEventHandler)Delegate.Remove(updateRVariablesHandler,value);
			}
		}

		internal event	OnUpdateVariablesEventHandler OnUpdateDims
		{
			add
			{
				updateVariablesHandler =(OnUpdateVariablesEventHandler)Delegate.Combine(updateVariablesHandler,value);
			}
			remove
			{
				updateVariablesHandler =(OnUpdateVariablesEventHandler)Delegate.Remove(updateVariablesHandler,value);
			}
		}

		internal event	OnUpdateVariablesEventHandler OnUpdateOffsets
		{
			add
			{
				updateOffsetsHandler =(OnUpdateVariablesEventHandler)Delegate.Combine(updateOffsetsHandler,value);
			}
			remove
			{
				updateOffsetsHandler =(OnUpdateVariablesEventHandler)Delegate.Remove(updateOffsetsHandler,value);
			}
		}

		public delegate void OnModifiedEventHandler();

		public event OnModifiedEventHandler OnModified
		{
			add
			{
				modifiedHandler =(OnModifiedEventHandler)Delegate.Combine(modifiedHandler,value);
			}
			remove
			{
				modifiedHandler =(OnModifiedEventHandler)Delegate.Remove(modifiedHandler,value);
			}
		}

		public delegate void OnModifiedFieldsEventHandler(int field, bool field2, bool val);

		public event OnModifiedFieldsEventHandler OnModifiedFields
		{
			add
			{
				modifiedFieldsHandler =(OnModifiedFieldsEventHandler)Delegate.Combine(modifiedFieldsHandler,value);
			}
			remove
			{
				modifiedFieldsHandler =(OnModifiedFieldsEventHandler)Delegate.Remove(modifiedFieldsHandler,value);
			}
		}


		public delegate void OnChangeProgramEventHandler(long rowPos, string programName);

		public event OnChangeProgramEventHandler OnChangeProgram
		{
			add
			{
				changeProgramHandler =(OnChangeProgramEventHandler)Delegate.Combine(changeProgramHandler,value);
			}
			remove
			{
				changeProgramHandler =(OnChangeProgramEventHandler)Delegate.Remove(changeProgramHandler,value);
			}
		}


		public delegate void OnChangeCellEventHandler(long rowPos, long col);

		public event OnChangeCellEventHandler OnChangeCell
		{
			add
			{
				cellChanged =(OnChangeCellEventHandler)Delegate.Combine(cellChanged,value);
			}
			remove
			{
				cellChanged =(OnChangeCellEventHandler)Delegate.Remove(cellChanged,value);
			}
		}


		public event OnChangeCellEventHandler OnBeginEditCell
		{
			add
			{
				beginEditCellHandler =(OnChangeCellEventHandler)Delegate.Combine(beginEditCellHandler,value);
			}
			remove
			{
				beginEditCellHandler =(OnChangeCellEventHandler)Delegate.Remove(beginEditCellHandler,value);
			}
		}

		public event OnChangeCellEventHandler OnEndEditCell
		{
			add
			{
				endEditCellHandler =(OnChangeCellEventHandler)Delegate.Combine(endEditCellHandler,value);
			}
			remove
			{
				endEditCellHandler =(OnChangeCellEventHandler)Delegate.Remove(endEditCellHandler,value);
			}
		}

		public delegate void OnSelectListEventHandler(long rowPos, string listName, RowData row);

		public event OnSelectListEventHandler OnSelectList
		{
			add
			{
				selectListHandler =(OnSelectListEventHandler)Delegate.Combine(selectListHandler,value);
			}
			remove
			{
				selectListHandler =(OnSelectListEventHandler)Delegate.Remove(selectListHandler,value);
			}
		}

		public delegate void OnSelectRowEventHandler(bool child, bool list, RowData row);

		public event OnSelectRowEventHandler OnSelectRow
		{
			add
			{
				selectRowHandler =(OnSelectRowEventHandler)Delegate.Combine(selectRowHandler,value);
			}
			remove
			{
				selectRowHandler =(OnSelectRowEventHandler)Delegate.Remove(selectRowHandler,value);
			}
		}

		public delegate void OnSelectionChangesEventHandler();

		public event OnSelectionChangesEventHandler OnSelectionChanges
		{
			add
			{
				selectionChangesHandler =(OnSelectionChangesEventHandler)Delegate.Combine(selectionChangesHandler,value);
			}
			remove
			{
				selectionChangesHandler =(OnSelectionChangesEventHandler)Delegate.Remove(selectionChangesHandler,value);
			}
		}

		/// <summary>
		/// The handler fills in the BenchPosition through the out parameter. If several handlers
		/// are subscribed, the caller gets the value written by the last one invoked.
		/// </summary>
		public delegate void GetActualBenchPositionEventHandler(out RalneVo.WorkBed.v2.BenchPosition benchPositioning);

		public event GetActualBenchPositionEventHandler GetActualBenchPosition
		{
			add 
			{
				actualBenchPositionRequested =(GetActualBenchPositionEventHandler)Delegate.Combine(actualBenchPositionRequested,value);
			}
			remove 
			{
				actualBenchPositionRequested =(GetActualBenchPositionEventHandler)Delegate.Remove(actualBenchPositionRequested,value);
			}
		}

		public delegate void OnRedrawingBenchEventHandler(RalneVo.WorkBed.v2.BenchPosition benchPositioning);

		public event OnRedrawingBenchEventHandler OnRedrawingBench
		{
			add 
			{
				redrawingBenchHandler =(OnRedrawingBenchEventHandler)Delegate.Combine(redrawingBenchHandler,value);
			}
			remove 
			{
				redrawingBenchHandler =(OnRedrawingBenchEventHandler)Delegate.Remove(redrawingBenchHandler,value);
			}
		}
		#endregion

		#region Proprieta'
		/// <summary>
		///Per bloccare temporaneamente la notifica 
		/// </summary>
		public bool LockNotify
		{
			// The Modified setter checks this flag before it raises OnModified.
			set
			{
				_lockNotify = value;
			}
			get
			{
				return _lockNotify;
			}
		}

		public bool MultiModule
		{
			get
			{
				return _multiModule;
			}
			set
			{
				_multiModule = value;
			}
		}

		/// <summary>
		/// Static and write-only, so the value applies to every instance at once.
		/// </summary>
		public static bool GetLastDirectoryProgram
		{
			set
			{
				_getLastDirectoryProgram = value;
			}
		}


		List<string> _devicesToSave = new List<string>();

		public List<string> DevicesToSave
		{
			get
			{
				return _devicesToSave;
			}
			set
			{
				_devicesToSave = value;
			}
		}

		/// <summary>
		/// Besides storing the flag, the setter copies it into the static ColumnData.ShowVar, so
		/// the column definitions see the same setting.
		/// </summary>
		public static bool ShowVariablesCol
		{
			set
			{
				_bShowVariableColumn = value;
				ColumnData.ShowVar = value;
			}
		}

		public static string ApplicationRegistryName
		{
			get
			{
				return _applicationRegistryName;
			}
			set
			{
				_applicationRegistryName = value;
			}
		}
		/// <summary>
		/// Restituisce l'altezza in pixel di una riga
		/// </summary>
		public int RowHeigth
		{
			get
			{
				return _rowHeigth;
			}
		}

		/// <summary>
		/// Imposta il font da utilizzare per la lista
		/// </summary>
		public Font ListFont
		{
			// Row height follows the font. The setter measures a sample of upper-case, lower-case
			// and accented letters with GenericTypographic and adds 3 pixels, so a measured height
			// of 13.6 gives 13 + 3 = 16. If the combo's PreferredHeight is greater, for example
			// 21, the row height becomes 21 so the editor fits inside a row.
			set
			{
				_ListFont = value;

				// Quando si cambia font occorre aggiornare la grandezza delle righe
				SizeF s;
				using(Graphics g = this.CreateGraphics())
				{
					string measureString = "qwertyuiopasdfghjklzxcvbnmèéòçà§ù€QWERTYUIOPASDFGHJKLZXCVBNM";
					s = g.MeasureString(measureString, _ListFont, Int32.MaxValue, StringFormat.GenericTypographic);
				}
				_rowHeigth = (int)s.Height + 3;
				// Both editors take the list font here, which replaces the Verdana font the
				// constructor gave the combo.
				_editorTB.Font = _ListFont;
				_editorCB.Font = _ListFont;
				if(_editorCB.PreferredHeight > _rowHeigth)
					_rowHeigth = _editorCB.PreferredHeight;
			}
			get
			{
				return _ListFont;
			}
		}
		#endregion

		#region Programmabilità

		/// <summary>
		/// Specifica il filtro di ricerca quando si vuole aprire un file.
		/// </summary>
		public string  Criterion		
		{ 
			get
			{
				return _criterion;
			}
			set
			{
				_criterion = value;
			}
		}

		public double ThicknessLow 
		{ 
			get
			{
				return thicknessLow;
			} 
			set
			{
				thicknessLow = value;
			}
		}

		public double ThicknessHigh 
		{ 
			get
			{
				return thicknessHigh;
			} 
			set
			{
				thicknessHigh = value;
			}
		}

		public double ThicknessStep 
		{ 
			get
			{
				return thicknessStep;
			} 
			set
			{
				thicknessStep = value;
			}
		}

		public double ThicknessSpoilBoardLeft 
		{ 
			get
			{
				return _thicknessSpoilBoardLeft;
			} 
			set
			{
				_thicknessSpoilBoardLeft = value;
			}
		}

		public double ThicknessSpoilBoardRight 
		{ 
			get
			{
				return _thicknessSpoilBoardRight;
			} 
			set
			{
				_thicknessSpoilBoardRight = value;
			}
		}

		public double ThicknessPodsOnSpoilBoard 
		{ 
			get
			{
				return _thicknessPodsOnSpoilBoard;
			} 
			set
			{
				_thicknessPodsOnSpoilBoard = value;
			}
		}

		public bool EnabledPodsSpoilBoard 
		{ 
			get
			{
				return _enabledPodsSpoilBoard;
			} 
			set
			{
				_enabledPodsSpoilBoard = value;
			}
		}

		public bool EnabledSpoilBoardLeft 
		{ 
			get
			{
				return _enabledSpoilBoardLeft;
			} 
			set
			{
				_enabledSpoilBoardLeft = value;
			}
		}

		public bool EnabledSpoilBoardRight 
		{ 
			get
			{
				return _enabledSpoilBoardRight;
			} 
			set
			{
				_enabledSpoilBoardRight = value;
			}
		}

		public bool BenchEnabled 
		{ 
			get
			{
				return _benchEnabled;
			} 
			set
			{
				_benchEnabled = value;
			}
		}
		public bool HasBanchData
		{
			get
			{
				return _hasBanchData;
			}
		}
		/// <summary>
		/// Assigning anything here also sets _hasBanchData, and HasBanchData then reports it.
		/// </summary>
		public BenchPosition BenchData 
		{
			get
			{
				return _benchDataPosition;
			}
			set 
			{
				_hasBanchData		= true;
				_benchDataPosition	= value;
			}
		}

		public ArrayList Rows
		{
			get
			{
				return _rows;
			}
		}
		#endregion

		#region MultiLanguage
		public static RalneVo.ClassLibraries.PrinefenLanguage ListLanguage 
		{
			get
			{
				return _lang;
			} 
			set 
			{
				_lang = value;
			}
		}

		public static RalneVo.ClassLibraries.PrinefenLanguage CncBoardLanguage 
		{
			get
			{
				return _cncboardLang;
			} 
			set 
			{
				_cncboardLang = value;
			}
		}
		#endregion

		public static bool EnabledBanchMenu
		{
			get
			{
				return _enabledBanchMenu;
			}
			set
			{
				_enabledBanchMenu = value;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}

		#region Background Color Propierty


		public Color BkColor
		{
			set
			{
				this._bkColor = value;
			}
			get
			{
				return this._bkColor;
			}
		}
        
		public Color BkColorLevel2
		{
			set
			{
				this._bkColorLevel2 = value;
			}
			get
			{
				return this._bkColorLevel2;
			}
		}
        
		public Color BkColorExecution
		{
			set
			{
				this._bkColorExecution = value;
			}
			get
			{
				return this._bkColorExecution;
			}
		}

		public Color BkColorSelection
		{
			set
			{
				this._bkColorSelection = value;
			}
			get
			{
				return this._bkColorSelection;
			}
		}

		public Color BkColorListRow
		{
			set
			{
				this._bkColorListRow = value;
			}
			get
			{
				return this._bkColorListRow;
			}
		}
		#endregion


		#region Text Color Propierty
		public Color TextColor
		{
			set
			{
				this._textColor = value;
			}
			get
			{
				return this._textColor;
			}
		}
        
		public Color TextColorLevel2
		{
			set
			{
				this._textColorLevel2 = value;
			}
			get
			{
				return this._textColorLevel2;
			}
		}
        
		public Color TextColorExecution
		{
			set
			{
				this._textColorExecution = value;
			}
			get
			{
				return this._textColorExecution;
			}
		}

		public Color TextColorSelection
		{
			set
			{
				this._textColorSelection = value;
			}
			get
			{
				return this._textColorSelection;
			}
		}

		public Color TextColorListRow
		{
			set
			{
				this._textColorListRow = value;
			}
			get
			{
				return this._textColorListRow;
			}
		}
		#endregion

		#region Data Propierty

		public string CornerString
		{
			set
			{
				_cornerString = value;
			}
			get
			{
				return _cornerString;
			}
		}
		public long ExecutionRow
		{
			get
			{
				return _executionRow;
			}
		}

		public long ListRepetitions
		{
			set
			{
				// A new total resets the current count to the same value.
				_listRepetitions = value;
				_listRepetitionsCurrent = _listRepetitions;
			}
			get
			{
				return _listRepetitions;
			}
		}


		public long RowCount
		{
			get
			{
				return _level1Rows.Count;
			}
		}


		public long ListRepetitionsCurrent
		{
			get
			{
				return _listRepetitionsCurrent;
			}
		}

		/// <summary>
		/// Not cached: every read calls CountExeList again.
		/// </summary>
		public int ExeRowCount
		{
			get
			{
				return CountExeList();
			}
		}

		public long ColCount
		{
			get
			{
				return ColumnData.ColumnsCount;
			}
		}

		public long MxListerRows
		{
			set
			{
				_mxListerRow = value;
			}
			get
			{
				return _mxListerRow;
			}
		}

		#endregion
		#region New Data Propierty
		/// <summary>
		/// Takes a one-based position. For a value from 1 to the level-1 count, the setter clears
		/// start on every level-1 row and sets it on the chosen row; with 3 rows, a value of 2
		/// flags _level1Rows[1]. A value outside that range, such as 0 or 4, is still stored, but
		/// no row flag changes.
		/// </summary>
		public long StartRow
		{
			get
			{
				return _startRow;
			}
			set
			{
				if(value > 0 &&  value <= _level1Rows.Count)
				{
					RowData uRow = (RowData)_level1Rows[(int)value - 1];
					foreach(RowData data in _level1Rows)
					{
						data.start = false;
					}

					uRow.start = true;

				}
				_startRow = value;
			}
		}

		public long EndRow
		{
			get
			{
				return _endRow;
			}
		}
		#endregion

		public int TreeWidth
		{
			set
			{
				_treeWidth = value;
			} 
			get
			{
				return _treeWidth;
			}
		}

		public bool ListInStart
		{
			get
			{
				return _listInStart;
			}
		}

		/// <summary>
		/// read only condition for List Control
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				_readOnly = value;         
			}

			get
			{
				return _readOnly;
			}
		}

		/// <summary>
		/// Mette a disposizione una propiet per attivare o disattivare i grafici
		/// </summary>
		public bool EnabledGraphics
		{
			set
			{
				// Refresh is called only when graphics are switched on. Switching them off just
				// stores the flag.
				_enabledGraphics = value;
				if(_enabledGraphics)
					this.Refresh();
			}

			get
			{
				return _enabledGraphics;
			}
		}


		#region Program modified

		public bool Modified
		{
			set
			{
				// The value is stored first. OnModified fires only when the value is true,
				// notification is not locked and a handler is subscribed. Setting false is always
				// silent.
				_modified = value;
				if(!_lockNotify)
				{
					if(value == true && modifiedHandler != null)
						modifiedHandler();
				}
			}

			get
			{
				return _modified;
			}
		}

		#endregion

		/// <summary>
		/// Restituisce PRGs selezionati come arraylist di int
		/// </summary>
		public ArrayList SelectedRows
		{
			get
			{
				// A new list is built on every read, so changes to it do not affect the selection.
				// It holds the index of each selected row that is not a child row, in selection
				// order.
				ArrayList theList = new ArrayList();
				foreach(RowData row in _selectedRows)
				{
					if(row.isChild==true)
						continue;
					theList.Add(row.index);
				}
				return theList;
			}
		}
		/// <summary>
		/// Static, so it holds one value for all instances.
		/// </summary>
		public static bool SaveDevicesInList
		{
			set
			{
				_saveDeviceInLis = value;
			}

			get
			{
				return _saveDeviceInLis;
			}
		}

		public int ActiveRow
		{
			get
			{
				return _activeRow;
			}
		}

		public bool LockPrograms
		{
			set
			{
				_lockPrograms = value;
			}
		}

		public FieldSelector.v2.FieldSelector.FieldsType FieldType
		{   
			// Each assignment builds a new FieldSelector, even when the type is the same.
			// fieldSelector stays null until this setter runs.
			set
			{
				_fieldType = value;
				fieldSelector = new FieldSelector.v2.FieldSelector(_fieldType);
			}

			get
			{
				return _fieldType;
			}
		}

		public bool ShowFieldForm 
		{
			set
			{
				_showFieldForm = value;
			}
			get
			{
				return _showFieldForm;
			}
		}

		public static IOpenFileDialogPreview OpenDialogPreview 
		{ 
			// The setter dereferences the value right away to set its InitialDirectory from
			// GetProgramPath, so it must not be given null.
			set
			{
				_openDlg = value;
				_openDlg.InitialDirectory = GetProgramPath();
			}

			get
			{
				return _openDlg;
			}
		}

		#region Private Attributes
		private System.Windows.Forms.ToolStripMenuItem mnuSetBench1;
		private System.Windows.Forms.ToolStripMenuItem mnuSetBench2;
		private System.Windows.Forms.ToolStripMenuItem mnuSetBench3;
		private System.Windows.Forms.ToolStripMenuItem mnuSetBench4;
		private System.Windows.Forms.ToolStripMenuItem mnuSetBench5;
		private System.Windows.Forms.ToolStripMenuItem mnuBench1Reset;
		private System.Windows.Forms.ToolStripMenuItem mnuBench2Reset;
		private System.Windows.Forms.ToolStripMenuItem mnuBench3Reset;
		private System.Windows.Forms.ToolStripMenuItem mnuBench4Reset;
		private System.Windows.Forms.ToolStripMenuItem mnuBench5Reset;
		private System.Windows.Forms.ContextMenuStrip benchContextMenu;


		#endregion

		#region Class
		public ProgListCtrl()
		{
			// At run time both static language objects must be assigned before construction, or
			// the constructor throws before any component is built. In the designer these checks
			// are skipped, and the license check below runs only there.
			if(LicenseManager.CurrentContext.UsageMode != LicenseUsageMode.Designtime)
			{
				if(_lang == null)
				{
					throw new Exception("ProgList Language File not assigned!!");
				}
				if(_cncboardLang == null)
				{
					throw new Exception("CncBoard Language File not assigned!!");
				}
			}
			// Only the first instance builds the shared dialog and bitmaps.
			if(_openList == null)
			{
				InitializeStaticComponent();
			}
			// vScrollBar1 and hScrollBar1 have no initializer, so the scrollbar setup further down
			// relies on this call having run first.
			InitializeComponent();
			if(LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime)
			{
				PrinefenLicense.Validate("RalneVo.ProgList.v2");
				
			}

			// The timer repeats once it is started, but nothing in the constructor starts it.
			_timer.AutoReset = true; 
			_timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

			_editorTB.Visible = false;
			_editorTB.BorderStyle = BorderStyle.None;
			_editorTB.AutoSize = false;
			_editorTB.LostFocus += new EventHandler(editorTB_LostFocus);
			_editorCB.DropDownStyle = ComboBoxStyle.DropDownList;
			// This font lasts only until ListFont is assigned, which gives both editors the list
			// font.
			_editorCB.Font = new Font("Verdana", 6.75f,
				FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			_editorCB.Visible = false;
			this.Controls.Add(_editorTB);
			this.Controls.Add(_editorCB);
			// Aggiungo evento KeyDown

			_editorTB.KeyDown += new KeyEventHandler(editorTB_KeyDown);
			_editorCB.KeyDown += new KeyEventHandler(editorCB_KeyDown);
			_editorCB.SelectionChangeCommitted += new EventHandler(editorCB_SelectionChangeCommitted);
			_editorCB.LostFocus += new EventHandler(editorCB_LostFocus);

			// Imposta VScrollBar
			vScrollBar1.Top = _rowHeigth;
			// The vertical bar sits below a header of one row height. LargeChange is the number of
			// whole rows that fit: a height of 200 with a 17-pixel horizontal bar gives (200 - 17)
			// / 19 = 9.
			vScrollBar1.Height = this.Height - _rowHeigth;
			vScrollBar1.Visible = false;
			vScrollBar1.Minimum = 0;
			vScrollBar1.SmallChange = 1;
			vScrollBar1.LargeChange = (this.Height - hScrollBar1.Height) / _rowHeigth;

			// Imposta HScrollBar
			hScrollBar1.Visible = false;
			hScrollBar1.Minimum = 0;
			hScrollBar1.Top = this.Height - hScrollBar1.Height;
			hScrollBar1.Left = 0;
			// The horizontal bar spans the width left over after the fixed, selector and splitter
			// widths. At a width of 500 that is 500 - (0 + 80 + 3) = 417.
			hScrollBar1.Width = this.Width - (_fixedWidth+_selectorWidth+_splitterWidth);
			hScrollBar1.SmallChange = 1;
			hScrollBar1.LargeChange = 1;

			// With double buffering, all painting in WM_PAINT and user painting, the control draws
			// itself in one buffered pass without a separate background erase. ResizeRedraw
			// repaints the whole control after every resize.
			this.SetStyle( ControlStyles.DoubleBuffer, true);
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle( ControlStyles.UserPaint, true);
			this.SetStyle( ControlStyles.ResizeRedraw, true);
			LoadConfiguration();
			CreateBenchPopupMenu();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// This call runs before the disposing check, so the selector width and column widths
			// are written to the registry on every Dispose call, whether or not disposing is true.
			ColumnData.WriteColWidthToReg(_applicationRegistryName, 
				this._selectorWidth, 
				this._columnsWidth);
			// components is null when the designer created no components, so the null check keeps
			// this call from failing.
			if( disposing && components != null )
				components.Dispose();
			
			base.Dispose( disposing );
		}	
		#endregion		

	}
}
