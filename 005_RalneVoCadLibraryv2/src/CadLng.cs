using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

namespace RalneVo.CadLibrary.v2
{
	/// <summary>
	/// This class analyzes a language file writed on the disk
	/// </summary>
	internal sealed class CadLng
	{
		/// <summary>
		/// This struct contains a subset of parameters 
		/// used on file openXML
		/// </summary>
		internal struct _strOpenXML		
		{
			internal string stPath;
			internal string stName;
			internal bool bWrite;
			internal string stLang;
			internal bool bForceLng;

			internal void Initialize(string _stPath, string _stName, 
				bool _bWrite, string _stLang, bool _bForceLng)
			{
				this.stPath = _stPath;
				this.stName = _stName;
				this.bWrite = _bWrite;
				this.stLang = _stLang;
				this.bForceLng = _bForceLng;
			}
		};

		/// <summary>
		/// It is a simple strUITxtLang struct
		/// </summary>
		internal _strOpenXML strOpen;	//libreria

		// hashtable with messages and relative id
		private Hashtable msgHash;
		// for adding messages
		private SortedList addMsgSList;
		// for copying messages
		private SortedList copyMsgSList;
		// for deleting messages
		private ArrayList delMsgVec;

		// lang file
		private FileStream fs;
		// lang file with messages which aren't translated - real used
		private FileStream fsEx;

		private XmlDocument doc;
		// lang file with messages which aren't translated - help
		private XmlDocument docEx;

		// current message node
		private XmlNode currNode;
		// node message default
		private XmlNode defLangNode;
		// used language node
		private XmlNode usedLangNode;

		// stores the file lang name
		private string m_fileName;
		// stores the file lang name - not translated
		private string m_fileNameEx;
		// stores the file lang name - if open for write and local flag is true
		private string m_fileNameOriginal;

		// stores the user language name
		private string langOpenWIN;
		// if the user language doesn't exist it would searching for
		private bool bForceLangOpen;
		// this contains a default path
		private string langPath;

		// ISO OffIce 2007 language name
		private string currLangCodeWIN;
		// Default language for ISO name
		private string defaultLangCodeWIN;
		// current language name for GetCultureInfo
		private string currEnglishName;
		// default language name for GetCultureInfo
		private string defaultEnglishName;
		// current Culture name
		private string currCultureName;
		// default Culture name
		private string defaultCultureName;

		// split language flag
		private bool _findLocal;
		// update all languages
		private bool modifyAll;
		// flag to update only if it is vondato - if the messages were changed 
		private bool modifyChg;
		// default language flag
		private bool _useDefault;
		// maximum message ID
		private int maxId;
		// the language access status
		private bool openOk;
		// if it is open in write mode - so it changes
		private bool openWrite;
		// language match with real
		private bool realLanguage;
		// name of current language - the sequence of alphabetic characters
		private string stLanguage;
		// writing status - flag
		private bool fileChanged;
		// external language file present
		private bool usingEx;
		// the language is also in the external file
		private bool foundEx;
		// the default language is also in the external file
		private bool foundDefEx;

		/// <summary>
		/// The constructor of the class
		/// </summary>
		public CadLng()
		{
			m_fileName = "";
			m_fileNameEx = "";
			m_fileNameOriginal = "";
			langOpenWIN = "";
			currLangCodeWIN = "";
			defaultLangCodeWIN = "";
			currEnglishName = "";
			defaultEnglishName = "";
			currCultureName = "";
			defaultCultureName = "";
			_findLocal = true;
			modifyAll = true;
			stLanguage = "";

			LanguageSettings ini = new LanguageSettings();

			this.langPath = ini.GetDirLanguage() + @"\";

			string st = string.Empty;

			LanguageSettings.MatchLangWin(
				ini.GetLanguage().ToUpperInvariant(),
				ref st, ref currLangCodeWIN, ref currEnglishName, ref currCultureName);

			LanguageSettings.MatchLangWin(
				ini.GetDefaultLanguage().ToUpperInvariant(),
				ref st, 
				ref defaultLangCodeWIN, ref defaultEnglishName, ref defaultCultureName);

			//current language
			LngOpen = "";
			ForceLngOpen = false;

			// hashtable with messages and relative id
			msgHash = new Hashtable();

			// for adding messages
			addMsgSList = new SortedList();

			// for copying messages
			copyMsgSList = new SortedList();

			// for deleting messages
			delMsgVec = new ArrayList();

			doc = new XmlDocument();
			docEx = new XmlDocument();
			doc.XmlResolver = null;
			docEx.XmlResolver = null;

			m_fileName = string.Empty;
			m_fileNameEx = string.Empty;

			strOpen = new _strOpenXML();
		}

		/// <summary>
		/// The destroyer of the class
		/// </summary>
		~CadLng()
		{
			if (doc != null)
				doc.RemoveAll();
			if (docEx != null)
				docEx.RemoveAll();
			ResettaAll();
		}

		/// <summary>
		/// Access flag in the update of all the languages 
		/// present in the file that it opens 
		/// for writing for any changes
		/// </summary>
		internal bool ModifyAllLanguage
		{
			get { return modifyAll; }
			set { modifyAll = value; }
		}

		/// <summary>
		/// Flag of access to the component parts
		/// </summary>
		internal bool SplittaLocale
		{
			get { return _findLocal; }
			set { _findLocal = value; }
		}

		/// <summary>
		/// Flag access to the current display language or the default
		/// </summary>
		internal bool UseDefault
		{
			get { return _useDefault; }
			set { _useDefault = value; }
		}

		/// <summary>
		/// Access flag for change flag
		/// </summary>
		internal bool IsChanged
		{
			get { return fileChanged; }
			set { if (openWrite) fileChanged = value; }
		}

		/// <summary>
		/// Acessa lingua - no testo originale
		/// </summary>
		internal string LngOpen
		{
			get { return langOpenWIN; }
			set { langOpenWIN = (value==null || value=="") ? "" : value.ToUpperInvariant(); }
		}

		/// <summary>
		/// Access flag for search
		/// </summary>
		internal bool ForceLngOpen
		{
			get { return bForceLangOpen; }
			set { bForceLangOpen = value; }
		}

		internal string PathFileName { get { return m_fileName; } }

