/*
 * Keeps an in-memory tool list in step with an XML tool database in the Tecno directory, whose
 * field layout is read from a versioned definition file. Load reads the definition first and fills
 * _td, which NewTool, the import reader and the legacy conversion all depend on. When only the
 * legacy binary file exists, Load converts it to XML through Save and then rereads the result.
 * Load and Save convert measures with ConvertMeasureUnit around every read and write, import and
 * export move chosen tools and their images through separate XML files, and a binary side file
 * keeps per-tool RPM limits.
 */
using	System ;
using	System.IO ;
using	System.Text ;
using	System.Windows.Forms ;

using	System.Collections ;
using	System.Collections.Generic ;
using	RalneVo.ClassLibraries ;
using	System.Runtime.InteropServices ;
using	System.Xml;

namespace RalneVo.Tecno.v2 {
	[ ComVisible ( true ) ,
	  ClassInterface ( ClassInterfaceType.AutoDual ) ]
	public class DBTools {

		#region Costanstes --------------------------------------------------

		const string		TOOLS_LANG_FILENAME		= "Tecno.xmlng" ;
		const string		TOOLDATA_FILENAME		= "TOOLDATA.XML"	;
		const string		TOOLDATARPM_FILENAME	= "RPM.Bin" ;
		const string		TOOLDATAOLD_FILENAME	= "TOOLDATA.PAR" ;


		const string		TOOLDEF_FILENAME		= "ToolTecno.xml" ;
		/// <summary>
		/// The same release value selects the tool element in the definition file for both the
		/// legacy conversion and the normal load, while the XML release is written as the version
		/// attribute of the saved file.
		/// </summary>
		const string		DBTOOLS_PARRELEASE		= "1" ;
		const string		DBTOOLS_XMLRELEASE		= "1" ;

		const int			MSG_NOT_CONF			= 9999 ;

		#endregion

		#region ToolsFileHeader ---------------------------------------------

		/// <summary>
		/// Fixed header of the legacy binary file: a two-character ID, a release, the byte offset
		/// of the first record, the record count and the size of each record, which together let
		/// records be reached by seeking.
		/// </summary>
		internal struct ToolsFileHeader {
			public string		fileID ;
			public short		releaseID ;
			public int			offsetRecord ;
			public short		numRecord ;
			public short		sizeRecord ;

			public ToolsFileHeader ( string fileID , short releaseID , int offsetRecord , short numRecord , short sizeRecord ) {
				this.fileID			= fileID ;
				this.releaseID		= releaseID ;
				this.offsetRecord	= offsetRecord ;
				this.numRecord		= numRecord ;
				this.sizeRecord		= sizeRecord ;
			}

			public bool Read ( BinaryReader br ) {
				try {
					fileID			= new string ( br.ReadChars ( 2 )) ;
					releaseID		= br.ReadInt16 ();
					offsetRecord	= br.ReadInt32 ();
					numRecord		= br.ReadInt16 ();
					sizeRecord		= br.ReadInt16 ();
				}
				catch ( Exception ex ) {
					MessageBox.Show ( ex.ToString ());
					return false ;
				}
				return true ;
			}

			public bool Write ( BinaryWriter bw ) {
				try {
					bw.Write ( fileID.ToCharArray ());
					bw.Write ( releaseID );
					bw.Write ( offsetRecord );
					bw.Write ( numRecord );
					bw.Write ( sizeRecord );
				}
				catch ( Exception ex ) {
					MessageBox.Show ( ex.ToString ());
					return false ;
				}
				return true ;
			}
		}

		#endregion

		#region Variabili di Livello Classe	---------------------------------

		/// <summary>
		/// Filled only while a legacy binary file is being converted.
		/// </summary>
		ToolsFileHeader						_header ;
		ToolList							_tools ;
		/// <summary>
		/// Field layout built by LoadToolsDefinition; it stays null until Load has run, so NewTool
		/// returns null before then.
		/// </summary>
		ToolDefinition						_td ;
		string								_fileName ;
		string								_fileNameRpm ;
		string								_fileNameDefinition ;
		string								_fileNameOld ;
		PrinefenLanguage							_lang ;

