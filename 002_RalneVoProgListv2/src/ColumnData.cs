/*
 * Loads the program-list column layout from an XML configuration file into static state shared by
 * the whole list. LoadXmlConfigurationFile resets that state, builds one ColumnData per column
 * element with the private constructor, and passes each to ProcessDataColumn. That method checks
 * its order and uniqueness, records its position by data type, builds combo items, and adds up
 * widths. ListLanguage must be set before loading, and FictitiusFields and ShowVar must be set
 * before loading to take effect. ReadColWidthFromReg then replaces widths from the current user's
 * registry and recomputes the sums, and WriteColWidthToReg stores them.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using RalneVo.ClassLibraries;
using RalneVo.Share.v2;
using RalneVo.FictitiousFields.v2;
using DevComponents.DotNetBar;

namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Summary description for Column.
	/// </summary>
	public class ColumnData
	{
		/// <summary>
		/// Read only while columns are processed: when false, variable columns are still added to
		/// Columns, but their width is left out of TotalColumnsWidth and they are counted in
		/// ExcludeColumnsCount.
		/// </summary>
		private static bool _bShowVar = true;
		public static bool ShowVar
		{
			set {_bShowVar = value;}
		}
		
		private string _caption;
		public string def = "";
		public string name;
		
		/// <summary>
		/// Taken from the Width element divided by ten with integer division, so 125 gives 12.
		/// ReadColWidthFromReg overwrites it from the registry.
		/// </summary>
		public int defaultWidth;
		/// <summary>
		/// One of the dtt codes below; it is the key for _colPosInfo and SetColKey.
		/// </summary>
		public int dataType;
		/// <summary>
		/// Text of the Format element; CellData copies it as its type name and switches on it.
		/// </summary>
		public string colType;
		/// <summary>
		/// Set by Locked; every fixed column must come before the first non-fixed one.
		/// </summary>
		public bool fix;
		public bool protect;
		public bool hidden;
		public bool saveToFile = true;
		public bool loadFromFile = true;
		/// <summary>
		/// From MxListerColumn; the largest non-zero value among visible columns becomes
		/// MxListerColumns.
		/// </summary>
		public int position;
		/// <summary>
		/// msgStart and msgCount name a range of language messages: msgStart 10 with msgCount 3
		/// gives messages 10, 11 and 12 as combo items.
		/// </summary>
		public int msgCount;
		public int msgStart;
		public int decimals; 
		/// <summary>
		/// The value of nextIndex when the DataType element was read; it stays null if the element
		/// is absent.
		/// </summary>
		public string key;
		
		private static int _columnExcludeCount = 0;
		/// <summary>
		/// Becomes true once a non-fixed column is added, after which a fixed column makes loading
		/// fail.
		/// </summary>
		public static bool _normalColFound = false;
		public string Caption
		{
			get {return _caption;}
		}

		/// <summary>
		/// For the dttType column this is the same list object as _fieldsText, not a copy.
		/// </summary>
		private List<string> _items;
		public string[] ComboItems
		{
			// Builds a new array on each call; null when the column had no message range.
			get 
			{
				if (_items != null)
				{
					return _items.ToArray();
				}

				return null;
			}
		}

		#region Costanti colonne
		/// <summary>
		/// Codes that a column's DataType element can carry. SetColKey maps several of them to the
		/// ...ColKey fields, and the others are only found through FindColPosition.
		/// </summary>
		public const int dttFileName = 161;
		public const int dttFileComment = 162;
		public const int dttFileUnit = 163;
		
		public const int dttRepeater = 164;
		public const int dttEnable = 165;
		public const int dttStatus = 166;
		public const int dttLength = 168;
		public const int dttHeight = 169;
		public const int dttDepth = 170;

 	    public const int dttType = 171;
		/// <summary>
		/// May appear in many columns: each occurrence is appended to _varPosition instead of
		/// _colPosInfo, so the duplicate check does not apply to it, and CellData marks these cells
		/// disabled.
		/// </summary>
		public const int dttVariable = 172;
		public const int dttMod0 = 173;
		public const int dttMod1 = 174;
		public const int dttMod2 = 175;
		public const int dttMod3 = 176;
		public const int dttMod4 = 177;
		public const int dttMod5 = 178;
		public const int dttMod6 = 179;
		public const int dttMod7 = 180;

		/// <summary>
		/// Only dttTimeExe0 is recorded by SetColKey, as TimerColKey.
		/// </summary>
		public const int dttTimeExe0 = 223;
		public const int dttTimeExe1 = 224;
		public const int dttTimeExe2 = 225;
		public const int dttTimeExe3 = 226;
		public const int dttTimeExe4 = 227;
		public const int dttTimeExe5 = 228;
		public const int dttTimeExe6 = 229;
		public const int dttTimeExe7 = 230;

		public const int dttOffPezzoX = 277;
		public const int dttOffPezzoY = 278;
		public const int dttOffPezzoZ = 279;
		public const int dttTandem = 280;
		public const int dttDraw = 281;
		public const int dttStack = 282;
		public const int dttParametricMeasure = 283;
		public const int dttMirror = 284;
		public const int dttFieldReduction = 285;
		public const int dttRotationPiece = 286;
		public const int dttMirrorY = 287;
		public const int dttExecuted = 288;

		public const int dttVariableV0 = 301;
		public const int dttVariableV1 = 302;
		public const int dttVariableV2 = 303;
		public const int dttVariableV3 = 304;
		public const int dttVariableV4 = 305;
		public const int dttVariableV5 = 306;
		public const int dttVariableV6 = 307;
		public const int dttVariableV7 = 308;

		public const int dttStatusMachine1 = 401;
		public const int dttStatusMachine2 = 402;
		public const int dttStatusMachine3 = 403;
		public const int dttStatusMachine4 = 404;
		public const int dttStatusMachine5 = 405;
		public const int dttStatusMachine6 = 406;
		public const int dttStatusMachine7 = 407;
		public const int dttStatusMachine8 = 408;
		public const int dttStatusMachine9 = 409;
		public const int dttStatusMachine10 = 410;
		public const int dttStatusMachine11 = 411;
		public const int dttStatusMachine12 = 412;
		public const int dttStatusMachine13 = 413;
		public const int dttStatusMachine14 = 414;
		public const int dttStatusMachine15 = 415;
		public const int dttStatusMachine16 = 416;
		public const int dttStatusMachine17 = 417;
		public const int dttStatusMachine18 = 418;
		public const int dttStatusMachine19 = 419;
		public const int dttStatusMachine20 = 420;
		public const int dttStatusMachine21 = 421;
		public const int dttStatusMachine22 = 422;
		public const int dttStatusMachine23 = 423;
		public const int dttStatusMachine24 = 424;
		public const int dttStatusMachine25 = 425;
		public const int dttStatusMachine26 = 426;
		public const int dttStatusMachine27 = 427;
		public const int dttStatusMachine28 = 428;
		public const int dttStatusMachine29 = 429;
		public const int dttStatusMachine30 = 430;
		public const int dttStatusMachine31 = 431;
		public const int dttStatusMachine32 = 432;

		public const int dttHookOpt = 600;

		/// <summary>
		/// Data types of the columns that a row writes and reads (list rows keep the file-name, repetition,
		/// enable and draw columns; the six list dimensions are the sizes and the piece offsets)
		/// </summary>
		public enum FIELD_TYPE
		{
			/// <summary>
			/// Each member takes the numeric value of a dtt constant, so casting between FIELD_TYPE
			/// and dataType keeps the same code.
			/// </summary>
			CAM_FILE_NAME_SHORT = dttFileName,
			FILE_DESCRIPTION = dttFileComment,
			CAM_COMPILED_FILE_NAME = dttRepeater,
			CAM_COMPILED_FILE_RIGHT = dttEnable,
			LENGTH = dttLength,
			HEIGHT = dttHeight,
			DEPTH = dttDepth,
			FICTITUS_FIELD = dttType,
			CAM_VAR = dttVariable,
			STATUS_DESCRIPTION_SELLER = dttOffPezzoX,
			STATUS_DESCRIPTION_CAM = dttOffPezzoY,
			STATUS_SELLER = dttOffPezzoZ,
			CAM_COMPILED_FILE_NAME_SHORT = dttDraw
		}

		#endregion

		/// <summary>
		/// Kept only so that the error messages in ProcessDataColumn can name the file.
		/// </summary>
		private static string _configurationFile;
		
		/// <summary>
		/// Not reset by LoadXmlConfigurationFile, so column keys keep counting up across reloads.
		/// </summary>
		public static int nextIndex; 
		private static int _mxListerCol = 0;

		/// <summary>
		/// Replaced with the settings of a MirrorOptions when a dttType column with a message range
		/// is processed.
		/// </summary>
		private static bool[] _mirrorSettings = null;

		private static int _fixedColWidth = 0;
		
		private static int _totalColWidth = 0;
		
		/// <summary>
		/// Reads one column element: the Name attribute plus child elements, each of which sets one
		/// field. Any other child name throws InvalidDataException, which LoadXmlConfigurationFile
		/// replaces with its own error.
		/// </summary>
		private ColumnData(XmlNode col)
		{
			if (_lang == null)
			{
				throw new Exception("ColumnData Language File not assigned!!");
			}
			
			name = col.Attributes["Name"].Value ;
			
			foreach (XmlNode colData in col)
			{
				switch(colData.Name) 
				{
					// Each DataType element increments the shared counter, so keys follow the
					// order in which columns are read.
					case "DataType": this.key = (nextIndex++).ToString();
						this.dataType = int.Parse(colData.InnerText); break;
					case "Format": this.colType = colData.InnerText; break;
					// The heading is resolved once, in the language loaded at that moment.
					case "Heading": this._caption = _lang.GetMessage(int.Parse(colData.InnerText)); break;
					case "StartMessage": this.msgStart = int.Parse(colData.InnerText); break;
					case "nItems": this.msgCount = int.Parse(colData.InnerText); break;
					case "Width": this.defaultWidth = int.Parse(colData.InnerText)/10; break;
					// Only the exact text "1" gives true; this holds for Locked, Protected,
					// Hidden, SaveToFile and LoadFromFile.
					case "Locked": this.fix = (colData.InnerText == "1"); break;
					case "Protected": this.protect = (colData.InnerText == "1"); break;
					case "Hidden": this.hidden = (colData.InnerText == "1"); break;
					case "Decimals": this.decimals = int.Parse(colData.InnerText); break;
					case "MxListerColumn": this.position = int.Parse(colData.InnerText); break;
					case "Default": this.def	 = colData.InnerText; break;
					// Both file flags stay true when their element is absent.
					case "SaveToFile": saveToFile = (colData.InnerText == "1") ? true : false; break;
					case "LoadFromFile": loadFromFile = (colData.InnerText == "1") ? true : false; break;
					default: throw new System.IO.InvalidDataException("Unknow field in definition of column " + name);
				}
			}
		}
		
		private static TpaLanguage _lang = null;
		public static TpaLanguage ListLanguage 
		{
			get {return _lang;}
			set {_lang = value;}
		}

		public static int MxListerColumns
		{
			get {return _mxListerCol;}
		}

		/// <summary>
		/// Not cleared by LoadXmlConfigurationFile; null until a dttType column with a message
		/// range has been processed.
		/// </summary>
		private static List<string> _fieldsText = null;
	
		
		/// <summary>
		/// Visible columns in document order; hidden ones are never added, so every position in
		/// this class is an index into this list.
		/// </summary>
		private static List<ColumnData> _columns = new List<ColumnData>();
		public static List<ColumnData> Columns
		{
			get {return _columns;}
		}
		public static int ColumnsCount
		{
			get {return _columns.Count;}
		}

		private static int _fixedColCount = 0;
		public static int FixedColumnsCount
		{
			get{return _fixedColCount;}
		}

		public static int ExcludeColumnsCount
		{
			get {return _columnExcludeCount;}
		}

		private static FictitiousFields.v2.Fields _fictFields = null;
		/// <summary>
		/// Only ever set to true, and LoadXmlConfigurationFile does not reset it, so it stays true
		/// after the first load that built the field texts.
		/// </summary>
		private static bool _fieldInformationLoaded = false;
		
		public static bool FieldInformationLoaded
		{
			get {return _fieldInformationLoaded;}
		}

		public static int FixedColumnsWidth
		{
			get {return _fixedColWidth;}
		}
		public static int TotalColumnsWidth
		{
			get {return _totalColWidth;}
		}

		#region Indici colonne
		/// <summary>
		/// These fields hold positions in Columns, not data type codes; -1 means the configuration
		/// has no visible column of that type.
		/// </summary>
		private static int _fileNameColKey = -1;
		private static int _fileDescriptionColKey = -1;
		private static int _fileUnitColKey = -1;
		public static int FileNameColKey
		{
			get {return _fileNameColKey;}
		}
		public static int FileDescriptionColKey
		{
			get {return _fileDescriptionColKey;}
		}
		public static int FileUnitColKey
		{
			get {return _fileUnitColKey;}
		}

		private static int _lengthColKey = -1;
		private static int _heightColKey = -1;
		private static int _depthColKey = -1;
		public static int LengthColKey
		{
			get {return _lengthColKey;}
		}
		public static int HeightColKey
		{
			get {return _heightColKey;}
		}
		public static int DepthColKey
		{
			get {return _depthColKey;}
		}

		private static int _offsetXColKey = -1;
		private static int _offsetYColKey = -1;
		private static int _offsetZColKey = -1;
		public static int OffsetXColKey
		{
			get {return _offsetXColKey;}
		}
		public static int OffsetYColKey
		{
			get {return _offsetYColKey;}
		}
		public static int OffsetZColKey
		{
			get {return _offsetZColKey;}
		}

		/// <summary>
		/// _fieldColKey comes from dttType and _field2ColKey from dttFieldReduction.
		/// </summary>
		private static int _fieldColKey = -1;
		private static int _field2ColKey = -1;
		public static int FieldColKey
		{
			get {return _fieldColKey;}
		}
		public static int Field2ColKey
		{
			get {return _field2ColKey;}
		}

		private static int _repeaterColKey = -1;
		public static int RepeaterColKey
		{
			get {return _repeaterColKey;}
		}

		private static int _enableColKey = -1;
		public static int EnableColKey
		{
			get {return _enableColKey;}
		}

		private static int _timerColKey = -1;
		public static int TimerColKey
		{
			get {return _timerColKey;}
		}

		private static int _mirrorColKey = -1;
		public static int MirrorColKey
		{
			get {return _mirrorColKey;}
		}

		private static int _mirrorYColKey = -1;
		public static int MirrorYColKey
		{
			get {return _mirrorYColKey;}
		}

		private static int _executedColKey = -1;
		public static int ExecutedColKey
		{
			get {return _executedColKey;}
		}

		private static int _drawColKey = -1;
		public static int DrawColKey
		{
			get {return _drawColKey;}
		}

		/// <summary>
		/// Positions of the dttMod0 to dttMod7 columns, in the same order.
		/// </summary>
		private static int _mod0 = -1;
		private static int _mod1 = -1;
		private static int _mod2 = -1;
		private static int _mod3 = -1;
		private static int _mod4 = -1;
		private static int _mod5 = -1;
		private static int _mod6 = -1;
		private static int _mod7 = -1;
		public static int Mod0Rep
		{
			get {return _mod0;}
		}
		public static int Mod1Rep
		{
			get {return _mod1;}
		}
		public static int Mod2Rep
		{
			get {return _mod2;}
		}
		public static int Mod3Rep
		{
			get {return _mod3;}
		}
		public static int Mod4Rep
		{
			get {return _mod4;}
		}
		public static int Mod5Rep
		{
			get {return _mod5;}
		}
		public static int Mod6Rep
		{
			get {return _mod6;}
		}
		public static int Mod7Rep
		{
			get {return _mod7;}
		}
		#endregion

		/// <summary>
		/// Returns the live list, which the dttType column also uses as its combo items, so changes
		/// show in both.
		/// </summary>
		public static List<string> FieldsText
		{
			get {return _fieldsText;}
		}

		/// <summary>
		/// 48 until ReadColWidthFromReg finds a stored "colHeader" value.
		/// </summary>
		private static int _selectorWidth = 48;

		public static bool[] MirrorSettings 
		{
			get {return _mirrorSettings;}
			set {_mirrorSettings = value;}
		}

		/// <summary>
		/// One "Caption:dataType" string per column; a column captioned Length with code 168 gives
		/// "Length:168".
		/// </summary>
		public static string[] ColInfo 
		{
			get 
			{
				string[] ss = new string[ColumnsCount];

				for(int i = 0; i < Columns.Count; i++)
				{
					ColumnData col = Columns[i];
					ss[i] = (col.Caption+ ":"+col.dataType.ToString());
				}
				return ss;
			}
		}

		/// <summary>
		/// Maps a data type code to its position in Columns; variable columns are not stored here.
		/// </summary>
		private static Dictionary<int, ColPositionInfo> _colPosInfo = new Dictionary<int, ColPositionInfo>();

		private class ColPositionInfo
		{
			private int _key = -1;
			private int _position;
			public ColPositionInfo(int key, int pos)
			{
				_key = key;
				_position = pos;
			}

			public int Key { get { return _key; } }
			public int Position { get { return _position; } }
		}

		/// <summary>
		/// Legge le informazioni relative alla configurazione delle colonne da visualizzare nella lista dei programmi
		/// </summary>
		/// <param name="configurationFile">file di configurazione, ad esempio "TpaListConfig.xml"</param>
		/// <returns>false in caso di errore nella lettura</returns>
		public static bool LoadXmlConfigurationFile(string configurationFile)
		{

			// Stored before the checks so that later error messages can name the file.
			_configurationFile = configurationFile;

			if (_lang == null)
			{
				throw new Exception("ColumnData Language File not assigned!!");
			}

			if (!System.IO.File.Exists(_configurationFile))
			{
				throw new Exception("Missing List Configuration File [" + configurationFile + "]");
			}

			// Resets the state built by loading; _fieldsText, _mirrorSettings,
			// _fieldInformationLoaded and nextIndex keep their earlier values.
			_mxListerCol = 0;
			_columns.Clear();
			_fixedColWidth = 0;
			_totalColWidth = 0;
			_enabledListDimensions = false;
			_enablePieceRotation = false;
			_hideListRepetitions = false;
			_colPosInfo.Clear();
			_fixedColCount = 0;
			_columnExcludeCount = 0;
			_normalColFound = false;
			_lstColumns.Clear();
			_varPosition.Clear();
			_fileNameColKey = _fileDescriptionColKey = _fileUnitColKey = _lengthColKey = _heightColKey = _depthColKey = -1;
			_offsetXColKey = _offsetYColKey = _offsetZColKey = _fieldColKey = _field2ColKey = _repeaterColKey = _enableColKey = -1;
			_timerColKey = _mirrorColKey = _mirrorYColKey = _executedColKey = _drawColKey = -1;
			_mod0 = _mod1 = _mod2 = _mod3 = _mod4 = _mod5 = _mod6 = _mod7 = -1;

			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, loading does not fetch external resources that the document
				// refers to.
				doc.XmlResolver = null;
				doc.Load(configurationFile);

				XmlNode list = doc.DocumentElement;

				// Root attributes switch the two options on only when their value is exactly "1";
				// other attributes are ignored.
				foreach (XmlAttribute att in list.Attributes)
				{
					if (att.Name == "ListDimensions" && att.Value == "1")
					{
						_enabledListDimensions = true;
					}
					else if (att.Name == "HideListRepetitions" && att.Value == "1")
					{
						_hideListRepetitions = true;
					}
				}

				// Every child other than LstFileSettings is treated as a column definition,
				// whatever its element name.
				foreach (XmlNode propList in list)
				{
					if (propList.Name == "LstFileSettings")
					{
						// A false result ends loading at once; columns already added remain in
						// Columns.
						if(!ProcessLstFileSettings(propList))
							return false;
					}
					else
					{
						ColumnData tcd = new ColumnData(propList);

						if (!ProcessDataColumn(tcd))
							return false;

						// Checked before ProcessDataColumn can skip the column, so a hidden
						// rotation column still turns on EnablePieceRotation.
						if (tcd.dataType == ColumnData.dttRotationPiece)
						{
							_enablePieceRotation = true;
						}
					}
				}
			}
			catch (System.Exception)
			{
				// Any failure, such as an unparsable number, an unknown element or a repeated Pos,
				// is rethrown as this one error, and the original exception is dropped.
				throw new System.IO.InvalidDataException("error in list configuration file [" + configurationFile + "]");
			}

			return true;
		}

		/// <summary>
		/// The nth entry is the position in Columns of the nth visible variable column.
		/// </summary>
		private static System.Collections.Generic.List<int> _varPosition = new System.Collections.Generic.List<int>(300);
		/// <summary>
		/// Maps the Pos attribute of each LstFileSettings child to its DataType attribute.
		/// </summary>
		private static System.Collections.Hashtable _lstColumns = new System.Collections.Hashtable(100);

		public static int GetLstColumnType(int pos)
		{
			if (_lstColumns.ContainsKey(pos))
			{
				return (int)_lstColumns[pos];
			}

			// 0 when no setting has that position.
			return 0;
		}

		/// <summary>
		/// Restituisce al posizione del campo di nome "number" nella tabella delle colonne visualizzate
		/// </summary>
		public static int FindVarPosition(int number)
		{
			// number is a zero-based count among visible variable columns: with variable columns
			// at positions 5 and 7, 1 gives 7. Only the upper bound is tested, so a negative
			// number makes the list indexer throw.
			if (number < _varPosition.Count)
			{
				return _varPosition[number];
			}
			
			return -1;
		}
		
		/// <summary>
		/// Restituisce la posizione nella tabella delle colonne, della colonna di dttype columnKey oppure -1 se non trovata
		/// </summary>
		public static int FindColPosition(int colKey)
		{
			// colKey is a data type code, such as dttLength, not a column index.
			if (ColumnData._colPosInfo.ContainsKey(colKey))
			{
				return ColumnData._colPosInfo[colKey].Position;
			}

			return -1;
		}

		public static void ReadColWidthFromReg()
		{
			ReadColWidthFromReg("Lister");
		}

		public static void ReadColWidthFromReg(string applicationRegistryName)
		{
			// The sums are rebuilt from the registry values, so they replace the ones computed
			// during loading.
			_fixedColWidth = 0;
			_totalColWidth = 0;

			// CreateSubKey opens the path under HKEY_CURRENT_USER\Software, creating it if it is
			// missing, so reading also creates the keys.
			using (Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software"))
			using (Microsoft.Win32.RegistryKey company = software.CreateSubKey("T.P.A. S.p.A."))
			using (Microsoft.Win32.RegistryKey application = company.CreateSubKey(applicationRegistryName))
			using (Microsoft.Win32.RegistryKey key = application.CreateSubKey("Columns"))
			{

			
			// A stored value that is not an integer makes int.Parse throw; a missing one keeps the
			// current value.
			_selectorWidth = int.Parse(readReg(key, "colHeader", _selectorWidth.ToString()));

			for(int i = 0; i < _columns.Count; i++)
			{
				ColumnData col = _columns[i];
				// Values are named by position ("col0", "col1", ...), so reordering the
				// configuration applies saved widths to different columns.
				col.defaultWidth = int.Parse(readReg(key,"col"+i.ToString(),col.defaultWidth.ToString()));
				// All columns are added here, including variable columns that loading left out
				// when ShowVar was false.
				_totalColWidth += col.defaultWidth;
				// The first _fixedColCount columns are the fixed ones, because loading rejects a
				// fixed column after a non-fixed one.
				if (i < _fixedColCount)
					_fixedColWidth += col.defaultWidth;
			}
			}

		}

		public static void WriteColWidthToReg(int selectorWidth, List<ColumnWidthInfo> columnsWidth)
		{
			WriteColWidthToReg("Lister", selectorWidth, columnsWidth);
		}

		public static void WriteColWidthToReg(string applicationRegistryName, int selectorWidth, List<ColumnWidthInfo> columnsWidth)
		{
			using (Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software"))
			using (Microsoft.Win32.RegistryKey company = software.CreateSubKey("T.P.A. S.p.A."))
			using (Microsoft.Win32.RegistryKey application = company.CreateSubKey(applicationRegistryName))
			using (Microsoft.Win32.RegistryKey key = application.CreateSubKey("Columns"))
			{

			// Stored as an integer value; _selectorWidth itself changes only on the next
			// ReadColWidthFromReg.
			key.SetValue("colHeader", selectorWidth);

			// Only as many "col" entries as columnsWidth holds are written; entries with higher
			// indexes keep their old values.
			for(int i = 0; i < columnsWidth.Count; i++)
			{
				key.SetValue("col"+i.ToString(), columnsWidth[i].width);
			}
			}
		}

        public static bool ExistFictitusField(int value)
        {
            // With no fictitious fields loaded the answer is false without asking the field
            // collection.
            if (_fictFields == null || _fictFields.FictitiousFields == null || _fictFields.FictitiousFields.Count == 0)
            {
                return false;
            }

            return _fictFields.ExistFictitusField(value);
        }

        public static string FictitusFieldName(int value)
        {
            if (_fictFields == null || _fictFields.FictitiousFields == null || _fictFields.FictitiousFields.Count == 0)
            {
                return "";
            }

            return _fictFields.FictitusFieldName(value);
        }

		/// <summary>
		/// Always returns true; a failure comes as an exception. pos and colTypeID carry over
		/// between children, so a child without Pos reuses the previous Pos, and Hashtable.Add then
		/// throws on the duplicate key.
		/// </summary>
		private static bool ProcessLstFileSettings(XmlNode lstFileSettings)
		{
			int pos = 0;
			int colTypeID = 0;

			foreach (XmlNode lstFielSetting in lstFileSettings)
			{
				foreach (XmlAttribute att in lstFielSetting.Attributes)
				{
					if (att.Name == "Pos")
						pos = int.Parse(att.Value);
					else if (att.Name == "DataType")
						colTypeID = int.Parse(att.Value);
				}

				_lstColumns.Add(pos, colTypeID);
			}

			return true;
		}

		private static bool ProcessDataColumn(ColumnData tcd)
		{
			// Hidden columns are skipped entirely: they get no position, width or key, and their
			// ...ColKey stays -1.
			if (!tcd.hidden) 
			{
				if (tcd.position != 0)
				{
					if (_mxListerCol < tcd.position)
						_mxListerCol = tcd.position;
				}

				// The dttType column's texts are its language messages followed by the fictitious
				// field names: msgCount 4 with two fictitious fields gives six entries.
				if (tcd.dataType == dttType && tcd.msgStart != 0 && tcd.msgCount > 0)
				{
					int msgCount = tcd.msgCount;

					if (_fictFields != null && _fictFields.FictitiousFields.Count > 0)
					{
						//se ci sono campi fittizi
						//li aggiongo alla lista
						msgCount += _fictFields.FictitiousFields.Count;
					}

					// The count only sets the starting capacity; the list is filled below.
					_fieldsText = new List<string>(msgCount);

					for(int i = 0; i < tcd.msgCount; i++)
					{
						_fieldsText.Add(_lang.GetMessage(tcd.msgStart+i));
					}

					if (_fictFields != null && _fictFields.FictitiousFields.Count > 0)
					{
						//se ci sono campi fittizi
						//li aggiongo alla lista

						for(int i = 0; i < _fictFields.FictitiousFields.Count; i++)
						{
							_fieldsText.Add(_fictFields.FictitiousFields[i].Name);
						}

					}


					// Sized by msgCount alone, without the fictitious fields.
					MirrorOptions mo = new MirrorOptions(tcd.msgCount);
					ColumnData._mirrorSettings = mo.MirrorSettings;

					_fieldInformationLoaded = true;
				}

				// A second non-variable column with the same code shows a message box and makes
				// loading return false.
				if (tcd.dataType != dttVariable)
				{
					if (_colPosInfo.ContainsKey(tcd.dataType))
					{
						MessageBox.Show("Error in "+_configurationFile+" DataType ["+tcd.dataType.ToString()+"] is defined more than once!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					else
					{
						// ColumnsCount is read before _columns.Add below, so it equals the index
						// this column will get.
						_colPosInfo.Add(tcd.dataType, new ColPositionInfo(tcd.dataType, ColumnsCount));
					}
				}

				// The combo items need both a start message and a positive count; otherwise
				// ComboItems stays null.
				if (tcd.msgStart > 0 && tcd.msgCount > 0)
				{
					if (tcd.dataType == dttType)
					{
						//se è il campo type utilizza le opzioni presenti poco sopra (testo completo con variabile incorporata
						tcd._items = _fieldsText;
					}
					else
					{
						tcd._items = new List<string>(tcd.msgCount);

						for(int i = 0; i < tcd.msgCount; i++)
						{
							tcd._items.Add(_lang.GetMessage(tcd.msgStart+i));
						}
					}
				}

				// Same position as stored in _colPosInfo; for variable columns it is appended to
				// _varPosition instead.
				SetColKey(tcd.dataType, ColumnsCount);
				
				if(tcd.fix)
				{
					if (_normalColFound)
					{
						MessageBox.Show("Error in "+_configurationFile+" impossible specify Fix column aftern Normal!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					else
					{
						_fixedColWidth += tcd.defaultWidth;
						_fixedColCount++;
					}
				}
				else
				{
					_normalColFound = true;
				}
			

				_columns.Add(tcd);

				// Variable columns count toward the total width only while ShowVar is true.
				if ((tcd.dataType != dttVariable) 
					|| (_bShowVar))
				{
					_totalColWidth += tcd.defaultWidth;
				}
				else
				{
					_columnExcludeCount++;
				}
			}
			
			return true;
		}

		private static bool _enabledListDimensions = false;
		private static bool _hideListRepetitions = false;
		private static bool _enablePieceRotation = false;

		public static bool EnabledListDimensions
		{
			get {return _enabledListDimensions;}
		}

		public static bool EnablePieceRotation
		{
			get {return _enablePieceRotation;}
		}

		public static bool HideListRepetitions
		{
			get { return _hideListRepetitions; }
		}

		public static FictitiousFields.v2.Fields FictitiusFields
		{
			get {return _fictFields;}
			set {_fictFields = value;}
		}

		public static int SelectorWidth
		{
			get {return _selectorWidth;}
		}

		/// <summary>
		/// Records position in the field that matches columnKey. Codes not listed here are
		/// reachable only through FindColPosition, and dttVariable appends to the variable list.
		/// </summary>
		private static void SetColKey(int columnKey, int position)
		{
			if (columnKey == ColumnData.dttFileName)
			{
				_fileNameColKey = position;
			}
			else if (columnKey == ColumnData.dttFileComment)
			{
				_fileDescriptionColKey = position;
			}
			else if (columnKey == ColumnData.dttFileUnit)
			{
				_fileUnitColKey = position;
			}
			else if (columnKey == ColumnData.dttLength)
			{
				_lengthColKey = position;
			}
			else if (columnKey == ColumnData.dttHeight)
			{
				_heightColKey = position;
			}
			else if (columnKey == ColumnData.dttDepth)
			{
				_depthColKey = position;
			}
			else if (columnKey == ColumnData.dttOffPezzoX)
			{
				_offsetXColKey = position;
			}
			else if (columnKey == ColumnData.dttOffPezzoY)
			{
				_offsetYColKey = position;
			}
			else if (columnKey == ColumnData.dttOffPezzoZ)
			{
				_offsetZColKey = position;
			}
			else if (columnKey == ColumnData.dttType)
			{
				_fieldColKey = position;
			}
			else if (columnKey == ColumnData.dttFieldReduction)
			{
				_field2ColKey = position;
			}
			else if (columnKey == ColumnData.dttRepeater)
			{
				_repeaterColKey = position;
			}
			else if (columnKey == ColumnData.dttEnable)
			{
				_enableColKey = position;
			}
			else if (columnKey == ColumnData.dttTimeExe0)
			{
				_timerColKey = position;
			}
			else if (columnKey == ColumnData.dttMirror)
			{
				_mirrorColKey = position;
			}
			else if (columnKey == ColumnData.dttMirrorY)
			{
				_mirrorYColKey = position;
			}
			else if (columnKey == ColumnData.dttExecuted)
			{
				_executedColKey = position;
			}
			else if (columnKey == ColumnData.dttMod0)
			{
				_mod0 = position;
			}
			else if (columnKey == ColumnData.dttMod1)
			{
				_mod1 = position;
			}
			else if (columnKey == ColumnData.dttMod2)
			{
				_mod2 = position;
			}
			else if (columnKey == ColumnData.dttMod3)
			{
				_mod3 = position;
			}
			else if (columnKey == ColumnData.dttMod4)
			{
				_mod4 = position;
			}
			else if (columnKey == ColumnData.dttMod5)
			{
				_mod5 = position;
			}
			else if (columnKey == ColumnData.dttMod6)
			{
				_mod6 = position;
			}
			else if (columnKey == ColumnData.dttMod7)
			{
				_mod7 = position;
			}
			else if (columnKey == ColumnData.dttDraw)
			{
				_drawColKey = position;
			}
			else if (columnKey == ColumnData.dttVariable)
			{
				SetVarPosition(position);
			}
		}

		private static void SetVarPosition(int position)
		{
			_varPosition.Add(position);
		}

		/// <summary>
		/// Returns def when the key is null or the value is missing; otherwise the stored value's
		/// ToString().
		/// </summary>
		private static string readReg(Microsoft.Win32.RegistryKey key, string name, string def)
		{
			if(key != null)
				if(key.GetValue(name) != null)
					return key.GetValue(name).ToString();

			return(def);
		}

	}
}