		internal int OpenRead(string fName)
		{
			SplittaLocale = false;

			Open(fName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

			if (!openOk)
				return -1;
			return 0;
		}

		internal int OpenWrite(string fName)
		{
			SplittaLocale = false;

			Open(fName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

			if (!openOk)
				return -1;
			return 0;
		}

		/// <summary>
		/// Splits LNA files into single files
		/// </summary>
		/// <param name="fileName">Data file path</param>
		/// <param name="loadLna">Load also the LNA file</param>
		/// <param name="overwrite">Overwrite existing files</param>
		/// <returns>Number of new generated lng files</returns>
		internal int SplitMessageSingle(string fileName, bool loadLna, 
			bool overwrite)
		{
			if (!File.Exists(fileName))
				return 0;

			if (Path.GetExtension(fileName).ToLowerInvariant() != ".lng" && 
				Path.GetExtension(fileName).ToLowerInvariant() != ".lna")
				return 0;

			string destPath, destName;
			try
			{
				destPath = Path.GetDirectoryName(fileName);
				destName = Path.GetFileNameWithoutExtension(fileName);
				if (destPath == null || destPath == "" || destName == null || destName == "")
					return 0;
			}
			catch
			{
				return 0;
			}

			CultureInfo Info = null;

			string culEnglishName = string.Empty;
			string culLocalName = string.Empty;
			string culLetteraLng = string.Empty;
			string culLcid = string.Empty;
			string culCultureName = string.Empty;
			int culVal = 0;
			int idVal = 0;
			int idValMax = 0;
			bool changed = false;

			int totFileGenerated = 0;
			int totFileError = 0;
			int filesExists = 0;
			
			XmlDocument dataDoc = new XmlDocument();
			dataDoc.XmlResolver = null;

			string pathName = fileName;

			string destPathName = string.Empty;
			
			int nMaxLoop = 2;
			bool isLna = Path.GetExtension(fileName).ToLowerInvariant() == ".lng";
			
			//Little bit of brute force to load lng and/or lna files
			for (int nLoop=0; nLoop<nMaxLoop; nLoop++)
			{
				try
				{
					fs = new FileStream(pathName, FileMode.Open, FileAccess.Read, 
						FileShare.ReadWrite); 
					dataDoc.Load(fs);
					fs.Close();
				}
				catch
				{
					if (fs != null)
						fs.Close();
					//eliminate created file if any
					if (dataDoc != null)
						dataDoc.RemoveAll();
					return totFileGenerated;
				}

				XmlNode langXmlNode = dataDoc.SelectSingleNode("lang");
				XmlNode destXmlNode = null;
				while (langXmlNode != null)
				{
					culEnglishName = LeggiAttributo(langXmlNode, "lang");
						//nome della lingua
					culLocalName = LeggiAttributo(langXmlNode, "name");
						//identificativo lingua
					if (culLocalName != null && culLocalName != "")
					{
						if (string.Compare(culLocalName, "chs", StringComparison.CurrentCultureIgnoreCase) == 0)
							culLocalName = "zhs";
						else
						if (string.Compare(culLocalName, "cht", StringComparison.CurrentCultureIgnoreCase) == 0)
							culLocalName = "zht";
					}
					else
					{
						//cerca se presente con il nome vero dei file 
						//(negli altri Ã¨ usato il nome standard di Windows)
						culLocalName = LeggiAttributo(langXmlNode, "jlocale");
					}
					if (culLocalName != null && culLocalName != "" && 
						LanguageSettings.MatchLangWin(culLocalName, ref Info))
					{
						culLetteraLng = Info.ThreeLetterWindowsLanguageName.ToUpperInvariant();
						culEnglishName = Info.EnglishName;

						culLcid = Info.TextInfo.LCID.ToString("X");
						if (culLcid.Length == 1)
							culLcid = "000" + culLcid;
						else
							culLcid = "00" + culLcid.Substring(culLcid.Length - 2, 2);

						culCultureName = Info.TextInfo.CultureName;
						if ((culVal = culCultureName.IndexOf("_", StringComparison.InvariantCultureIgnoreCase)) > 0)
							culCultureName = culCultureName.Substring(0, culVal);

						destPathName = destPath + @"\" + destName + "_" + culLetteraLng + ".lng";
						bool fileExists = File.Exists(destPathName);
						if (fileExists && !overwrite)
							filesExists ++;
						else if (fileExists)
							fileExists = !CadUtily.EliminaFile(destPathName);
						
						if (!fileExists)
						{
							XmlWriter writer = null;
							try
							{
								XmlWriterSettings settings = new XmlWriterSettings();
								settings.Indent = true;

								writer = XmlWriter.Create(destPathName, settings);
								writer.WriteStartDocument();
								writer.WriteStartElement("lang");

								writer.WriteStartElement("mb");
								writer.WriteAttributeString("lang", culEnglishName);
								writer.WriteAttributeString("name", culLetteraLng.ToLowerInvariant());
								writer.WriteAttributeString("LCID", culLcid);
								writer.WriteAttributeString("jlocale", "java.util.Locale", null, culCultureName);

								idValMax = idVal = 0;

								currNode = langXmlNode.FirstChild;
								while (currNode != null)
								{
									culEnglishName = string.Empty;
									culLcid = string.Empty;

									if (currNode.NodeType == XmlNodeType.Element)
									{
										// leggo id
										idVal = CastToInt(LeggiAttributo(currNode, "id"), 0);
										if (idVal > idValMax)
										{
											idValMax = idVal;

											try
											{
												culEnglishName = currNode.InnerText;
											}
											catch
											{
											}
										
											// Leggo changed flag
											changed = !string.IsNullOrEmpty(LeggiAttributo(currNode, "changed"));

											destXmlNode = currNode.FirstChild;
											while (destXmlNode != null)
											{
												if (destXmlNode.NodeType == XmlNodeType.Comment)
												{
													try
													{
														culLcid = destXmlNode.InnerText;
													}
													catch
													{
													}
													break;
												}
												destXmlNode = destXmlNode.NextSibling;
											}
										
											writer.WriteStartElement("mb");
											writer.WriteAttributeString("id", idVal.ToString());
											if (changed)
												writer.WriteAttributeString("changed", "1");
											if (culLcid != null && culLcid != "")
												writer.WriteComment(culLcid);
											if (culEnglishName != null && culEnglishName != "")
												writer.WriteValue(culEnglishName);
											writer.WriteEndElement();
										}
									}
									else if (currNode.NodeType == XmlNodeType.Comment)
									{
										try
										{
											culEnglishName = currNode.InnerText;
										}
										catch
										{
										}
										if (culEnglishName != null && culEnglishName != "")
											writer.WriteComment(culEnglishName);
									}

									currNode = currNode.NextSibling;
								}

								writer.WriteEndElement();
								writer.WriteEndElement();
								writer.WriteEndDocument();
								writer.Flush();
								writer.Close();
								totFileGenerated++;
							}
							catch
							{
								if (writer != null)
									writer.Close();
								CadUtily.EliminaFile(destPathName);
								totFileError++;		
							}
						}
					}

					if (langXmlNode.NextSibling == null)
						break;
					langXmlNode = langXmlNode.NextSibling;
				}

				dataDoc.RemoveAll();

				if (totFileGenerated > 0)
				{
					CadUtily.RinominaFile(pathName, pathName + ".obsolete");
				}
				
				//only a lng file goes on with its lna file
				if (!isLna || !loadLna)
					break;

				//we set Lna file as source
				pathName = Path.ChangeExtension(fileName, ".lna");
				//if it doesn't exist we stop
				if (!File.Exists(pathName))
					break;
			}

			return totFileGenerated;
		}

		internal int OpenSingle(string stPath, string stName, bool bWrite)
		{
			ResettaAll();

			if (stPath == null || stPath == "" || stName == null || stName == "")
				return -1;

			if (!CadUtily.ValidateDirectory(stPath))
				return -1;

			if (!CadUtily.ValidateFileName(stName))
				return -1;

			//cannot write on a no present directory
			if (!Directory.Exists(stPath) && !bWrite)
				return -1;

			SplittaLocale = true;

			m_fileName = stPath + @"\" + stName + ".lng";
			m_fileNameOriginal = m_fileName;

			string stLangFix = @"EN";

			string stLang = ((langOpenWIN==null || langOpenWIN=="") ? 
				this.currLangCodeWIN : langOpenWIN);

			string stBaseName = stPath + @"\" + stName + "_" + stLang + @".lng";

			bool localSearch = false;

			//current language and file name
			realLanguage = true;
			m_fileName = stPath + @"\" + stName + "_" + stLang + @".lng";
			if (File.Exists(m_fileName) && IsValidLngSingle(m_fileName, bWrite))
			{
				stLanguage = stLang;
				realLanguage = true;
			}
			else if (bWrite && ForceLngOpen && this.CreateSingle(stLang))
			{
				stLanguage = stLang;
				realLanguage = true;
			}
			else
			{
				//language not forcing, search the new file
				if (ForceLngOpen)
					return -1;

				realLanguage = false;

				//priority to default language
				if (string.Compare(stLang, this.defaultLangCodeWIN, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					m_fileName = stPath + @"\" + stName + "_" + this.defaultLangCodeWIN + @".lng";
					if (File.Exists(m_fileName) && IsValidLngSingle(m_fileName, bWrite))
					{
						stLanguage = this.defaultLangCodeWIN;
						localSearch = true;
					}
				}

				//priority to English language
				if (!localSearch
					&& string.Compare(stLang, stLangFix, StringComparison.InvariantCultureIgnoreCase) != 0
					&& string.Compare(this.defaultLangCodeWIN, stLangFix, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					m_fileName = stPath + @"\" + stName + "_" + stLangFix + @".lng";
					if (File.Exists(m_fileName) && IsValidLngSingle(m_fileName, bWrite))
					{
						stLanguage = stLangFix;
						localSearch = true;
					}
				}
			}

			//we only need to check the existing with file
			if (ForceLngOpen)
				return 0;

			//can I also write the file?
			if (localSearch && bWrite && File.Exists(m_fileName) && !File.Exists(stBaseName))
			{
				if (UpdateSingle(stLang, true))
				{
					//there was an error in finding translated files
					realLanguage = true;
					stLanguage = stLang;
					fileChanged = true;
					m_fileName = stBaseName;
				}
				else
				{
					openOk = false;
				}
			}
			else 
			if (openOk && realLanguage)
			{
				//current language found, I check the fallback language file
				localSearch = false;

				if (string.Compare(stLang, this.defaultLangCodeWIN, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					stBaseName = stPath + @"\" + stName + "_" + this.defaultLangCodeWIN + @".lng";
					localSearch = File.Exists(stBaseName);
				}

				if (!localSearch
					&& string.Compare(stLang, stLangFix, StringComparison.InvariantCultureIgnoreCase) != 0
					&& string.Compare(this.defaultLangCodeWIN, stLangFix, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					stBaseName = stPath + @"\" + stName + "_" + stLangFix + @".lng";
					localSearch = File.Exists(stBaseName);
				}

				if (localSearch)
				{
					//fallback language file found
					m_fileNameEx = stBaseName;
					defLangNode = null;
					usingEx = true;

					try
					{
						fsEx = new FileStream(m_fileNameEx, FileMode.Open, FileAccess.Read,
							FileShare.ReadWrite);
						docEx.Load(fsEx);
						fsEx.Close();
						defLangNode = docEx.SelectSingleNode("lang");
					}
					catch
					{
						if (fsEx != null)
							fsEx.Close();
					}

					//language file found or not?
					if (defLangNode == null)
					{
						usingEx = false;
						m_fileNameEx = string.Empty;
						docEx.RemoveAll();
					}
				}
			}
			else
			if (!openOk && bWrite && CreateSingle(stLang))
			{
				//new language and new file
				realLanguage = true;
				stLanguage = stLang;
				m_fileName = stBaseName;
			}

			if (!openOk)
				//destrutta lingua
				ResettaAll();
			
			if (!openOk) return -1;
			return 0;
		}

		/// <summary>
		/// Verifies a single languages file
		/// </summary>
		/// <param name="fName">File name</param>
		/// <param name="bWrite">if write is allowed or not</param>
		/// <returns>The result of verification</returns>
		private bool IsValidLngSingle(string fName, bool bWrite, string stLang = "")
		{
			ResettaAll();

			if (!File.Exists(fName))
				return false;

			FileMode mode = FileMode.Open;
			FileAccess access = FileAccess.Read;
			FileShare share = FileShare.ReadWrite;

			CultureInfo info = null;

			// verify file exist
			if (!File.Exists(fName))
				return false;

			try
			{
				fs = new FileStream(fName, mode, access, share);
				doc.Load(fs);
				fs.Close();
			}
			catch
			{
				if (fs != null)
					fs.Close();
				return false;
			}

			bool bOk = false;
			XmlAttribute attr = null;
			string enSt = "";
			string lngCode = "";
			string locName = "1";
			string cultureName = "";

			currNode = doc.SelectSingleNode("lang");
			if (currNode != null && currNode.NodeType == XmlNodeType.Element)
			{
				if (stLang != null && stLang != "")
				{
					bOk = LanguageSettings.MatchLangWin(stLang, ref info);
					if (bOk)
					{
						LanguageSettings.MatchLangWin(info,
							ref enSt, ref lngCode, ref locName, ref cultureName);
					}

					enSt = bOk ? locName : currEnglishName;
					if (currNode.Attributes == null || currNode.Attributes["lang"] == null)
					{
						// insert new attribute
						attr = doc.CreateAttribute("lang");
						attr.Value = enSt;
						currNode.Attributes.Append(attr);
					}
					else
					{
						// change with new attribute
						currNode.Attributes["lang"].Value = enSt;
					}

					enSt = bOk ? lngCode : currLangCodeWIN;
					if (currNode.Attributes == null || currNode.Attributes["name"] == null)
					{
						// insert new attribute
						attr = doc.CreateAttribute("name");
						attr.Value = enSt;
						currNode.Attributes.Append(attr);
					}
					else
					{
						// change with new attribute
						currNode.Attributes["name"].Value = enSt;
					}

					enSt = bOk ? cultureName : currCultureName;
					if (currNode.Attributes == null || currNode.Attributes["jlocale"] == null)
					{
						// insert new attribute
						attr = doc.CreateAttribute("jlocale", "java.util.Locale", null);
						attr.Value = enSt;
						currNode.Attributes.Append(attr);
					}
					else
					{
						// change with new attribute
						currNode.Attributes["jlocale"].Value = enSt;
					}
				}

				bOk = true;
			}
			if (!bOk)
				currNode = null;

			if (bOk && currNode != null)
			{
				//all ok
				openOk = true;
				openWrite = bWrite;
				usedLangNode = currNode;

				// read all messages
				currNode = usedLangNode.FirstChild;
				while (currNode != null)
				{
					if (currNode.NodeType == XmlNodeType.Element)
					{
						try
						{
							int msgId = CastToInt(LeggiAttributo(currNode, "id"), 0);
							if (msgId > maxId)
							{
								//max id update
								maxId = msgId;
							}
							try
							{
								msgHash.Add(msgId, currNode.InnerText);
							}
							catch
							{
							}
						}
						catch
						{
						}
					}

					currNode = currNode.NextSibling;
				}

			}
			return openOk;
		}

		/// <summary>
		/// Creates a new languages files
		/// </summary>
		/// <param name="stLang">Language extension to be created</param>
		/// <returns>The result of creation</returns>
		private bool CreateSingle(string stLang)
		{
			if (!SplittaLocale)
				return false;

			ResettaAll();

			string lng = (stLang==null || stLang=="") ? currLangCodeWIN : stLang;

			doc.RemoveAll();

			CultureInfo info = null;
			if (!LanguageSettings.MatchLangWin(lng, ref info))
				//language doesn't exists in the operating system list
				return false;

			string enSt = string.Empty;
			string localName = string.Empty;
			string cultureName = string.Empty;
			LanguageSettings.MatchLangWin(info, ref enSt, ref lng, ref localName, ref cultureName);

			lng = info.ThreeLetterWindowsLanguageName.ToUpperInvariant();

			XmlDeclaration decl;
			decl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(decl);

			XmlElement docElem, elem;
			XmlAttribute attr;

			docElem = doc.CreateElement("lang");
			doc.AppendChild(docElem);

			elem = doc.CreateElement("mb");
			attr = doc.CreateAttribute("lang");
			attr.Value = localName;
			elem.SetAttributeNode(attr);

			attr = doc.CreateAttribute("name");
			attr.Value = lng.ToLowerInvariant();
			elem.SetAttributeNode(attr);

			attr = doc.CreateAttribute("jlocale", "java.util.Locale", null);
			attr.Value = cultureName;
			elem.SetAttributeNode(attr);
			docElem.AppendChild(elem);

			currNode = doc.SelectSingleNode("lang");
			if (currNode != null)
			{
				//language created
				openOk = true;
				openWrite = true;
				usedLangNode = currNode;
				return true;
			}

			doc.RemoveAll();
			return false;
		}

		/// <summary>
		/// Updates a single language file
		/// </summary>
		/// <param name="stLang"></param>
		/// <returns></returns>
		private bool UpdateSingle(string stLang, bool _allCheck)
		{
			CultureInfo info = null;
			XmlAttribute attr = null;

			string enSt = "";
			string lngCode = "";
			string locName = "1";
			string cultureName = "";

			bool bOk = false;

			currNode = doc.SelectSingleNode("lang");
			if (currNode == null || currNode.NodeType != XmlNodeType.Element)
				return false;

			if (stLang != null && stLang != "")
				bOk = LanguageSettings.MatchLangWin(stLang, ref info);

			if (bOk)
			{
				LanguageSettings.MatchLangWin(info,
					ref enSt, ref lngCode, ref locName, ref cultureName);

				if (currNode.Attributes == null || currNode.Attributes["lang"] == null)
				{
					// insert new attribute
					attr = doc.CreateAttribute("lang");
					attr.Value = locName;
					currNode.Attributes.Append(attr);
				}
				else
				{
					// change with new attribute
					currNode.Attributes["lang"].Value = locName;
				}
				if (currNode.Attributes == null || currNode.Attributes["name"] == null)
				{
					// insert new attribute
					attr = doc.CreateAttribute("name");
					attr.Value = lngCode;
					currNode.Attributes.Append(attr);
				}
				else
				{
					// change with new attribute
					currNode.Attributes["name"].Value = lngCode;
				}
				if (currNode.Attributes == null || currNode.Attributes["jlocale"] == null)
				{
					// insert new attribute
					attr = doc.CreateAttribute("jlocale", "java.util.Locale", null);
					attr.Value = cultureName;
					currNode.Attributes.Append(attr);
				}
				else
				{
					// change with new attribute
					currNode.Attributes["jlocale"].Value = cultureName;
				}
			}

			if (_allCheck)
			{
				currNode = currNode.FirstChild;
				while (currNode != null)
				{
					if (currNode.NodeType == XmlNodeType.Element)
					{
						if (currNode.Attributes == null || currNode.Attributes["changed"] == null)
						{
							// insert new attribute
							attr = doc.CreateAttribute("changed");
							attr.Value = "1";
							currNode.Attributes.Append(attr);
						}
					}

					currNode = currNode.NextSibling;
				}
			}
			return true;

		}

		/// <summary>
		/// Chiude lingua ed eventualmente salva
		/// </summary>
		/// <param name="bWrite">se scrittura permessa</param>
		/// <param name="bModifyAll">meccanismo agg. messaggi su altri linguaggi</param>
		/// <param name="bRetry">riuso tabella lingue</param>
		/// <returns></returns>
		internal bool Close(bool bWrite, bool bModifyAll, bool bRetry)
		{
			if (!bWrite)
				fileChanged = false;
			else
				modifyAll = bModifyAll;
			return Close(bRetry);
		}

		/// <summary>
		/// Saves changes to file
		/// </summary>
		/// <param name="bRetry"></param>
		/// <returns></returns>
		internal bool Close(bool bRetry)
		{
			bool bOk = true;

			if (openWrite && fileChanged)
			{
				XmlNode langNode = usedLangNode;
				
				if (!SplittaLocale && usingEx && foundEx)
				{
					delMessagesFromLanguage(langNode);
					//if any "real" language with not translated messages
					addMessagesToLanguage(docEx, langNode, false);
				}
				else
				{
					delMessagesFromLanguage(langNode);
					addMessagesToLanguage(doc, langNode, false);
				}

				//verify update all language
				if (modifyAll && !SplittaLocale)
				{
					//update all language
					langNode = doc.SelectSingleNode("lang");
					while (langNode != null)
					{
						if (!foundEx && (usedLangNode == langNode))
						{
							langNode = langNode.NextSibling;
							continue;
						}

						delMessagesFromLanguage(langNode);
						addMessagesToLanguage(doc, langNode, true);
						langNode = langNode.NextSibling;
					}
					//verify if there is a second language file
					if (!SplittaLocale && usingEx)
					{
						//update all language
						langNode = docEx.SelectSingleNode("lang");
						while (langNode != null)
						{
							if (foundEx && (usedLangNode == langNode))
							{
								langNode = langNode.NextSibling;
								continue;
							}

							delMessagesFromLanguage(langNode);
							addMessagesToLanguage(docEx, langNode, true);
							langNode = langNode.NextSibling;
						}
					}
				}// update all language

				//try to save file
				try
				{
					using (fs = new FileStream(m_fileName, FileMode.Create,
						FileAccess.Write, FileShare.None))
					{
						fs.SetLength(0);
						doc.Save(fs);
						fs.Close();
					}
				}
				catch
				{
					if (fs != null)
						fs.Close();
					bOk = false;
				}

				if (!SplittaLocale && usingEx)
				{
					//language file also exists
					//try to save file
					try
					{
						using (fsEx = new FileStream(this.m_fileNameEx, FileMode.Create,
							FileAccess.Write, FileShare.None))
						{
							fsEx.SetLength(0);
							docEx.Save(fsEx);
							fsEx.Close();
						}
					}
					catch
					{
						if (fsEx != null)
							fsEx.Close();
						bOk = false;
					}
				}

				if (SplittaLocale && bOk)
				{
					string fPath = "";
					string fName = "";
					string fLang = Path.GetFileNameWithoutExtension(m_fileName);

					try
					{
						fPath = Path.GetDirectoryName(m_fileNameOriginal);
						fName = Path.GetFileNameWithoutExtension(m_fileNameOriginal);
					}
					catch
					{
						fPath = "";
						fName = "";
					}

					if ((modifyAll && delMsgVec != null && delMsgVec.Count > 0) ||
						(modifyAll && addMsgSList != null && addMsgSList.Count > 0))
					{
						//verifica file nella directory
						string[] vStr = null;
						try
						{
							vStr = Directory.GetFiles(
								fPath,
								fName + "_???" + ".lng",
								SearchOption.TopDirectoryOnly);
						}
						catch
						{
							vStr = null;
						}

						if (vStr != null && vStr.Length != 0)
						{
							foreach (string fname in vStr)
							{
								string fileLang = Path.GetFileNameWithoutExtension(fname);
								if (string.Compare(fileLang, fLang,
									StringComparison.InvariantCultureIgnoreCase) != 0 &&
									fileLang.Length != 1 + fName.Length)
								{
									//non carico lingua me corrente
									fileLang = fileLang.Substring(fName.Length).ToUpperInvariant();
									if (fileLang.Length == 4 && fileLang[0] == '_')
									{
										//eventuale codifica corretta
										fileLang = fileLang.Substring(1);
										if (LanguageSettings.MatchLangWin(fileLang))
										{
											//file lingua formalmente corretto
											try
											{
												fsEx = new FileStream(fname, FileMode.Open, FileAccess.Read,
													FileShare.ReadWrite);
												docEx.Load(fsEx);
												fsEx.Close();

												//cancellazione
												if (modifyAll)
												{
													langNode = docEx.SelectSingleNode("lang");
													while (langNode != null)
													{
														delMessagesFromLanguage(langNode);
														break;
													}
												}

												// aggiornamento
												if (modifyAll)
												{
													langNode = docEx.SelectSingleNode("lang");
													while (langNode != null)
													{
														addMessagesToLanguage(docEx, langNode, true);
														break;
													}
												}

												//salvataggio file
												using (fsEx = new FileStream(fname, FileMode.Create,
													FileAccess.Write, FileShare.None))
												{
													fsEx.SetLength(0);
													docEx.Save(fsEx);
													fsEx.Close();
												}
											}
											catch
											{
												if (fsEx != null)
													fsEx.Close();
											}
											docEx.RemoveAll();
										}
									}
								}
							}
						}
					}// cancellazione ed aggiornamento

					//file che descrive la struttura delle messaggistiche
					fLang = fPath + @"\" + fName + ".cfg";
					if (!File.Exists(fLang))
					{
						UpdateSingle("EN", true);

						//solo se non esiste
						try
						{
							using (fs = new FileStream(fLang, FileMode.Create,
								FileAccess.Write, FileShare.None))
							{
								fs.SetLength(0);
								doc.Save(fs);
								fs.Close();
							}
						}
						catch
						{
							if (fs != null)
								fs.Close();
						}
					}
				}
			}

			if (bOk || !bRetry)
				//destrutta teba lingue
				ResettaAll();
			return bOk;
		}

		/// <summary>
		/// Resetta totalmente l'oggetto
		/// </summary>
		private void ResettaAll()
		{
			openOk = false;
			openWrite = false;
			realLanguage = false;
			stLanguage = "";
			defLangNode = null;
			usedLangNode = null;

			usingEx = false;
			foundEx = false;
			foundDefEx = false;
			m_fileNameEx = string.Empty;
			maxId = 0;
			
			// forzatura chiusura stream
			try
			{
				if (fs != null)
					fs.Close();

				if (fsEx != null)
					fsEx.Close();
			}
			catch
			{
			}

			doc.RemoveAll();
			docEx.RemoveAll();

			msgHash.Clear();
			delMsgVec.Clear();
			addMsgSList.Clear();
			copyMsgSList.Clear();
			fileChanged = false;
		}

		/// <summary>
		/// Get a message 
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		internal string GetMessage(int index)
		{
			return GetMessage(index, this._useDefault);
		}

		/// <summary>
		/// Get the message
		/// </summary>
		/// <param name="index"></param>
		/// <param name="useDefault">If the language is not present uses default</param>
		/// <returns></returns>
		internal string GetMessage(int index, bool useDefault)
		{
			if (index < 0)
				return "";

			if (!useDefault || defLangNode == null)
			{
				// this should be faster
				return (msgHash.ContainsKey(index) ? (String)msgHash[index] : "");
			}

			string message = (msgHash.ContainsKey(index) ? (String)msgHash[index] : "");
			if (message != null && message != "")
				return message;

			currNode = defLangNode.FirstChild;
			while (currNode != null)
			{
				if (currNode.NodeType == XmlNodeType.Element)
				{
					try
					{
						int msgId = CastToInt(LeggiAttributo(currNode, "id"), 0);
						if (msgId == index)
						{
							try
							{
								return currNode.InnerText;
							}
							catch
							{
								return "";
							}
						}
						else
						{
							//ordinati secondo ID, se trovato id maggiore esco
							if (msgId > index)
								return "";
						}
					}
					catch
					{
					}
				}

				currNode = currNode.NextSibling;
			}

			return "";
		}

		/// <summary>
		/// Imposta messaggio
		/// </summary>
		/// <param name="index"></param>
		/// <param name="message"></param>
		internal void SetMessage(int index, string message)
		{
			if (!openWrite) return;
			if (index < 0) return;

			msgHash[index] = message;
			addMsgSList[index] = message;
			copyMsgSList[index] = "";

			// se era prevista la cancellazione del message lo tolgo
			if (delMsgVec.Contains(index))
				delMsgVec.Remove(index);

			// aggiorna massimo id inserito
			if (index > maxId)
				maxId = index;

			fileChanged = true;
		}

		/// <summary>
		/// Copia messaggio da indexFrom a indexFromEnd in index 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="indexFrom"></param>
		/// <param name="indexFromEnd"></param>
		internal void CopyMessage(int index, int indexFrom, int indexFromEnd)
		{
			if (!openWrite) return;
			if (indexFrom < 0 || index < 0 || indexFrom == index) return;
			int k = 0;
			if (indexFromEnd > indexFrom)
			{
				if (index > indexFrom && index <= indexFromEnd) return;
				k = indexFromEnd - indexFrom + index;
				if (k >= indexFrom && k <= indexFromEnd) return;
			}

			int i = index;
			string StrMsg = "";
			k = indexFrom;
			for (; ; )
			{
				StrMsg = "";
				if (msgHash.ContainsKey(k))
					StrMsg = (msgHash[k]) == null ? String.Empty : msgHash[k].ToString();

				msgHash[i] = StrMsg;
				addMsgSList[i] = StrMsg;
				copyMsgSList[i] = k.ToString();

				// se era prevista la cancellazione del message lo tolgo
				if (delMsgVec.Contains(i))
					delMsgVec.Remove(i);

				// aggiorna massimo id inserito
				if (i > maxId)
					maxId = i;

				//vero ciclo
				if (indexFromEnd <= indexFrom || k == indexFromEnd)
					break;

				k++;
				i++;
			}
			fileChanged = true;
		}

		/// <summary>
		/// Cancella messaggio
		/// </summary>
		/// <param name="index"></param>
		internal void DelMessage(int index)
		{
			if (openWrite && msgHash.ContainsKey(index))
			{
				msgHash.Remove(index);

				delMsgVec.Add(index);
				if (addMsgSList.ContainsKey(index))
					addMsgSList.Remove(index);
				if (copyMsgSList.ContainsKey(index))
					copyMsgSList.Remove(index);

				// Ã¨ stato cancellato l'ultimo - rideterminare massimo id inserito
				if (index == maxId)
					RecalculateMaxID();

				fileChanged = true;
			}
		}

		/// <summary>
		/// Ritorna ultimo id
		/// </summary>
		/// <returns></returns>
		internal int GetLastID()
		{
			return maxId;
		}

		/// <summary>
		///  Ritorna primo id libero a partire da from
		/// </summary>
		/// <param name="from"></param>
		/// <returns></returns>
		internal int GetFreeID(int from)
		{
			int i;
			if (from == -1)
				i = 0;
			else
				i = from;
			while (msgHash.ContainsKey(i))
			{
				i++;
			}
			return i;
		}

		/// <summary>
		/// Ritorna primo id valido pari a from + 1 - altrimenti -1
		/// </summary>
		/// <param name="from"></param>
		/// <returns></returns>
		internal int GetValidID(int from)
		{
			int i = from + 1;
			if (i > maxId)
				return -1;
			while (!msgHash.ContainsKey(i))
			{
				i++;
			}
			return i;

		}

		/// <summary>
		/// Returns language check flag if it is for real or the string NO_LNG
		/// </summary>
		/// <returns></returns>
		internal bool UseCurrentLanguage()
		{
			return realLanguage;
		}

		/// <summary>
		/// Apertura lingua indicata
		/// </summary>
		/// <param name="fName">Nome file, </param>
		/// <param name="mode"></param>
		/// <param name="access"></param>
		/// <param name="share"></param>
		private void Open(string fName, FileMode mode, FileAccess access, FileShare share)
		{
			SplittaLocale = false;
			ResettaAll();

			if (Path.GetExtension(fName).ToLowerInvariant() != ".lng")
				return;

			m_fileName = fName;
			m_fileNameEx = Path.ChangeExtension(m_fileName, ".lna");

			if (access == FileAccess.ReadWrite || access == FileAccess.Write)
			{
				//Writable file, MEGA crea il file se non esiste
				if (!File.Exists(m_fileName))
				{
					CreateEmptyLangs(m_fileName);
				}
				//impossibile creare
				if (!File.Exists(m_fileName))
					return;
				openWrite = true;
			}
			else
			{
				//file solo lettura
				if (!File.Exists(m_fileName))
					return;
			}

			try
			{
				fs = new FileStream(m_fileName, mode, access, share);
				doc.Load(fs);
				fs.Close();
			}
			catch
			{
				if (fs != null)
					fs.Close();
				openWrite = false;
				return;
			}

			//open file EX if exists - without format verification
			if (File.Exists(m_fileNameEx))
			{
				usingEx = true;
				try
				{
					fsEx = new FileStream(m_fileNameEx, mode, access, share);
					docEx.Load(fsEx);
					fsEx.Close();
				}
				catch
				{
					if (fsEx != null)
						fsEx.Close();
					usingEx = false;
				}
			}

			//language opening mechanism
			bool bfind = false;
			string st = ((langOpenWIN == null || langOpenWIN == "") ?  
				currLangCodeWIN : langOpenWIN);
			string sd = defaultLangCodeWIN;
			string en = "EN";

			//removes double elements
			if (string.Compare(st, en, StringComparison.InvariantCultureIgnoreCase) == 0 || 
				string.Compare(sd, en, StringComparison.InvariantCultureIgnoreCase) == 0)
				en = string.Empty;
			if (string.Compare(st, sd, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				sd = en;
				en = string.Empty;
			}

			currNode = doc.SelectSingleNode("lang");
			while (!bfind || defLangNode==null)
			{
				if (currNode == null)
					break;
				if (!ForceLngOpen)
				{
					if (defLangNode == null && 
						!string.IsNullOrEmpty(sd) && 
						LeggiAttributo(
							currNode,"name").ToUpperInvariant() == sd)
						defLangNode = currNode;
				
					if (!bfind && LeggiAttributo(
						currNode,"name").ToUpperInvariant() == st)
					{
						bfind = true;
						break;
					}
				}
				else
				{
					// forces search
					if (LeggiAttributo(
						currNode,"name").ToUpperInvariant() == st)
					{
						bfind = true;
						break;
					}
				}

				if (currNode.NextSibling == null)
					break;
				currNode = currNode.NextSibling;
			}
			
			if (bfind && defLangNode==null && !string.IsNullOrEmpty(sd) && !ForceLngOpen)
			{
				//search of default language
				bfind = false;
				defLangNode = doc.SelectSingleNode("lang");
				while (!bfind)
				{
					if (defLangNode == null)
						break;

					if (LeggiAttributo(
						defLangNode, "name").ToUpperInvariant() == sd)
					{
						bfind = true;
						break;
					}
					if (defLangNode.NextSibling == null)
						break;
					defLangNode = defLangNode.NextSibling;
				}

				if (!bfind)
					defLangNode = null;

				bfind = true;	//End
			}

			// SEARCH on second language file
			if (!bfind && usingEx)
			{
				currNode = docEx.SelectSingleNode("lang");
				while (!bfind)
				{
					if (currNode == null)
						break;
					if (!ForceLngOpen)
					{
						if (defLangNode == null && 
							LeggiAttributo(
							currNode,"name").ToUpperInvariant() == defaultLangCodeWIN)
						{
							defLangNode = currNode;
							foundDefEx = true;
						}
				
						if (LeggiAttributo(
							currNode,"name").ToUpperInvariant() == st)
						{
							bfind = true;
							foundEx = true;
							break;
						}
					}
					else
					{
						// forces search
						if (LeggiAttributo(
							currNode,"name").ToUpperInvariant() == st)
						{
							bfind = true;
							foundEx = true;
							break;
						}
					}

					if (currNode.NextSibling == null)
						break;
					currNode = currNode.NextSibling;
				}
			}
			
			if (bfind && usingEx && defLangNode==null && !string.IsNullOrEmpty(sd) && !ForceLngOpen)
			{
				//search of default language
				bfind = false;
				defLangNode = docEx.SelectSingleNode("lang");
				while (!bfind)
				{
					if (defLangNode == null)
						break;

					if (LeggiAttributo(
						defLangNode, "name").ToUpperInvariant() == sd)
					{
						bfind = true;
						foundDefEx = true;
						break;
					}
					if (defLangNode.NextSibling == null)
						break;
					defLangNode = defLangNode.NextSibling;
				}

				if (!bfind)
					defLangNode = null;

				bfind = true;	//End
			}
			
			//previously unknown language
			if (bfind && defLangNode==null && !string.IsNullOrEmpty(en) && !ForceLngOpen)
			{
				//search for EN language
				bfind = false;
				defLangNode = doc.SelectSingleNode("lang");
				while (!bfind)
				{
					if (defLangNode == null)
						break;

					if (LeggiAttributo(
						defLangNode, "name").ToUpperInvariant() == en)
					{
						bfind = true;
						break;
					}
					if (defLangNode.NextSibling == null)
						break;
					defLangNode = defLangNode.NextSibling;
				}

				if (!bfind)
					defLangNode = null;

				bfind = true;	//FIN
			}

			//previously unknown language EX
			if (bfind && usingEx && defLangNode==null && !string.IsNullOrEmpty(en) && !ForceLngOpen)
			{
				//search for EN language
				bfind = false;
				defLangNode = docEx.SelectSingleNode("lang");
				while (!bfind)
				{
					if (defLangNode == null)
						break;

					if (LeggiAttributo(
						defLangNode, "name").ToUpperInvariant() == en)
					{
						bfind = true;
						foundDefEx = true;
						break;
					}
					if (defLangNode.NextSibling == null)
						break;
					defLangNode = defLangNode.NextSibling;
				}

				if (!bfind)
					defLangNode = null;

				bfind = true;	//FIN
			}

			if (!bfind)
			{
				//language not forced (that is the file loaded language)
				//previously unknown language in single file is absent, it will be rebuilt
				//with forcing mechanism we will write in original language
				//therefore LanguageCurrent is set false
				realLanguage = false;
				if (!ForceLngOpen)
				{
					// defLangNode language default file
					currNode = defLangNode;
					foundEx = foundDefEx;
					defLangNode = null;
					foundDefEx = false;
					if (currNode != null)
					{
						//default language loaded - as language name the search
						//or the current name are used
						bfind = true;	
						stLanguage = sd;
					}
				}
			}
			else
			{
				realLanguage = true;
				stLanguage = st;
			}

			//search for default language for current file version
			if (bfind && !realLanguage && !string.IsNullOrEmpty(en))
			{
				//search for EN language
				bfind = false;
				defLangNode = doc.SelectSingleNode("lang");
				while (!bfind)
				{
					if (defLangNode == null)
						break;
					if (LeggiAttributo(
						defLangNode, "name").ToUpperInvariant() == en)
					{
						bfind = true;
						break;
					}
					if (defLangNode.NextSibling == null)
						break;
					defLangNode = defLangNode.NextSibling;
				}

				if (!bfind && usingEx)
				{
					defLangNode = docEx.SelectSingleNode("lang");
					while (!bfind)
					{
						if (defLangNode == null)
							break;
						if (LeggiAttributo(
							defLangNode, "name").ToUpperInvariant() == en)
						{
							bfind = true;
							foundDefEx = true;
							break;
						}
						if (defLangNode.NextSibling == null)
							break;
						defLangNode = defLangNode.NextSibling;
					}
				}

				if (!bfind)
					defLangNode = null;

				bfind = true;	//FIN
			}

			if (bfind && currNode != null)
			{
				//all right
				openOk = true;
				usedLangNode = currNode;

				// loads all messages
				currNode = usedLangNode.FirstChild;
				while (currNode != null)
				{
					if (currNode.NodeType == XmlNodeType.Element)
					{
						try
						{
							int msgId = CastToInt(LeggiAttributo(currNode, "id"), 0);
							if (msgId > maxId)
							{
								//update max id
								maxId = msgId;
							}
							try
							{
								msgHash.Add(msgId, currNode.InnerText);
							}
							catch
							{
							}
						}
						catch
						{
						}
					}

					currNode = currNode.NextSibling;
				}
			}

			if (!openOk)
			{
				// no update of closing
				usingEx = false;
				openWrite = false;
			}

			if (!foundEx && !foundDefEx && usingEx && !openWrite)
			{
				// no update of closing
				docEx.RemoveAll();
				usingEx = false;
			}
		}

		/// <summary>
		/// Metodo che crea le versioni inglesi delle lingue
		/// </summary>
		/// <param name="fileName"></param>
		private void CreateEmptyLangs(string fileName)
		{
			XmlAttribute attr;

			XmlDocument tmpdoc = new XmlDocument();
			XmlDeclaration decl;

			decl = tmpdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			tmpdoc.AppendChild(decl);

			XmlElement tmpdocElem;
			XmlElement tmpelem;
			tmpdocElem = tmpdoc.CreateElement("lang");
			tmpdoc.AppendChild(tmpdocElem);

			foreach (string pc in new string[] {
				"American English,enu,0409",
				"Arabic - Saudi Arabia,arq,0C01",
				"English,eng,0809",
				"French,fra,040C",
				"German,deu,0407",
				"Italian,ita,0410",
				"Japanese,jpn,0411",
				"Norwegian - Bokml,nor,0414",
				"Norwegian - Nynorsk,non,0814",
				"Polish,plk,0415",
				"Portuguese - Portugal,ptg,0816",
				"Portuguese - Brazil,ptb,0416",
				"Romanian - Romania,rom,0418",
				"Russian,rus,0419",
				"Slovenian,sls,0424",
				"Spanish - Spain (Int)/Castilian - Espaol,esn,0C0A",
				"Spanish - Latin America/Espaol de Latinoamrica,esm,540A",
				"Swedish,sve,041D",
				"Turkish,trk,041F",
			})
			{
				// trasforma riga in un vettore di stringhe
				string[] sc = ParseLang(pc);
				// carica come elemento XML
				tmpelem = tmpdoc.CreateElement("mb");

				attr = tmpdoc.CreateAttribute("lang");
				attr.Value = sc[0];
				tmpelem.SetAttributeNode(attr);
				
				attr = tmpdoc.CreateAttribute("name");
				attr.Value = sc[1];
				tmpelem.SetAttributeNode(attr);
				
				attr = tmpdoc.CreateAttribute("LCID");
				attr.Value = sc[2];
				tmpelem.SetAttributeNode(attr);

				tmpdocElem.AppendChild(tmpelem);
			}

			//inserisco i file di base inglesi
			try
			{
				using (FileStream tmpfs = new FileStream(fileName, FileMode.Create,
					FileAccess.Write, FileShare.None))
				{
					tmpfs.SetLength(0);
					tmpdoc.Save(tmpfs);
					tmpfs.Close();
				}
			}
			catch
			{
				//non deve succedere
			}
			tmpdoc.RemoveAll();
		}

		/// <summary>
		/// Serve per creare le lingue di base
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private string[] ParseLang(string str)
		{
			string stEn;
			string stLet;
			string stLcid;
			string stFlg = "EN-US";
			switch (str)
			{
				case "American English,enu,0409":
					stEn = "English_United_States";
					stLet = "enu";
					stLcid = "0409";
					break;
				case "Arabic - Saudi Arabia,arq,0C01":
					stEn = "Arabic_Saudi_Arabia";
					stLet = "arq";
					stLcid = "0401";
					stFlg = "AR-SA";
					break;
				case "English,eng,0809":
					stEn = "English_United_Kingdom";
					stLet = "eng";
					stLcid = "0809";
					break;
				case "French,fra,040C":
					stEn = "French";
					stLet = "fra";
					stLcid = "040c";
					break;
				case "German,deu,0407":
					stEn = "German";
					stLet = "deu";
					stLcid = "0407";
					break;
				case "Italian,ita,0410":
					stEn = "Italian";
					stLet = "ita";
					stLcid = "0410";
					break;
				case "Japanese,jpn,0411":
					stEn = "Japanese";
					stLet = "jpn";
					stLcid = "0411";
					break;
				case "Norwegian - Bokml,nor,0414":
					stEn = "Norwegian_Bokml";
					stLet = "nor";
					stLcid = "0414";
					break;
				case "Norwegian - Nynorsk,non,0814":
					stEn = "Norwegian_Nynorsk";
					stLet = "non";
					stLcid = "0814";
					break;
				case "Polish,plk,0415":
					stEn = "Polish";
					stLet = "plk";
					stLcid = "0415";
					break;
				case "Portuguese - Portugal,ptg,0816":
					stEn = "Portuguese";
					stLet = "ptg";
					stLcid = "0816";
					break;
				case "Portuguese - Brazil,ptb,0416":
					stEn = "Portuguese_Brazil";
					stLet = "ptb";
					stLcid = "0416";
					break;
				case "Romanian - Romania,rom,0418":
					stEn = "Romanian";
					stLet = "rom";
					stLcid = "0418";
					break;
				case "Russian,rus,0419":
					stEn = "Russian";
					stLet = "rus";
					stLcid = "0419";
					break;
				case "Slovenian,sls,0424":
					stEn = "Slovenian";
					stLet = "sls";
					stLcid = "0424";
					break;
				case "Spanish - Spain (Int)/Castilian - Espaol,esn,0C0A":
					stEn = "Spanish_Modern_Sort";
					stLet = "esn";
					stLcid = "0C0A";
					break;
				case "Spanish - Latin America/Espaol de Latinoamrica,esm,540A":
					stEn = "Spanish_Mexican";
					stLet = "esm";
					stLcid = "540A";
					break;
				case "Swedish,sve,041D":
					stEn = "Swedish";
					stLet = "sve";
					stLcid = "041D";
					break;
				case "Turkish,trk,041F":
					stEn = "Turkish";
					stLet = "trk";
					stLcid = "041F";
					break;
				default:
					stEn = "Unknown";
					stLet = "";
					stLcid = "0000";
					break;
			}
			return new String[] { stEn , stLet, stLcid, stFlg };
		}

		/// <summary>
		/// Add new message to language - special objects to manage add and modification of messages
		/// </summary>
		/// <param name="langNode"></param>
		/// <param name="bCheck"></param>
		private void addMessagesToLanguage(XmlDocument doc, XmlNode langNode, bool bCheck)
		{
			if (addMsgSList == null || addMsgSList.Count == 0)
				return;

			XmlElement docElem;
			XmlAttribute attr;
			string StrMsg = string.Empty;
			bool bKeepChanged = false;
			int iPos = 0;
			int iPosMax = -1;
			int oriID = -1;

			currNode = langNode.FirstChild;
			if (currNode != null)
				iPosMax = CastToInt(LeggiAttributo(currNode, "id"), 0);

			for (int i = 0; i < addMsgSList.Count; i++)
			{
				//id del msg gia convertito da via di linguaggio
				iPos = CastToInt(addMsgSList.GetKey(i).ToString(), 0);
				
				//cerco posizione per insert o update
				while (currNode != null && iPosMax < iPos)
				{
					currNode = currNode.NextSibling;
					if (currNode != null)
						iPosMax = CastToInt(LeggiAttributo(currNode, "id"), 0);
				}

				oriID = -1;
				if (copyMsgSList.GetByIndex(i) != null)
					oriID = CastToInt(copyMsgSList.GetByIndex(i).ToString(), -1);

				if (iPosMax == iPos)
				{
					//message exists - update
					//change messages
					StrMsg = addMsgSList.GetByIndex(i).ToString();
					
					//verify flag of unchanged messages
					attr = currNode.Attributes != null ? currNode.Attributes["changed"] : null;
					bKeepChanged = false;
					if (!bCheck && attr != null)
					{
						//normalmente la stringa non termina con "_br"
						//la segnalazione di modificato va propagata sugli altri linguaggi in fase di update
						addMsgSList.SetByIndex(i, StrMsg + "_br");
					}
					else if (bCheck && StrMsg.EndsWith("_br")) //update sugli altri linguaggi
					{
						//il file e' in corso di modifica di messaggio - non resetto flag
						bKeepChanged = true;
					}

					//non cambio se gia scritto
					if (!bCheck || modifyChg || (currNode.InnerText == null || currNode.InnerText == ""))
						currNode.InnerText = StrMsg.Replace("_br", "");

					if (bCheck && !bKeepChanged)
					{

						//change flag
						if (attr != null)
						{
							//scrivo file source e non lo resetto
							attr.Value = "1";
						}
						else
						{
							//scrivo file source e non lo resetto
							attr = doc.CreateAttribute("changed");
							attr.Value = "1";
							currNode.Attributes.Append(attr);
						}
					}
				}
				else
				{
					//message not existent in this language - insert
					docElem = doc.CreateElement("mb");

					if (oriID >= 0 && !CercaMessaggio(langNode, oriID, ref StrMsg))
						oriID = -1;

					if (oriID < 0)
						StrMsg = addMsgSList.GetByIndex(i).ToString();

					docElem.InnerText = StrMsg.Replace("_br", "");

					attr = doc.CreateAttribute("id");
					attr.Value = iPos.ToString();
					docElem.SetAttributeNode(attr);
					if (bCheck)
					{
						attr = doc.CreateAttribute("changed");
						attr.Value = "1";
						docElem.SetAttributeNode(attr);
					}

					try
					{
						if (currNode == null)
						{
							//inserisco alla fine
							langNode.AppendChild(docElem);
							//setto corrente sul nuovo inserito
							currNode = langNode.FirstChild;
						}
						else
						{
							//inserisco nella posizione corrente
							langNode.InsertBefore(docElem, currNode);
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Delete messages for language
		/// </summary>
		/// <param name="langNode"></param>
		private void delMessagesFromLanguage(XmlNode langNode)
		{
			if (delMsgVec == null || delMsgVec.Count==0)
				return;

			XmlNode msgNode = langNode.FirstChild;
			int toBeDel = delMsgVec.Count;
			while (msgNode != null)
			{
				int msgId = CastToInt(LeggiAttributo(msgNode, "id"), 0);
				if (msgNode.NodeType == XmlNodeType.Element && delMsgVec.Contains(msgId))
				{
					try
					{
						XmlNode next = msgNode.NextSibling;
						langNode.RemoveChild(msgNode);
						msgNode = next;
						toBeDel--;
						if (toBeDel==0)
							break;
						continue;
					}
					catch
					{
					}
				}
				msgNode = msgNode.NextSibling;
			}
		}

		/// <summary>
		/// Calcola quale Ã¨ il massimo ID attualmente valido
		/// </summary>
		private void RecalculateMaxID()
		{
			maxId = 0;
			foreach (int id in msgHash.Keys)
			{
				if (id > maxId)
					maxId = id;
			}
		}

		/// <summary>
		/// Estrae il contenuto di un attributo
		/// </summary>
		/// <param name="cNode"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		private string LeggiAttributo(XmlNode cNode, string name)
		{
			if (cNode == null || cNode.Attributes == null)
				return "";
			XmlAttribute attr = (name == null ? null : cNode.Attributes[name]);
			if (attr == null)
				return "";
			return attr.Value;
		}

		/// <summary>
		/// Searches the message for this language
		/// </summary>
		/// <param name="langNode"></param>
		/// <param name="nID"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		private bool CercaMessaggio(XmlNode langNode, int nID, ref string message)
		{
			message = "";
			if (nID < 0)
				return false;

			// scorro nodi till trovare nodo
			XmlNode msgNode = langNode.FirstChild;
			while (msgNode != null)
			{
				if (msgNode.NodeType == XmlNodeType.Element)
				{
					try
					{
						int msgId = CastToInt(
							LeggiAttributo(msgNode, "id"), 0);
						if (msgId == nID)
						{
							message = msgNode.InnerText;
							return true;
						}
					}
					catch
					{
					}
				}

				msgNode = msgNode.NextSibling;
			}
			return false;
		}

		/// <summary>
		/// Converts a string into an integer, true/false included
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="nValDef">Value returned if the conversion fails</param>
		/// <returns></returns>
		private static int CastToInt(string strField, int nValDef)
		{
			if (string.IsNullOrEmpty(strField))
				return nValDef;
			if (string.Compare(strField, bool.TrueString, StringComparison.InvariantCultureIgnoreCase) == 0)
				return 1;
			if (string.Compare(strField, bool.FalseString, StringComparison.InvariantCultureIgnoreCase) == 0)
				return 0;
			int val = 0;
			if (int.TryParse(strField, out val))
				return val;
			return nValDef;
		}
	}

}