		#endregion

		#region Constructors and Destructor ---------------------------------

		/// <summary>
		/// All four file paths are built once from the Tecno directory at construction. The
		/// language file is optional and is opened only when it exists.
		/// </summary>
		public DBTools () {
			_fileName = PrinefenIni.GetDirTecno () + System.IO.Path.DirectorySeparatorChar + TOOLDATA_FILENAME;
			_fileNameRpm = PrinefenIni.GetDirTecno () + System.IO.Path.DirectorySeparatorChar + TOOLDATARPM_FILENAME;
			_fileNameOld = PrinefenIni.GetDirTecno () + System.IO.Path.DirectorySeparatorChar + TOOLDATAOLD_FILENAME ;
			_fileNameDefinition = PrinefenIni.GetDirTecno () + System.IO.Path.DirectorySeparatorChar + TOOLDEF_FILENAME ;

			_tools	 = new ToolList ();
			_lang	 = new PrinefenLanguage ();

			if ( System.IO.File.Exists ( PrinefenIni.GetDirLanguage () + System.IO.Path.DirectorySeparatorChar + TOOLS_LANG_FILENAME )) {
				_lang.OpenRead ( PrinefenIni.GetDirLanguage () + System.IO.Path.DirectorySeparatorChar + TOOLS_LANG_FILENAME );
			}
		}

		#endregion

		#region public property  ---------------------------------
		public ToolList Tools {
			get { return _tools ; }
		}
		#endregion

		#region internal properties -----------------------------------------
		internal string EmptyOutfitTitle {
			get { return _lang.GetMessage ( MSG_NOT_CONF ); }
		}

		#endregion

		[ ComVisible ( false ) ]
		public bool ImportTools ( Hashtable hashtable , bool overwrite , ref ToolList toolList ) {
			bool		descFind					= false;
			bool		iDFind						= false;
			bool		cBFind						= false ;
			bool		msgOverwrite				= false ;
			string		stringTools					= "";
			List<Tool>	toolFind  					= null;
			

			Tool		insertTool					= null;
			foreach ( DictionaryEntry dicElem in hashtable ) {
				descFind = iDFind = cBFind = false ;
				stringTools = "";
				toolFind = new List<Tool>();
				insertTool = GetToolFromDescription ( (string)dicElem.Key , toolList );
				foreach ( Tool tool in _tools ) {
					// Set when the description matched, so the ID and bitmap tests below do not
					// add the same tool to toolFind a second time.
					bool findLoop = false;
					if ( (string)tool ["description"].Value == (string)insertTool ["description"].Value ) {
						descFind = findLoop = true;
						toolFind.Add ( tool );
						// stringTools is passed as the text built so far. For example, a first
						// tool with ID 5 named Drill gives - "[5] Drill", and a later one with ID
						// 0 named Saw appends a line break and - "Saw".
						stringTools +=GetToolText ( stringTools , tool ) ;
					}
					// A toolID of 0 never matches, so tools without an ID are compared only by
					// description and bitmap code.
					if ( (int)insertTool ["toolID"].Value != 0 && (int)tool ["toolID"].Value == (int)insertTool ["toolID"].Value ) {
						iDFind = true;
						if ( !findLoop ) {
							toolFind.Add ( tool );
							stringTools += GetToolText ( stringTools , tool ) ;
						}
					}
					if ( (string)tool ["codBmp"].Value == (string)insertTool ["codBmp"].Value ) {
						cBFind = true;
						if ( !findLoop ) {
							toolFind.Add ( tool );
							stringTools += GetToolText ( stringTools , tool ) ;
						}

					}
					// Once all three criteria have been hit the scan stops, so later tools
					// matching only one criterion are neither listed nor removed.
					if ( cBFind && iDFind && descFind) { break; }
				}
				if ( !cBFind && !iDFind && !descFind  ) {
					msgOverwrite = true ;
					Tools.Add ( insertTool );
					Tools.TrimToSize ();
				}
				else {
					if ( !overwrite ) {
						// gestione messagebox
						string message = _lang.GetMessage ( "!55" ) ;
						string text =	_lang.GetMessage ( "!56" );
						// Every period in the localized text becomes a line break; then $1 is
						// replaced by the incoming tool and $2 by the list of clashing tools.
						text = text.Replace ( "." , ".\n" ) ;
						text = text.Replace ( "$1" , "\n\n- \"" + GetToolText ( null , insertTool )  + "\"\n\n" ) ;
						text = text.Replace ( "$2" , "\n\n" + stringTools + "\n\n" ) ;
						
						if ( MessageBox.Show ( text , message ,
							MessageBoxButtons.YesNo ,
							MessageBoxIcon.Exclamation ) == DialogResult.No )
						{
							// Declining drops the tool from the caller's list as well, so the
							// caller does not keep a tool that was not imported.
							toolList.Remove ( insertTool );
							continue;
						}
					}
					// Overwriting removes every clashing tool before the incoming one is appended,
					// so it takes the place of all of them.
					foreach ( Tool trashTool in toolFind ) {
						Tools.Remove ( trashTool );
						Tools.TrimToSize ();
					}
					msgOverwrite = true ;
					Tools.Add ( insertTool );
					Tools.TrimToSize ();
					
				}
				
			}
			return msgOverwrite;
		}

