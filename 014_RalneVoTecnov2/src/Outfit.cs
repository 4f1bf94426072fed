/*
 * Models numbered outfits and a collection of them. Each outfit has a description and a grid of
 * tool names indexed by group and position. The collection is keyed by outfit number and stored as
 * XML in the Tecno directory. LoadFile is the entry point: it converts a legacy binary file to XML
 * when only that file exists, creates a file holding a single outfit 0 when neither exists, and
 * otherwise parses every Outfit element. WriteFile serializes each outfit through Outfit.Write.
 * The Check methods blank tool slots that no longer match the tool database or the corrector
 * parameters, and a later WriteFile must save the result.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class Outfit
	{          
		private string m_description;
		/// <summary>
		/// Indexed [group, position], both zero-based. Unset slots stay null, and GetToolName
		/// reports them as an empty string.
		/// </summary>
		private string[,] m_toolName;
		private short m_nOutfit;
			
		public Outfit()
		{
			AllocInternalVariable();
		}

        /// <summary>
        /// An out-of-range number is ignored, which leaves the outfit number at 0.
        /// </summary>
        public Outfit(short nOutfit)
            : this()
		{
			if (OkNumOutfit(nOutfit))
			{
				m_nOutfit = nOutfit;
			}
		}

        /// <summary>
        /// Copies the description and every tool name into a freshly allocated grid, so later
        /// SetToolName calls on either object leave the other unchanged.
        /// </summary>
        public Outfit(Outfit o)
            : this()
        {
            m_description = o.m_description;
			m_nOutfit = o.m_nOutfit;
            for (int nGroup = 0; nGroup < Const.MAX_GROUPS; nGroup++)
                for (int nPos = 0; nPos < Const.MAX_TOOLS; nPos++)
                    m_toolName[nGroup, nPos] = o.m_toolName[nGroup, nPos];
        }

		public string Description
		{
			get
			{
				return m_description;
			}
			// The input is trimmed first. A trimmed value longer than OUTFIT_COMMENT_LENGTH is
			// dropped without error, and the old description is kept.
			set
			{
				string s = value.Trim();
				if (s.Length <= Const.OUTFIT_COMMENT_LENGTH)
				{
					m_description = s;
				}
			}
		}

		public short OutfitNumber
		{
			get
			{
				return m_nOutfit;
			}
			// Out-of-range values are ignored without error. Valid numbers run from 0 to
			// MAX_OUTFITS - 1.
			set
			{
				if (OkNumOutfit(value))
				{
					m_nOutfit = value;
				}
			}
		}
		
		public static int Size
		{
			get
			{
                return 6052;
			}
		}
				
		private void AllocInternalVariable()
		{
			m_toolName = new string[Const.MAX_GROUPS, Const.MAX_TOOLS];
		}
				
		public static bool OkNumOutfit(short nOutfit)
		{
			return ((nOutfit >= 0) && (nOutfit < Const.MAX_OUTFITS));
		}

		public static bool OkGroup(int nGroup)
		{
			return ((nGroup >= 0) && (nGroup < Const.MAX_GROUPS));
		}

		public static bool OkToolPosition(int nGroup, int nPosition)
		{
			return ((nGroup >= 0) && (nGroup < Const.MAX_GROUPS) && 
				    (nPosition >= 0) && (nPosition < Const.MAX_TOOLS));
		}

		public bool SetToolName(string toolName, int nGroup, int nPosition)
		{
			if (OkToolPosition(nGroup, nPosition))
			{
				m_toolName[nGroup, nPosition] = toolName.Trim();
				return true;
			}
			else
			{
				return false;
			}
		}

		public string GetToolName(int nGroup, int nPosition)
		{
			if (OkToolPosition(nGroup, nPosition))
			{				
				string s = m_toolName[nGroup, nPosition];
				if (s != null)
				{
					return s;
				}
			}
			return "";
		}

        /// <summary>
        /// Returns null for an invalid group. Otherwise returns a MAX_TOOLS-long array in which
        /// empty slots are "" rather than null.
        /// </summary>
        public string[] GetToolsName(int nGroup)
        {
            if (OkGroup(nGroup))
            {
                string[] toolNames = new string[Const.MAX_TOOLS];
                for (int nPos = 0; nPos < Const.MAX_TOOLS; nPos++)
                    toolNames[nPos] = GetToolName(nGroup, nPos);
                return toolNames;
            }
            return null;
        }

		/// <summary>
		/// Reads one legacy record: a 16-bit number, then a fixed-width description that is
		/// trimmed, then 50 fixed-width tool names per group kept with their padding. Any read
		/// error, including reading past the end of the stream, returns false, and values read
		/// before the failure stay in the object.
		/// </summary>
		public bool Read(BinaryReader br)
		{
			try
			{
                m_nOutfit = br.ReadInt16();
                m_description = new string(br.ReadChars(Const.OUTFIT_COMMENT_LENGTH));
                m_description = m_description.Trim();
                for (int nGrp = 0; nGrp < Const.MAX_GROUPS; nGrp++)
                    for (int nPos = 0; nPos < 50; nPos++)
                        m_toolName[nGrp, nPos] = new string(br.ReadChars(Const.TOOL_COMMENT_LENGTH));
			}
			catch
			{
				return false;
			}
			return true;
		}
        /// <summary>
        /// Expects the reader positioned on an Outfit element. Group and position are one-based in
        /// the file and shifted to zero-based here, so group="1" position="3" fills m_toolName[0,
        /// 2]. Reading stops at the first node that is not a ToolName element. Nothing is caught,
        /// so a missing or non-numeric attribute, or an index outside the grid, throws to the
        /// caller.
        /// </summary>
        public bool Read(XmlReader reader)
        {
            this.m_nOutfit = short.Parse(reader.GetAttribute("index"));
            this.m_description = reader.GetAttribute("description");
            if (reader.IsEmptyElement) return true;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ToolName")
                {                        
                    int nGrp = int.Parse(reader.GetAttribute("group")) - 1;
                    int nPos = int.Parse(reader.GetAttribute("position")) - 1;
                    m_toolName[nGrp, nPos] = reader.ReadString().Trim();
                }
                else break;
            }
            return true;
        }
        /// <summary>
        /// Writes one Outfit element and emits only non-blank names, so blank slots come back as
        /// null after a reload. Indexes are written one-based to match Read(XmlReader). Exceptions
        /// are shown in a message box and reported as false.
        /// </summary>
        public bool Write(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Outfit");
                writer.WriteAttributeString("index", m_nOutfit.ToString());
                writer.WriteAttributeString("description", m_description);
                for (int nGrp = 0; nGrp < Const.MAX_GROUPS; nGrp++)
                {
                    for (int nPos = 0; nPos < Const.MAX_TOOLS; nPos++)
                    {
                        if (m_toolName[nGrp, nPos] != null &&  m_toolName[nGrp, nPos].Trim() != "")
                        {
                            writer.WriteStartElement("ToolName");
                            writer.WriteAttributeString("group", (nGrp + 1).ToString());
                            writer.WriteAttributeString("position", (nPos + 1).ToString());
                            writer.WriteString(m_toolName[nGrp, nPos].Trim());
                            writer.WriteEndElement();
                        }
                    }
                }
                writer.WriteEndElement();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

    }

	/// <summary>
	/// Keys must be boxed Int16 values. Hashtable equality also compares type, so an int 5 would
	/// not find a stored short 5.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class OutfitCollection : System.Collections.DictionaryBase
	{
        private const string OUTFITOLD_FILENAME = "OutfData.par";
        private const string OUTFIT_FILENAME = "OutfData.xml";

		private const string FILE_ID = "AT"; //Outfit
		private const short ACTUAL_FILE_VERSION = 1;
		private const int OFFSET_FIRST_RECORD = 12;
		private string _fileName;
        private string _fileNameOld;
        private string errorMessage;

        public OutfitCollection()
		{
			_fileName = TpaIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + OUTFIT_FILENAME;
			_fileNameOld = TpaIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + OUTFITOLD_FILENAME;
		}

		/// <summary>
		/// Returns null instead of throwing when the number is absent.
		/// </summary>
		public Outfit this[short outfitNumber]
		{
			get
			{
				if (Dictionary.Contains(outfitNumber))
					return (Outfit)Dictionary[outfitNumber];
				else
					return null;
			}
		}

		/// <summary>
		/// The key is taken from the outfit itself. A second outfit with the same number makes the
		/// underlying Hashtable throw ArgumentException.
		/// </summary>
		public void Add(Outfit aOutfit)
		{
            Dictionary.Add(aOutfit.OutfitNumber, aOutfit);
		}
		public void Remove(short outfitNumber)
		{
			Dictionary.Remove(outfitNumber);
		}
		public bool Contains(short outfitNumber)
		{
			return Dictionary.Contains(outfitNumber);
		}
		public ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}
        /// <summary>
        /// Order follows the Hashtable's internal layout, not numeric order.
        /// </summary>
        public short[] KeysArray
        {
            get
            {
                short[] sKeys = new short[Dictionary.Keys.Count];
                Dictionary.Keys.CopyTo(sKeys, 0);
                return sKeys;
            }
        }
		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}
        public Outfit[] ValuesArray
        {
            get
            {
                Outfit[] objValues = new Outfit[Dictionary.Values.Count];
                Dictionary.Values.CopyTo(objValues, 0);
                return objValues;
            }
        }
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
        }
        /// <summary>
        /// Always starts from an empty collection. A failed legacy conversion returns false and
        /// leaves the collection empty. When no file exists, the default outfit 0 is added and
        /// written, so a first run ends with one outfit on disk.
        /// </summary>
        public bool LoadFile()
		{
            Dictionary.Clear();
            if (!File.Exists(_fileName) && File.Exists(_fileNameOld))
            {
                if (!ConvertDBBinaryToXML(_fileNameOld, _fileName))
                    return false;
            }
            if (!File.Exists(_fileName))
            {
                Add(new Outfit(0));
                WriteFile();
                return true;
            }            
            // Root attributes such as count are not read. Every Outfit element in the document is
            // loaded in document order. A repeated index throws out of Add, and the finally still
            // closes the reader.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(_fileName, settings);
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Outfit")
                    {
                        Outfit outfit = new Outfit();
                        if (!outfit.Read(reader))
                        {
                            errorMessage = "Error reading Outfit";
                            return false;
                        }
                        Add(outfit);
                    }
                }
            }
            finally { reader.Close(); }
            return true;
		}

        /// <summary>
        /// The INI counter under PARAMETER/PROGPARAMETER is increased first. It defaults to 1, so
        /// the first write stores 2, and it advances even if the XML write later fails.
        /// </summary>
        public bool WriteFile()
		{
            TpaIni.PutIniLongInSection("PARAMETER", "PROGPARAMETER",
                                        TpaIni.GetIniLongInSection("PARAMETER", "PROGPARAMETER", 1L) + 1L);
            string directory = TpaIni.GetDirTecno();
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory); 

            //Scrittura in XML
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
			XmlWriter writer = null;
			try
			{
				writer = XmlWriter.Create(_fileName, settings);
				writer.WriteStartDocument();
				writer.WriteStartElement("DBOutfits");
				// Outfits are written in the Hashtable's iteration order.
				writer.WriteAttributeString("count", Dictionary.Count.ToString());
				writer.WriteAttributeString("version", ((short)1).ToString());
				foreach (DictionaryEntry de in Dictionary)
				{
					if (!((Outfit)de.Value).Write(writer))
					{
                        errorMessage = "Error in Write OutfitCollection";
                        // Open elements are closed before returning false, so the document flushed
                        // in finally is properly ended even though some outfits are missing.
                        writer.WriteEndElement();
						writer.WriteEndDocument();
						return false;
					}
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();			
				return true;
			}
			catch (Exception e)
			{
				// Any exception is rethrown as a new Exception that adds the file path to the
				// message.
				throw new Exception("Error in Write OutfitCollection " + _fileName + " error=" + e.Message);
			}
            finally
            {
                if (writer != null)
                {
                    writer.Flush(); //Perché scrive quando il buffer è pieno, se no l'ultimo buffer cade 
                    writer.Close();
                }
            }
		}
    
        /// <summary>
        /// Header of the legacy binary file: a two-character ID (FILE_ID.Length), the release, the
        /// offset of the first record, the record count and the record size. With one-byte
        /// characters it takes 2 + 2 + 4 + 2 + 2 = 12 bytes.
        /// </summary>
        internal struct fileOutfitHeader
        {
            public string fileID;
            public short releaseID;
            public int offsetRecord;
            public short numRecord;
            public short sizeRecord;
            public fileOutfitHeader
                (string fileID,
                short releaseID,
                int offsetRecord,
                short numRecord,
                short sizeRecord)
            {
                this.fileID = fileID;
                this.releaseID = releaseID;
                this.offsetRecord = offsetRecord;
                this.numRecord = numRecord;
                this.sizeRecord = sizeRecord;
            }



            public bool Read(BinaryReader br)
            {
                try
                {
                    this.fileID = new string(br.ReadChars(FILE_ID.Length));
                    this.releaseID = br.ReadInt16();
                    this.offsetRecord = br.ReadInt32();
                    this.numRecord = br.ReadInt16();
                    this.sizeRecord = br.ReadInt16();

                }
                catch
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Stores the given values in the struct before writing them, so afterwards the struct
            /// mirrors what was written. The field order matches Read.
            /// </summary>
            public bool Write(BinaryWriter bw,
                string fileID,
                short releaseID,
                int offsetRecord,
                short numRecord,
                short sizeRecord)
            {

                this.fileID = fileID;
                this.releaseID = releaseID;
                this.offsetRecord = offsetRecord;
                this.numRecord = numRecord;
                this.sizeRecord = sizeRecord;
                try
                {
                    bw.Write(this.fileID.ToCharArray());
                    bw.Write(releaseID);
                    bw.Write(offsetRecord);
                    bw.Write(numRecord);
                    bw.Write(this.sizeRecord);

                }
                catch
                {
                    return false;
                }
                return true;

            }
            public bool Write(BinaryWriter bw)
            {
                try
                {
                    bw.Write(this.fileID.ToCharArray());
                    bw.Write(this.releaseID);
                    bw.Write(this.offsetRecord);
                    bw.Write(this.numRecord);
                    bw.Write(this.sizeRecord);

                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

		/// <summary>
		/// Clears, in memory only, every tool slot whose trimmed name is not the description of a
		/// tool in the database, and returns true if any slot was cleared. Descriptions are used as
		/// keys untrimmed. Two tools with the same description make Hashtable.Add throw.
		/// </summary>
		public bool CheckTools(DBTools tools)
		{
			bool ret = false;			
			Hashtable hTools = new Hashtable(tools.Tools.Count);   
			foreach (Tool t in tools.Tools)
				hTools.Add(t["description"].Value.ToString(), null);
			foreach (Outfit r in Values)
			{
				for (int nGrp = 0; nGrp < Const.MAX_GROUPS; nGrp++)
				{
					for (int nPos = 0; nPos < Const.MAX_TOOLS; nPos++)
					{
						string utensile = r.GetToolName(nGrp, nPos).Trim();
						if (utensile != "" && !hTools.ContainsKey(utensile))
						{
                            r.SetToolName("", nGrp, nPos);
							ret = true;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Blanks a named slot in two cases: its corrector has neither a Z correction nor a
		/// relative spindle, or it points at a one-based spindle whose Z correction is 0. For
		/// example, RelativeSpindle 2 checks Spindle[1]. A negative RelativeSpindle matches neither
		/// test, so the tool is kept. Returns true if anything changed, and nothing is saved.
		/// </summary>
		public bool CheckParameters(TecParameter tecPar)
		{
			bool ret = false;			
			foreach (Outfit r in Values)
			{
				for (int nGrp = 0; nGrp < Const.MAX_GROUPS; nGrp++)
				{
					for (int nPos = 0; nPos < Const.MAX_TOOLS; nPos++)
					{
						string utensile = r.GetToolName(nGrp, nPos).Trim();
						if (utensile != "")
						{
							if((tecPar.ParCorrector[nGrp].Corrector[nPos].CorrZ == 0 &&
                                tecPar.ParCorrector[nGrp].Corrector[nPos].RelativeSpindle == 0) ||
                                (tecPar.ParCorrector[nGrp].Corrector[nPos].RelativeSpindle > 0 &&
                                 tecPar.ParCorrector[nGrp].Spindle[tecPar.ParCorrector[nGrp].Corrector[nPos].RelativeSpindle - 1].CorrectorZ == 0))
							{
                                r.SetToolName("", nGrp, nPos);
								ret = true;
							}
						}
					}
				}
			}
			return ret;
		}


        /// <summary>
        /// DictionaryBase calls OnValidate before OnInsert and OnSet, so these checks repeat its
        /// checks. The exact-type tests reject an Int32 key or a subclass of Outfit with
        /// ArgumentException.
        /// </summary>
        protected override void OnInsert(object key, Object Value)
		{
			if (key.GetType() != Type.GetType("System.Int16"))
				throw new ArgumentException("outfit number must be of type System.Int16.", "OnInsert");
            short outfitNumber = (short)key;
            if (!Outfit.OkNumOutfit(outfitNumber))
            {
                throw new ArgumentException("", "OnInsert");
            }
            if (Value.GetType() != Type.GetType("RalneVo.Tecno.v2.Outfit")) 
            {           
                throw new ArgumentException("", "OnInsert");
            }        
		}
		protected override void OnRemove(Object key, Object Value)
		{
			if (key.GetType() != Type.GetType("System.Int16"))
				throw new ArgumentException("image key must be of type System.Int16.", "OnRemove");
			
            short outfitNumber = (short)key;
            if (!Outfit.OkNumOutfit(outfitNumber))
            {
                throw new ArgumentException("", "OnRemove");
            }        
		}
		protected override void OnSet(Object key, Object oldValue, Object newValue)
		{
			if (key.GetType() != Type.GetType("System.Int16"))
				throw new ArgumentException("image key must be of type System.Int16.", "key");
			
			short outfitNumber = (short)key;
            if (!Outfit.OkNumOutfit(outfitNumber))
            {
                throw new ArgumentException("", "OnSet");
            }        
            if (newValue.GetType() != Type.GetType("RalneVo.Tecno.v2.Outfit")) 
            {           
                throw new ArgumentException("", "OnSet");
            }        
		}
		protected override void OnValidate(Object key, Object Value)
		{
			if (key.GetType() != Type.GetType("System.Int16"))
				throw new ArgumentException("", "OnValidate");
			
            short outfitNumber = (short)key;
            if (!Outfit.OkNumOutfit(outfitNumber))
            {
                throw new ArgumentException("", "OnSet");
            }        
            
            if (Value.GetType() != Type.GetType("RalneVo.Tecno.v2.Outfit")) 
            {           
                throw new ArgumentException("", "OnSet");
            }        
		}

        /// <summary>
        /// Loads the legacy records into this collection only to write them out as XML, then
        /// empties it so LoadFile parses the new file. Records are read back to back from
        /// offsetRecord, and sizeRecord plays no part in positioning. A read error or a duplicate
        /// number clears the collection and returns false without writing XML. A header with zero
        /// records produces an XML file with no outfits, so LoadFile then ends with an empty
        /// collection rather than the default outfit 0.
        /// </summary>
        private bool ConvertDBBinaryToXML(string fileNameOld, string fileName)
        {
            if (!File.Exists(fileNameOld))
                return false;

            FileStream fs = new FileStream(fileNameOld, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                //load outfit
                br.BaseStream.Seek(0, SeekOrigin.Begin);
                fileOutfitHeader foh = new fileOutfitHeader();
                if (!foh.Read(br))
                    return false;
                if (foh.numRecord > 0)
                {
                    br.BaseStream.Seek(foh.offsetRecord, SeekOrigin.Begin);
                    for (int i = 0; i < foh.numRecord; i++)
                    {
                        Outfit outfit = new Outfit();
                        if (!outfit.Read(br))
                        {
                            errorMessage = "Error reading field " + i;
                            Dictionary.Clear();
                            return false;
                        }
                        Add(outfit);
                    }
                }
            }
            catch (Exception ex)
            {
                Dictionary.Clear();
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                br.Close();
                fs.Close();
            }
            WriteFile(); //Rende effimero in OutfitCollection il caricamento da file
            Dictionary.Clear();
            return true;
        }
    }
}