		[ ComVisible ( false ) ]
		public bool ReadExportedItems ( string pathfile , out ToolList readedTools , out ToolImageCollection images) {
			readedTools		= new ToolList ();
			images			= new ToolImageCollection ();

			ToolImage	toolImage = null;

			if ( File.Exists ( pathfile )) {
				XmlReaderSettings settings = new XmlReaderSettings ();
				settings.IgnoreWhitespace = true ;
				XmlReader	reader = XmlReader.Create  ( pathfile , settings );
				try {
					while ( reader.Read ()) {
						if ( reader.NodeType == XmlNodeType.Element &&
							reader.Name == "ToolData" ) {
							Tool tool = _td.NewTool ();
							if ( !tool.Read ( reader , out toolImage ) ) { return false ; }
							if ( toolImage != null ) {
								readedTools.Add ( tool );
								images.Add ( toolImage );
							}
						}
					}
					readedTools.TrimToSize ();
				}
				catch {
					return false;
				}
				finally {
					reader.Close ();
				}
			}
			return true ;
		}

		[ ComVisible ( false ) ]
		public void ExportTools ( Hashtable hashtable , string completePath , ToolImageCollection toolImages ) {
			FileInfo	fi = new FileInfo ( completePath );
			string		fileName	= fi.Name ;
			string		paramLocalizePath = fi.DirectoryName;
			string		description;
			string		codBmp;
			object		find;
			ToolImage	toolImage;

			if (!Directory.Exists(paramLocalizePath))
			{
				Directory.CreateDirectory(paramLocalizePath);
			}
		    
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.NewLineOnAttributes = false;

			XmlWriter writer = null;
			try {
				
				writer = XmlWriter.Create(completePath , settings);
				writer.WriteStartDocument();
				writer.WriteStartElement

				( "DBTools" );

				foreach ( Tool elem in _tools ) {
					description		= (string)elem ["description"].Value;
					codBmp			= (string)elem ["codBmp"].Value;
					find = hashtable [description] ;
					if(find != null ) {
						toolImage = toolImages [ codBmp ] ;
						
						elem.Write(writer , toolImage );
					}

				}
				
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			catch (Exception exc) {
				MessageBox.Show(exc.Message) ;
			}
			finally {
				if ( writer != null )
				{
					writer.Flush ();
					writer.Close ();
				}
			}


		}

		#region public methods tool -----------------------------------------

		public Tool NewTool () {
			if ( _td != null ) { return _td.NewTool(); }
			return null ;
		}
		#endregion

		#region public methods load, save and utils -------------------------

		/// <summary>
		/// Returns false when the definition lacks the release, when a tool fails to read, or when
		/// the XML file is still missing after any conversion.
		/// </summary>
		public bool Load () {

			_tools.Clear ();
			//Se il file .xml non esiste cerco di importarlo dal formato binario.
			if ( ! System.IO.File.Exists ( this._fileName ) && System.IO.File.Exists ( this._fileNameOld )) {

				// Load Definition

				if ( ! LoadToolsDefinition ( DBTOOLS_PARRELEASE ) ) { return false ; }

				// Conversion fills _tools and calls Save, which writes the XML; the list is then
				// cleared and refilled from that XML, so both routes load the same way.
				if( ! ConvertDBBinaryToXML ( this._fileNameOld , this._fileName ) ) {return false; }
			}

			//Ulteriore prova dopo la conversione del vecchio formato
			_tools.Clear();


			// Load Definition

			if ( ! LoadToolsDefinition ( DBTOOLS_PARRELEASE) ) { return false ; }

			if ( File.Exists ( _fileName )) {
				XmlReaderSettings settings = new XmlReaderSettings ();
				settings.IgnoreWhitespace = true ;
				XmlReader	reader = XmlReader.Create  ( _fileName , settings );
				try {
					while ( reader.Read ()) {
						if ( reader.NodeType == XmlNodeType.Element &&
							reader.Name == "ToolData" ) {
							Tool tool = _td.NewTool ();
							if ( !tool.Read ( reader ) ) { return false ; }
							_tools.Add ( tool );
						}
					}
					Tools.TrimToSize ();
				}
				finally {
					reader.Close ();
					// Runs even after a failed tool read, so the tools already loaded are still
					// converted to the working unit.
					ConvertMeasureUnit(false);
				}
			}
			else return false ;
			return true ;
		}

		/// <summary>
		/// Sets the global conversion value and then loads; the value stays set for later Save
		/// calls on any instance.
		/// </summary>
		public bool Load(bool ConversionRequest)
		{
			// 25.4 se sono millimetri, 1 se no
			if (ConversionRequest == true)
				Globals.ConvVal = Const.CONV_MM_TO_INCH;
			else
				Globals.ConvVal = Const.NO_CONV;

			return Load();
		}

		/// <summary>
		/// The PROGPARAMETER counter is raised before anything is written, defaulting to 1 so that
		/// a first save stores 2, and it rises even when the save then fails. A failed tool write
		/// closes the root, shows a message and returns false. Any exception is rethrown with the
		/// file name, and finally restores the working unit.
		/// </summary>
		public bool Save () {

			PrinefenIni.PutIniLongInSection("PARAMETER", "PROGPARAMETER", PrinefenIni.GetIniLongInSection("PARAMETER", "PROGPARAMETER", 1)+1);

			string paramLocalizePath = PrinefenIni.GetDirTecno () ;

			if ( ! Directory.Exists ( paramLocalizePath)) {
				Directory.CreateDirectory ( paramLocalizePath );
			}

			// before saving i've to recalibrate measures
			ConvertMeasureUnit(true);


			XmlWriterSettings settings = new XmlWriterSettings ();
			settings.Indent = true;
			settings.NewLineOnAttributes = false;
		    
			XmlWriter writer = null ;
			try {
				writer = XmlWriter.Create ( _fileName , settings );
				writer.WriteStartDocument();
				writer.WriteStartElement("DBTools");
				writer.WriteAttributeString ( "count" , _tools.Count.ToString() );
				writer.WriteAttributeString  ( "version" , DBTOOLS_XMLRELEASE);
		    
				foreach ( Tool tool in _tools ) {
					if ( ! tool.Write ( writer ) ) {
						MessageBox.Show ( "DBTools", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						writer.WriteEndElement();
						writer.WriteEndDocument();
						
						return false;
					}
				}

				writer.WriteEndElement();
				writer.WriteEndDocument();
				Tools.TrimToSize ();
				return true ;
			}
			catch ( Exception except ) {
				throw new Exception ("Error in Write DBTools "+ _fileName +" error="+ except.Message);
			}
			finally {
				if ( writer != null ) {
					writer.Flush ();
					writer.Close ();
				}
				ConvertMeasureUnit(false);
			}
		}

		// Metodi per gestire il salvataggio del RPM in un file , per sicurezza
		// dalle variazioni doli RPIM/max/min del DBTOOLS
		
		public void CheckRpmExistFile () {
			// Writes the RPM file from the current list only when it is absent; an existing file
			// is left as it is.
			if ( File.Exists ( this._fileNameRpm ) == false )
				WriteRpmInfoForSafety ();
		}

		

		/// <summary>
		/// Rereads the whole RPM file on each call. Returns false, with all three outputs 0, when
		/// the ID is absent or nothing could be read.
		/// </summary>
		public bool GetRpmInfoFromSafetyFile (int toolId , out int rpmMin , out int rpmMax , out int rpmDef) {

			rpmMin = 0;
			rpmMax = 0;
			rpmDef = 0;
			Hashtable toolsFromFile;
			ReadRpmInfoForSafety ( out toolsFromFile);
			if ( toolsFromFile.ContainsKey (toolId)) {
				ToolRpmInfo tri = (ToolRpmInfo)toolsFromFile[(toolId)];
				rpmMin = tri.rpmMin;
				rpmMax = tri.rpmMax;
				rpmDef = tri.rpmDef;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A missing file is written from all tools and toolToUpdate is ignored. Otherwise each
		/// listed tool's entry is replaced or added from its minRPM, maxRPM and defaultRPM fields,
		/// entries for other IDs are kept, and the whole table is rewritten.
		/// </summary>
		public void SetRpmInfoFromSafetyFile ( List<int> toolToUpdate ) {
			if ( File.Exists ( this._fileNameRpm ) == false ) {
				WriteRpmInfoForSafety ();
				return;
			}
			Hashtable toolsFromFile;
			ReadRpmInfoForSafety ( out toolsFromFile );

			foreach ( Tool toolExtern in _tools ) {
				if ( toolExtern ["toolId"].Value != null ) {
					int toolIdExtern = (int)toolExtern ["toolId"].Value;
					if ( toolToUpdate.Contains ( toolIdExtern ) ) {
						ToolRpmInfo tri;

						// ToolRpmInfo is a struct, so the copy taken out is changed and then
						// stored again under its ID.
						if ( toolsFromFile.ContainsKey ( toolIdExtern ) ) {
							tri = (ToolRpmInfo)toolsFromFile [ toolIdExtern ];
							toolsFromFile.Remove ( toolIdExtern );
							tri.rpmMin = (int)toolExtern ["minRPM"].Value;
							tri.rpmMax = (int)toolExtern ["maxRPM"].Value;
							tri.rpmDef = (int)toolExtern ["defaultRPM"].Value;
							toolsFromFile.Add ( tri.idTool, tri );
						}
						else {
							tri = new ToolRpmInfo ( toolIdExtern , (int)toolExtern ["minRPM"].Value , (int)toolExtern ["maxRPM"].Value , (int)toolExtern ["defaultRPM"].Value );
							toolsFromFile.Add ( toolIdExtern , tri );
						}
					}
				}
			}
			WriteRpmInfoForSafety ( toolsFromFile );
		}

		/// <summary>
		/// Layout: an int32 count, ten padding pairs of int32 and double, then per tool four
		/// inverted int32 values (ID, min, max, default) followed by two int32 and two double
		/// values that are unused. Any error, including a duplicate ID rejected by Add, stops
		/// reading and keeps what was read so far.
		/// </summary>
		private void ReadRpmInfoForSafety ( out Hashtable toolFromFile ) {
			toolFromFile = new Hashtable ();
			try {
				using ( FileStream fs = new FileStream(this._fileNameRpm, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					using ( BinaryReader br = new BinaryReader ( fs ) ) {
						int nrTools = br.ReadInt32 ();
						int dummyInt;
						double dummyDouble;
						for ( int i = 0 ; i < 10 ; i ++ ) {
							dummyInt = br.ReadInt32 ();
							dummyDouble = br.ReadDouble ();
						}
						for ( int i = 0 ; i < nrTools ; i ++ ) {
							ToolRpmInfo tri = new ToolRpmInfo ();
							// The bitwise complement undoes the inversion applied on write; a
							// stored -8 gives ID 7.
							tri.idTool = ~br.ReadInt32();
							tri.rpmMin = ~br.ReadInt32();
							tri.rpmMax = ~br.ReadInt32();
							tri.rpmDef = ~br.ReadInt32();
							toolFromFile.Add ( tri.idTool , tri );
							dummyInt = br.ReadInt32 (); 
							dummyInt = br.ReadInt32 (); 
							dummyDouble = br.ReadDouble ();
							dummyDouble = br.ReadDouble ();
						}
						br.Close ();
					}
					fs.Close ();
				}
			}
			catch {}
		}

		/// <summary>
		/// Writes the table in Hashtable order; the reader keys entries by ID, so the order does
		/// not matter.
		/// </summary>
		private void WriteRpmInfoForSafety ( Hashtable tools ) {
			using ( FileStream fs = new FileStream ( this._fileNameRpm , FileMode.Create)) {
				int dummyInt = 0;
				double dummyDouble = 0;
				using ( BinaryWriter br = new BinaryWriter ( fs ) ) {
					br.Write ( tools.Count );
					for ( int i = 0 ; i < 10 ; i ++ ) {
						br.Write ( dummyInt );
						br.Write ( dummyDouble );
					}
					foreach ( DictionaryEntry  dic  in  tools ) { 
						ToolRpmInfo tri = (ToolRpmInfo)dic.Value;
						br.Write ( ~tri.idTool );
						br.Write ( ~tri.rpmMin );
						br.Write ( ~tri.rpmMax );
						br.Write ( ~tri.rpmDef );
						br.Write ( dummyInt );
						br.Write ( dummyInt );
						br.Write ( dummyDouble );
						br.Write ( dummyDouble );
					}
					br.Close ();
				}
				fs.Close ();
			}
		}

		/// <summary>
		/// Each record here is written by the tool's WriteRPMInfo, which has to produce the same
		/// record layout that ReadRpmInfoForSafety reads back.
		/// </summary>
		private void WriteRpmInfoForSafety () {
			int dummyInt = 0;
			double dummyDouble = 0;
			using ( FileStream fs = new FileStream ( this._fileNameRpm , FileMode.Create)) {
				using ( BinaryWriter br = new BinaryWriter ( fs ) ) {
					br.Write ( _tools.Count );
					for ( int i = 0 ; i < 10 ; i ++ ) {
						br.Write (  dummyInt );
						br.Write ( dummyDouble );
					}
					foreach ( Tool tool in _tools ) { tool.WriteRPMInfo ( br ); }
					br.Close ();
				}
				fs.Close ();
			}
		}

		#endregion

		#region private methods ---------------------------------------------

		/// <summary>
		/// Labels a tool as [id] description, or as the bare description when the id is 0. A null
		/// elementToRemove returns the bare label, an empty one returns it quoted after a dash, and
		/// any other text adds a leading line break so entries stack one per line.
		/// </summary>
		private string GetToolText ( string elementToRemove , Tool t ) {
			
			int			toolID		= (int)t ["toolID"].Value;
			string		opID = "";

			if ( toolID != 0 ) {
				opID = "[" + toolID.ToString () + "] " + (string)t ["description"].Value;
			}
			else {
				opID = (string)t ["description"].Value;
			}
			if ( elementToRemove == null ) { return opID; }
			if ( elementToRemove == "" ) { return "- \"" + opID + "\""; }
            return "\n- \"" + opID + "\"";
		}

        /// <summary>
        /// Returns the first tool with that exact description, or null, so duplicate descriptions
        /// always resolve to the earliest tool.
        /// </summary>
        private Tool GetToolFromDescription(string name, ToolList toolList)
        {
            foreach (Tool t in toolList)
            {
                if ((string)t["description"].Value == name)
                    return t;
            }
            return null;
        }
		/// <summary>
		/// Replaces _td and fills it from the children of the tool element whose version equals
		/// release. Returns false when no such element exists; a missing file or attribute throws.
		/// </summary>
		private bool LoadToolsDefinition ( string release ) {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources referenced by the definition file are not
            // fetched while loading.
            xmlDoc.XmlResolver = null;
            _td = new ToolDefinition();
            xmlDoc.Load(_fileNameDefinition);
			XmlNode node = xmlDoc.SelectSingleNode("/tecno/tooldef/tool[@version=" + release + "]");
			if ( node == null ) return false ;

			foreach ( XmlNode child in node.ChildNodes ) {
				int id ;
				string name ;
				string type ;
                string mean;
				int length ;

				id = int.Parse ( child.Attributes["id"].Value.ToString () );
				name = child.Attributes["name"].Value.ToString ();
				// The type attribute is a short name prefixed with System., so Int32 becomes
				// System.Int32 for Type.GetType.
				type = "System." + child.Attributes["type"].Value.ToString ();

                mean = (child.Attributes["mean"] != null) ? child.Attributes["mean"].Value.ToString() : string.Empty;

                // Strings and arrays also need a length attribute, which the definition records
                // for them.
                if ((type == "System.String") || type.EndsWith("[]"))
                {
					length = int.Parse (child.Attributes["length"].Value.ToString ());
					_td.AddField(new ToolFieldDefinition(name, System.Type.GetType(type), mean, length));
                }
                else
                {
					_td.AddField(new ToolFieldDefinition(name, System.Type.GetType(type), mean));
				}
			}
			return true ;
		}

		private bool ConvertDBBinaryToXML ( string fileNameOld , string fileName) {
			if ( ! File.Exists ( fileNameOld )) { return false ; }
			using ( BinaryReader br	= new BinaryReader ( new FileStream ( fileNameOld , FileMode.Open , FileAccess.Read , FileShare.Read ) , Encoding.Default )) {
				_header	= new ToolsFileHeader ();
				if ( ! _header.Read ( br ))  { return false ; }

				if ( _header.numRecord > 0 ) {
					for ( int off = 0 ; off < _header.numRecord ; off ++ ) {
						// Records are reached by seeking rather than read in sequence; for
						// example, with offset 12 and size 200, record 3 starts at byte 612.
						br.BaseStream.Seek ( _header.offsetRecord + off * _header.sizeRecord , SeekOrigin.Begin );
						Tool tool = _td.NewTool();
						if ( ! tool.Read ( br ) ) { return false ; }
						_tools.Add ( tool );
					}
					Tools.TrimToSize ();
				}
			}
			// The converted list is written to the XML file, and Save's result becomes the result
			// of the conversion.
			return Save () ;
		}
		/// <summary>
		/// True converts from the working unit to the stored unit before writing, and false
		/// converts back after reading or writing.
		/// </summary>
		private void ConvertMeasureUnit(bool Write)
		{
			foreach(Tool t in _tools)
				t.ConvertMeasureUnit(Write);
		}

		#endregion
        /// <summary>
        /// One RPM entry keyed by idTool; the description strings are not written to the RPM file.
        /// </summary>
        public struct ToolRpmInfo {
            public  int         idTool;
            public	int			rpmMin;
            public	int			rpmMax;
            public	int			rpmDef;
            public  string      rpmMinDescr;
            public	string		rpmMaxDescr;
            public	string		rpmDefDescr;

            public ToolRpmInfo ( int id , int rpmMinimum , int rpmMaximum , int rpmDefault ) {
                idTool = id;
                rpmMin = rpmMinimum;
                rpmMax = rpmMaximum;
                rpmDef = rpmDefault;

                rpmMinDescr = null ;
                rpmMaxDescr = null;
                rpmDefDescr = null ;
            }
        }
	}
}
