using System;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace RalneVo.CadLibrary.v2
{
    /// <summary>
    ///     Class to manipulate ini file of PassAPerTe
    /// </summary>
    public sealed class LanguageSettings
    {
        // .CTOR

        #region .CTOR

        public LanguageSettings()
        {
            _szTpaIniFullPath = "";
            _MainSection = "";
            _clientName = "";
            _varDirBin = "";
            _varDirSystem = "";
            _varDirCadConfig = "";
            _varDirCadCstConfig = "";
            _varDirCad32Config = "";
            _varDirGraphic = "";
            _varDirProduct = "";
            _varDirList = "";
            _varDirReport = "";
            _varDirTmp = "";
            _varDirStatistics = "";
            arrCustom = new List<StringBuilder>();
            SetStandardDirectories();
        }

        public LanguageSettings(bool enTpaIniXml)
        {
            _szTpaIniFullPath = "";
            _MainSection = "";
            _clientName = "";
            _varDirBin = "";
            _varDirSystem = "";
            _varDirCadConfig = "";
            _varDirCadCstConfig = "";
            _varDirCad32Config = "";
            _varDirGraphic = "";
            _varDirProduct = "";
            _varDirList = "";
            _varDirReport = "";
            _varDirTmp = "";
            _varDirStatistics = "";
            arrCustom = new List<StringBuilder>();
            _enTpaIniXml = enTpaIniXml;
            _MainSection = "";
            SetStandardDirectories();
        }


        public LanguageSettings(string newFolder, string newMachine)
        {
            _szTpaIniFullPath = "";
            _MainSection = "";
            _clientName = "";
            _varDirBin = "";
            _varDirSystem = "";
            _varDirCadConfig = "";
            _varDirCadCstConfig = "";
            _varDirCad32Config = "";
            _varDirGraphic = "";
            _varDirProduct = "";
            _varDirList = "";
            _varDirReport = "";
            _varDirTmp = "";
            _varDirStatistics = "";
            arrCustom = new List<StringBuilder>();
            _enTpaIniXml = false;
            _MainSection = "";
            if (!String.IsNullOrEmpty(newFolder))
                FolderPathIni = newFolder;
            else
                SetStandardDirectories();
            if (!String.IsNullOrEmpty(newMachine))
                SetMachineName(newMachine, false);
        }


        public LanguageSettings(string newFolder, string newMachine, bool enTpaIniXml)
        {
            _szTpaIniFullPath = "";
            _MainSection = "";
            _clientName = "";
            _varDirBin = "";
            _varDirSystem = "";
            _varDirCadConfig = "";
            _varDirCadCstConfig = "";
            _varDirCad32Config = "";
            _varDirGraphic = "";
            _varDirProduct = "";
            _varDirList = "";
            _varDirReport = "";
            _varDirTmp = "";
            _varDirStatistics = "";
            arrCustom = new List<StringBuilder>();
            _enTpaIniXml = enTpaIniXml;
            _MainSection = "";
            if (!String.IsNullOrEmpty(newFolder))
                FolderPathIni = newFolder;
            else
                SetStandardDirectories();
            if (!String.IsNullOrEmpty(newMachine))
                SetMachineName(newMachine, false);
        }

        #endregion .CTOR

        // END .CTOR

        /// <summary>
        /// Restituisce se il file tpgIni e' tpgIni o no
        /// </summary>
        public Boolean IsIniFile
        {
            get
            {
                if (_TpaIniFile == null)
                    return false;
                return _TpaIniFile.IsIniFile;
            }
        }


        public String FullPathIni
        {
            get { return _szTpaIniFullPath; }
        }

        public String FolderPathIni
        {
            get
            {
                if (String.IsNullOrEmpty(_szTpaIniFullPath))
                    return "";
                try
                {
                    return Path.GetDirectoryName(_szTpaIniFullPath);
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _MainSection = "";
                    SetStandardDirectories();
                    return;
                }
                
                if (CadUtily.CreateDirectory(value))
                {
                    _MainSection = "";
                    if (_enTpaIniXml)
                    {
                        _szTpaIniFullPath = value + "\\" + "tpaIni.xml";
                        _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
                    }
                    if ((!_enTpaIniXml) || (!File.Exists(_szTpaIniFullPath)))
                    {
                        _szTpaIniFullPath = value + "\\" + "tpassapi.ini";
                        _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
                    }

                    bool bFileIniEsist = File.Exists(_szTpaIniFullPath);

                    SetStandardDirectories(_szTpaIniFullPath);
                }
            }
        }

        /// <returns>
        /// Gets the directory of the file Executable (UBQ port)
        /// </returns>
        public String GetDirBin()
        {
            return _varDirBin;
        }

        /// <returns>
        /// Gets the directory of the file Executable (executable)
        /// </returns>
        public String GetDirExe()
        {
            return PulisciPath(_varDirBin + "\\executable");
        }

        /// <returns>
        /// Gets the directory of the file Resource (Resource)
        /// </returns>
        public String GetDirLanguage()
        {
            return PulisciPath(_varDirBin + "\\Resource");
        }

        /// <returns>
        /// Restituisce la directory dove sono contenuti i file di help (Resource)
        /// </returns>
        public String GetDirHelp()
        {
            return PulisciPath(_varDirBin + "\\Resource");
        }

        /// <returns>
        /// Gets the general system directory (system)
        /// </returns>
        public String GetDirSystem()
        {
            return _varDirSystem;
        }

        /// <returns>
        /// Gets the report directory (Report)
        /// </returns>
        public String GetDirReport()
        {
            return _varDirReport;
        }

        /// <returns>
        /// Gets the tmp directory (Tmp)
        /// </returns>
        public String GetDirTmp()
        {
            return _varDirTmp;
        }

        /// <returns>
        /// Gets the directory of the file Product  (Prog)
        /// </returns>
        public String GetDirProduct()
        {
            return _varDirProduct;
        }

        /// <returns>
        /// Gets the directory of the file List
        /// </returns>
        public String GetDirList()
        {
            return _varDirList;
        }

        /// <returns>
        /// Gets the technological directory (Technological files)
        /// </returns>
        public String GetDirTecno()
        {
            return PulisciPath(_varDirSystem + "\\Tecno");
        }

        /// <returns>
        /// Gets the directory of the statistics (history)
        /// </returns>
        public String GetDirStatistics()
        {
            return _varDirStatistics;
        }

        /// <returns>
        /// Gets the directory of the file Graphics (Grafica\Pie)
        /// </returns>
        public String GetDirGraphic()
        {
            return _varDirGraphic;
        }

        /// <returns>
        /// Gets the directory of directory firmware (executable\Firmware)
        /// </returns>
        public String GetDirFirmware()
        {
            return PulisciPath(_varDirBin + "\\executable\\Firmware");
        }

        /// <returns>
        /// Gets the directory of the synoptic files (Synoptic)
        /// </returns>
        public String GetDirSynoptic()
        {
            return PulisciPath(_varDirSystem + "\\Synoptic");
        }

        /// <returns>
        /// Gets the clipper version
        /// </returns>
        public Boolean IsClipperHW()
        {
            return _bClipperHW;
        }

        /// <returns>
        /// Gets the directory of the module
        /// </returns>
        public String GetDirModule(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
                return _varDirModule[nMod];
            return "";
        }

        /// <returns>
        /// Gets the directory Config of the module passed
        /// </returns>
        public String GetDirConfig(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
                return PulisciPath(_varDirModule[nMod] + "\\Data\\Config");
            return "";
        }

        /// <returns>
        /// Gets the directory Gpl of the module passed
        /// </returns>
        public String GetDirGpl(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
                return PulisciPath(_varDirModule[nMod] + "\\Data\\Gpl");
            return "";
        }

        /// <returns>
        /// Gets the directory Oscilloscope of the module passed
        /// </returns>
        public String GetDirOscilloscope(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
                return PulisciPath(_varDirModule[nMod] + "\\Data\\Graficos");
            return "";
        }

        /// <returns>
        /// Gets the directory Prog of the module passed
        /// </returns>
        public String GetDirProg(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
            {
                if (_bMultiDirProg)
                    return PulisciPath(_varDirModule[nMod] + "\\Data\\Prog");
                else
                    return GetDirProduct();
            }
            return "";
        }

        /// <returns>
        /// Gets the directory LST of the module passed
        /// </returns>
        public String GetDirLst(Int32 nMod)
        {
            if (nMod >= 0 && nMod <= 15)
            {
                if (_bMultiDirProg)
                    return PulisciPath(_varDirModule[nMod] + "\\Data\\Lst");
                else
                    return GetDirList();
            }
            return "";
        }

        /// <returns>
        /// 0 = directory Prog and List for all module
        /// 1 = one directory Prog and one directory List for each module
        /// </returns>
        public Boolean MultiDirProg()
        {
            return _bMultiDirProg;
        }

        /// <returns>
        /// Gets the directory of the configuration of Ubjport
        /// </returns>
        public String GetDirCadConfig()
        {
            return _varDirCadConfig;
        }

        /// <param name="bEdit">if >0 use the directory of the editor of tecnology</param>
        public String GetDirCadConfig(Int16 bEdit)
        {
            if (bEdit <= 0)
                return _varDirCad32Config;
            return _varDirCadConfig;
        }

        /// <returns>
        /// Gets the directory of the file System of the executable (Cad32-Cst)
        /// </returns>
        public String GetDirCadCstConfig()
        {
            return _varDirCadCstConfig;
        }

        /// <returns>
        /// Gets the machine name
        /// </returns>
        public String GetMachineName()
        {
            return _MainSection;
        }

        /// <summary>
        /// Sets the machine name
        /// </summary>
        public void SetMachineName(String newMachine, Boolean bWriteMachine)
        {
            _MainSection = newMachine;
            if (String.IsNullOrEmpty(_MainSection))
                _MainSection = "TecnoPassAPerTe";

            SetStandardDirectories(_szTpaIniFullPath);
            if (bWriteMachine)
                _TpaIniFile.IniWriteValueString("TecnoPassAPerTe", "Machine", _MainSection);
        }

        /// <returns>
        /// Gets the count of all sections
        /// </returns>
        public Int32 GetCountMachine()
        {
            return arrCustom.Count;
        }

        public String GetItemMachine(Int32 index)
        {
            if (index >= 0 && index < (Int32)arrCustom.Count)
            {
                return arrCustom[index].ToString();
            }
            return "";
        }

        public void SetClientName(String client)
        {
            _clientName = client;
        }

        public Boolean GetDebug()
        {
            if (_clientName == "")
                return false;
            return System.Convert.ToBoolean(_TpaIniFile.IniReadValueLong("TecnoPassAPerTe", _clientName, 0));
        }

        public void SetDebug(Boolean debug)
        {
            if (_clientName == "")
                return;
            _TpaIniFile.IniWriteValueLong("TecnoPassAPerTe", _clientName, Convert.ToInt64(debug));
        }



        /// <summary>
        /// Restituisce la lingua selezionata
        /// </summary>
        /// <returns>
        /// tre caratteri maiuscoli come sigla della lingua 
        /// (valore di ritorno della funzione CultureInfo.ThreeLetterWindowsLanguageName)
        /// </returns>
        public String GetLanguage()
        {
            String stValue = _TpaIniFile.IniReadValueString(_MainSection, "WinLanguage", "");

            if (string.IsNullOrEmpty(stValue) == false && stValue.Length == 3)
            {
                if (!char.IsLetter(stValue, 0) || !char.IsLetter(stValue, 1) || !char.IsLetter(stValue, 2))
                    stValue = string.Empty;                     // la lingua contiene caratteri non validi
            }
            else
                stValue = string.Empty;                         // la lingua non ha tre caratteri

            if (string.IsNullOrEmpty(stValue))
                stValue = _TpaIniFile.IniReadValueString("TecnoPassAPerTe", "WinLanguage", "");

            if (string.IsNullOrEmpty(stValue) == false && stValue.Length == 3)
            {
                if (!char.IsLetter(stValue, 0) || !char.IsLetter(stValue, 1) || !char.IsLetter(stValue, 2))
                    stValue = string.Empty;                     // la lingua contiene caratteri non validi
            }
            else
                stValue = string.Empty;                         // la lingua non ha tre caratteri

            if (string.IsNullOrEmpty(stValue))
                stValue = "ANY";

            stValue = stValue.ToUpperInvariant();
            if ((stValue != "ANY") && (!MatchLangWin(stValue)))
                stValue = "ANY";

            // se la lingua ha un valore ANY allora prendo la lingua di WINDOWS
            if (stValue == "ANY")
            {
                stValue = Thread.CurrentThread.CurrentCulture.ThreeLetterWindowsLanguageName;
                stValue = stValue.ToUpperInvariant();
            }
            return stValue;
        }

        /// <summary>
        /// Restituisce la lingua di default
        /// </summary>
        /// <returns>
        /// tre caratteri maiuscoli come sigla della lingua 
        /// (valore di ritorno della funzione CultureInfo.ThreeLetterWindowsLanguageName)
        /// </returns>
        public String GetDefaultLanguage()
        {
            string stValue = _TpaIniFile.IniReadValueString(_MainSection, "WinDefLanguage", "");

            if (string.IsNullOrEmpty(stValue) == false && stValue.Length == 3)
            {
                if (!char.IsLetter(stValue, 0) || !char.IsLetter(stValue, 1) || !char.IsLetter(stValue, 2))
                    stValue = string.Empty;                     // la lingua contiene caratteri non validi
            }
            else
                stValue = string.Empty;                         // la lingua non ha tre caratteri

            if (string.IsNullOrEmpty(stValue))
                stValue = _TpaIniFile.IniReadValueString("TecnoPassAPerTe", "WinDefLanguage", "");

            if (string.IsNullOrEmpty(stValue) == false && stValue.Length == 3)
            {
                if (!char.IsLetter(stValue, 0) || !char.IsLetter(stValue, 1) || !char.IsLetter(stValue, 2))
                    stValue = string.Empty;                     // la lingua contiene caratteri non validi
            }
            else
                stValue = string.Empty;                         // la lingua non ha tre caratteri

            stValue = stValue.ToUpperInvariant();

            if (String.IsNullOrEmpty(stValue) || stValue == "ANY")
                stValue = "ANY";

            if (MatchLangWin(stValue) == false)
                stValue = "ANY";

            return stValue;
        }

        /// <summary>
        /// Se il codice della lingua e' riconosciuto, questa diventa la lingua corrente di
        /// Ubipassaperte, altrimenti viene ignorato.
        /// </summary>
        /// <returns>la lingua scelta (ANY e' possibile)</returns>
        public String SetLanguage(String stLng, bool bOnlyMachine)
        {
            String stValue=""; 

            if (String.IsNullOrEmpty(stLng) == false)
            {
                stValue = stLng.Trim().ToUpperInvariant();

                if (stValue.Length != 3)
                    stValue = "";
                else
                    if (!char.IsLetter(stValue, 0) || !char.IsLetter(stValue, 1) || !char.IsLetter(stValue, 2))
                    stValue = "";                               // la lingua contiene caratteri non validi
            }

            if (String.IsNullOrEmpty(stValue) || ((stValue != "ANY") && !MatchLangWin(stValue)))
                return GetLanguage();

            _TpaIniFile.IniWriteValueString(_MainSection, "WinLanguage", stValue);
            if (!bOnlyMachine)
                _TpaIniFile.IniWriteValueString("TecnoPassAPerTe", "WinLanguage", stValue);

            return stValue;
        }

        /// <summary>
        /// Verifica se esiste una lingua per WINDOWS
        /// </summary>
        /// <param name="stLang">
        /// Prefernzialmente il nome e' di tre caratteri, oppure usare uno dei tre metodi
        /// questo metodi richeidono che la stringa sia del tipo: "aa-bb" dove aa e' il codice del
        /// linguaggio e bb un codice specifico per la nazione
        /// </param>
        /// <returns>Se la lingua e' riconosciuta</returns>
        public static bool MatchLangWin(string stLang)
        {
            string stTwoISO = String.Empty;
            string stLangWIN = String.Empty;
            string stEnglishName = String.Empty;
            string stCultureName = String.Empty;

            return MatchLangWin(stLang, ref stTwoISO, ref stLangWIN, ref stEnglishName, ref stCultureName);
        }

        /// <summary>
        /// Verifica se esiste una lingua per WINDOWS
        /// </summary>
        /// <param name="stLang">
        /// Prefernzialmente il nome e' di tre caratteri, oppure usare uno dei tre metodi
        /// questo metodi richeidono che la stringa sia del tipo: "aa-bb" dove aa e' il codice del
        /// linguaggio e bb un codice specifico per la nazione
        /// </param>
        /// <param name="stTwoISO">
        /// Sigla della lingua in ISO a due lettere maiuscole
        /// </param>
        /// <returns>Se la lingua e' riconosciuta</returns>
        static public bool MatchLangWin(string stLang, ref string stTwoISO)
        {
            string stLangWIN = String.Empty;
            string stEnglishName = String.Empty;
            string stCultureName = String.Empty;

            return MatchLangWin(stLang, ref stTwoISO, ref stLangWIN, ref stEnglishName, ref stCultureName);
        }

        /// <summary>
        /// Verifica se esiste una lingua per WINDOWS
        /// </summary>
        /// <param name="stLang">
        /// Prefernzialmente il nome e' di tre caratteri, oppure usare uno dei tre metodi
        /// questo metodi richeidono che la stringa sia del tipo: "aa-bb" dove aa e' il codice del
        /// linguaggio e bb un codice specifico per la nazione
        /// </param>
        /// <param name="ci">
        /// Se la lingua e' riconosciuta, qui viene restituito l'informazioni ricercata se <paramref name="stLang"/>
        /// ha il formato "aa-bb" viene restituito esattamente quella lingua.
        /// Se <paramref name="stLang"/> ha un formato errato, viene restituito <see langword="null"/>
        /// </param>
        /// <returns>Se la lingua e' riconosciuta</returns>
        static public bool MatchLangWin(String stLang, ref CultureInfo ci)
        {
            if ((String.IsNullOrEmpty(stLang)) ||           // se non c'è la lingua ammessa, occorre quella per Windows
                (stLang.Length < 3))
                return false;

            if ((stLang.Length != 3) &&                     // non classica a tre lettere
               (stLang.IndexOf('-') < 2))                    // neanche in formato "aa-bb", occorre qualcosa di fattibile
                return false;

            bool bExtraInfo = (stLang.Length == 3 ? false : true);
            String stCompare = String.Empty;
            int idx;

            foreach (CultureInfo ciTemp in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                if (!String.IsNullOrEmpty(ciTemp.TextInfo.CultureName))
                {
                    if (!bExtraInfo)                        // ciclo finchè ho trovato la lingua cercata
                    {
                        if (String.Compare(ciTemp.ThreeLetterWindowsLanguageName, stLang, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            ci = ciTemp;
                            return true;
                        }

                        continue;
                    }

                    stCompare = ciTemp.TextInfo.CultureName;
                    if ((idx = stCompare.IndexOf("-", StringComparison.InvariantCultureIgnoreCase)) > 0)
                        stCompare = stCompare.Substring(0, idx);
                    if (String.Compare(ciTemp.TextInfo.CultureName, stLang, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        ci = ciTemp;
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Verifica se esiste una lingua per WINDOWS
        /// </summary>
        /// <param name="stLang">
        /// Prefernzialmente il nome e' di tre caratteri, oppure usare uno dei tre metodi
        /// questo metodi richeidono che la stringa sia del tipo: "aa-bb" dove aa e' il codice del
        /// linguaggio e bb un codice specifico per la nazione
        /// </param>
        /// <param name="stTwoISO">
        /// Sigla della lingua in ISO a due lettere maiuscole
        /// </param>
        /// <param name="stLangWIN">
        /// Sigla della lingua in Microsoft Windows a tre lettere maiuscole
        /// </param>
        /// <param name="stEnglishName">
        /// Nome della lingua in inglese
        /// </param>
        /// <param name="stCultureName">
        /// Sigla della lingua in ISO a due lettere maiuscole della lingua seguita 
        /// dalla sigla del paese a due lettere maiuscole separate da un trattino
        /// </param>
        /// <returns>Se la lingua e' riconosciuta</returns>
        static internal bool MatchLangWin(string stLang, ref string stTwoISO, ref string stLangWIN, ref string stEnglishName, ref string stCultureName)
        {
            stTwoISO = "ANY";
            stLangWIN ="ANY";
            stEnglishName ="ANY";
            stCultureName="ANY";

            CultureInfo ci = null;

            if (MatchLangWin(stLang, ref ci) == true)
            {
                MatchLangWin( ci, ref stTwoISO, ref stLangWIN, ref stEnglishName, ref stCultureName);
                return true;
            }
            return false;
        }

        /// <param name="ci">
        /// La struttura per le informazioni di cultura di cui ricercare i dati
        /// </param>
        /// <param name="stTwoISO">
        /// Sigla della lingua in ISO a due lettere maiuscole
        /// </param>
        /// <param name="stLangWIN">
        /// Sigla della lingua in Microsoft Windows a tre lettere maiuscole
        /// </param>
        /// <param name="stEnglishName">
        /// Nome della lingua in inglese
        /// </param>
        /// <param name="stCultureName">
        /// Sigla della lingua in ISO a due lettere maiuscole della lingua seguita 
        /// dalla sigla del paese a due lettere maiuscole separate da un trattino
        /// </param>
        static internal void MatchLangWin(CultureInfo ci, ref string stTwoISO, ref string stLangWIN, ref string stEnglishName, ref string stCultureName)
        {
            stLangWIN = ci.ThreeLetterWindowsLanguageName.ToUpperInvariant();
            stTwoISO = ci.TwoLetterISOLanguageName.ToUpperInvariant();

            int idx;

            stEnglishName = ci.EnglishName;
            idx = stEnglishName.IndexOf('(');
            if (idx > 0)
                stEnglishName = stEnglishName.Substring(0, idx);
            stEnglishName = stEnglishName.Trim();

            stCultureName = ci.TextInfo.CultureName;
            idx = stCultureName.IndexOf("-", StringComparison.InvariantCultureIgnoreCase);
            if (idx > 0)
                stCultureName = stCultureName.Substring(0, idx);
        }


        /// <param name="stName">filename without path</param>
        public String FindHelpFile(String stName)
        {
            return FindHelpFile("", stName, "");
        }



        /// <param name="stPath">
        /// se vuoto vengono cercati i file di aiuto nelle cartelle di help e executable
        /// altrimenti viene cercato il file di aiuto in quella cartella
        /// </param>
        /// <param name="stName">filename without path</param>
        /// <param name="stLang">
        /// Se vuoto viene usato il linguaggio corrente
        /// </param>
        public String FindHelpFile(String stPath, String stName, String stLang)
        {
            if (String.IsNullOrEmpty(stName))
                return String.Empty;
            if (!CadUtily.ValidateFileName(stName))
                return String.Empty;

            if (!String.IsNullOrEmpty(stLang) && !MatchLangWin(stLang))
                return String.Empty;

            String stRet = String.Empty;

            if (String.IsNullOrEmpty(stPath))
            {
                stRet = FindHelpFile(GetDirHelp(), stName, true, stLang, false);
                if (!String.IsNullOrEmpty(stRet))
                    return stRet;

                return FindHelpFile(GetDirExe(), stName, false, stLang, false);
            }

            if (!Directory.Exists(stPath))
                return String.Empty;

            if (!CadUtily.ValidateDirectory(stPath))
                return String.Empty;

            stRet = FindHelpFile(stPath, stName, true, stLang, false);
            if (!String.IsNullOrEmpty(stRet))
                return stRet;

            return FindHelpFile(stPath, stName, false, stLang, false);
        }


        /// <summary>
        /// Finds the help file.
        /// </summary>
        /// <param name="stPath">The folder to search.</param>
        /// <param name="stName">The file name without extension.</param>
        /// <param name="bChmSplit">
        /// Nel caso del chm si passa il parametro <see langword="true"/> in modo da gestire il fatto
        /// che da un certo momento in poi sono state messe le directory che contengono i chm divisi
        /// per lingua.
        /// </param>
        /// <param name="stLang">The language; if empty the current language is used.</param>
        /// <param name="bForceLng">if set to <c>true</c> only the given language is searched.</param>
        /// <param name="bTipoFile">if true the file is .chm if false the file is dll  </param>
        private String FindHelpFile(String stPath, String stName, bool bChmSplit, String stLang, bool bForceLng,Boolean bTipoFile = true)
        {
            if ((String.IsNullOrEmpty(stPath)) ||
               (String.IsNullOrEmpty(stName)))
                return String.Empty;

            if (!Directory.Exists(stPath))
                return String.Empty;

            String stPath2 = String.Empty,
                stDefLang = "ANY",
                stLangWIN = "ANY",
                stEnglishName = String.Empty,
                stCultureName = String.Empty,
                stDirChm = stPath;

            bool bLang = MatchLangWin(String.IsNullOrEmpty(stLang) ? GetLanguage() : stLang,
                                     ref stDefLang, ref stLangWIN, ref stEnglishName, ref stCultureName);

            String stExt = bTipoFile ? ".chm" : ".dll";                                    // se bTipoFile è true file chm se false file dll
            for (int i = 0; i < 3; i++)
            {
                if (bLang == true)
                {
                    stDirChm = stPath;
                    if (bChmSplit)
                        stDirChm += "\\" + stCultureName;
                    stPath2 = stDirChm + "\\" + stName + "_" + stLangWIN + stExt;
                    if (File.Exists(stPath2))
                        return stPath2;
                    if ((i == 2) ||
                       (String.Compare(stLangWIN, "ANY", StringComparison.InvariantCultureIgnoreCase) == 0))
                    {
                        stPath2 = stDirChm + "\\" + stName + stExt;
                        if (File.Exists(stPath2))
                            return stPath2;
                    }
                }

                if (bForceLng)
                    break;
                if (i == 0)
                    MatchLangWin(GetDefaultLanguage(), ref stDefLang, ref stLangWIN, ref stEnglishName, ref stCultureName);
                else if (i == 1)
                    MatchLangWin("ANY", ref stDefLang, ref stLangWIN, ref stEnglishName, ref stCultureName);
                else
                    break;
            }


            return String.Empty;
        }

        /// <param name="stName">filename without path</param>
        public String FindDllFile(String stName)
        {
            if (String.IsNullOrEmpty(stName))
                return String.Empty;
            if (!CadUtily.ValidateFileName(stName))
                return String.Empty;

            String stRet = FindHelpFile(GetDirExe(), stName, true, "", false, false);
            if (!String.IsNullOrEmpty(stRet))
                return stRet;
            return FindHelpFile(GetDirLanguage(), stName, false, "", false, false);
        }


        public String FindAllLanguages(String stName)
        {
            if (String.IsNullOrEmpty(stName) || (!CadUtily.ValidateFileName(stName)))
                return String.Empty;

            String stRet = String.Empty;
            String stPath, stTemp;
            String[] arrNames=null;
            CultureInfo ci=null;
            String stLangWIN="";
            int idx = 0;

            stPath = GetDirExe();
            if (Directory.Exists(stPath))
            {
                try
                {
                    arrNames = Directory.GetDirectories(stPath);
                    if (arrNames == null || (arrNames.Length == 0))
                        arrNames = null;
                }
                catch
                {
                    arrNames = null;
                }
            }

            if(arrNames!=null && arrNames.Length!=0)
            {
                foreach(String stDir in arrNames)
                {
                    String stLng = CadUtily.ReducePath(stDir, stPath);                              // solo il nome da usare e' importante
                    if(!string.IsNullOrEmpty(stLng) && stLng.IndexOf('-')>0 && stLng.Length>=5)     // formato XX-YY
                    {
                        stTemp = String.Empty;
                        foreach (CultureInfo ciTemp in CultureInfo.GetCultures(CultureTypes.AllCultures))
                        {
                            if (!String.IsNullOrEmpty(ciTemp.TextInfo.CultureName))
                            {
                                stTemp = ciTemp.TextInfo.CultureName;
                                if ((idx = stTemp.IndexOf("-", StringComparison.InvariantCultureIgnoreCase)) > 0)
                                    stTemp = stTemp.Substring(0, idx);
                                if (String.Compare(stLng, ciTemp.TextInfo.CultureName, StringComparison.InvariantCultureIgnoreCase) == 0)
                                {
                                    stLangWIN = ciTemp.ThreeLetterWindowsLanguageName.ToUpperInvariant();       // ora ho la lingua adatta

                                    bool bFind = false;
                                    stTemp = stDir + "\\" + stName + "_" + stLangWIN + ".dll";
                                    if (File.Exists(stTemp))
                                        bFind = true;
                                    else if (String.Compare("ANY", stLangWIN, StringComparison.InvariantCultureIgnoreCase) == 0)
                                    {
                                        stTemp = stDir + "\\" + stName + ".dll";
                                        if (File.Exists(stTemp))
                                            bFind = true;
                                    }

                                    if(bFind)
                                    {
                                        stRet += stLangWIN + ";";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!String.IsNullOrEmpty(stRet))
                return stRet;

            stPath = GetDirLanguage();
            if (!Directory.Exists(stPath))
                return "";

            try
            {
                arrNames = Directory.GetFiles(stPath, stName + "*.dll", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                return "";
            }

            if(arrNames==null || arrNames.Length==0)
                return "";

            foreach(String stFile in arrNames)
            {
                stTemp = Path.GetFileNameWithoutExtension(stFile);
                if (stTemp.Length > stName.Length)
                {
                    stTemp = stTemp.Substring(stName.Length).ToUpperInvariant();
                    if ((stTemp.Length != 4) || (stTemp[0] != '_'))
                        continue;
                    stTemp = stTemp.Substring(1);
                }
                else
                    stTemp = "ANY";

                if (MatchLangWin(stTemp, ref ci))
                {
                    stLangWIN = ci.ThreeLetterWindowsLanguageName.ToUpperInvariant();       // ora ho la lingua adatta
                    stRet += stLangWIN + ";";
                }
            }

            return stRet;
        }


        /// <summary>
        /// reads string from [client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>string from file or default</returns>
        public String GetIniString(String entryName, String def)
        {
            if (_clientName != "")
                return _TpaIniFile.IniReadValueString(_clientName, entryName, def);
            else
                return def;
        }

        /// <summary>
        /// write string to [client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        public void PutIniString(String entryName, String val)
        {
            if (_clientName != "")
                _TpaIniFile.IniWriteValueString(_clientName, entryName, val);
        }

        /// <summary>
        /// Read Int to[client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>long from tpgIni file or default</returns>
        public Int64 GetIniLong(String entryName, Int64 def)
        {
            if (_clientName != "")
                return _TpaIniFile.IniReadValueLong(_clientName, entryName, def);
            else
                return def;
        }


        /// <summary>
        /// Write Int to [client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        public void PutIniLong(String entryName, Int64 val)
        {
            if (_clientName != "")
                _TpaIniFile.IniWriteValueLong(_clientName, entryName, val);
        }

        /// <summary>
        /// Read Boolean From [client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>bool from file or default</returns>
        public bool GetIniBool(String entryName, bool def)
        {
            if (_clientName != "")
                return _TpaIniFile.IniReadValueBool(_clientName, entryName, def);
            else
                return def;
        }


        /// <summary>
        /// Write Boolean To [client] section of tpgIni file
        /// </summary>
        /// <param name="entryName">entry name</param>
        public void PutIniBool(String entryName, bool val)
        {
            if (_clientName != "")
                _TpaIniFile.IniWriteValueBool(_clientName, entryName, val);
        }

        /// <summary>
        /// reads string from  section of ini file
        /// </summary>
        /// <param name="sectionName">section name or "CLIENT" to use [client] section</param>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>string from ini file or default</returns>
        public String GetIniStringInSection(String sectionName, String entryName, String def)
        {
            if (sectionName.ToUpperInvariant() == "CLIENT")
                sectionName = _MainSection;

            return _TpaIniFile.IniReadValueString(sectionName, entryName, def);
        }

        /// <summary>
        /// write string to section of ini file
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="entryName">entry name</param>
        public void PutIniStringInSection(String sectionName, String entryName, String val)
        {
            _TpaIniFile.IniWriteValueString(sectionName, entryName, val);
        }

        /// <summary>
        /// reads Int from section of ini file
        /// </summary>
        /// <param name="sectionName">section name or "CLIENT" to use [client] section</param>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>long from ini file or default</returns>
        public long GetIniLongInSection(String sectionName, String entryName, long def)
        {
            if (sectionName.ToUpperInvariant() == "CLIENT")
                sectionName = _MainSection;

            return _TpaIniFile.IniReadValueLong(sectionName, entryName, def);
        }


        /// <summary>
        /// write Int to section of ini file
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="entryName">entry name</param>
        public void PutIniLongInSection(String sectionName, String entryName, long val)
        {
            _TpaIniFile.IniWriteValueLong(sectionName, entryName, val);
        }

        /// <summary>
        /// reads Boolean from section of tpgIni file
        /// </summary>
        /// <param name="sectionName">section name or "CLIENT" to use [client] section</param>
        /// <param name="entryName">entry name</param>
        /// <param name="def">default val</param>
        /// <returns>bool from tpgIni file or default</returns>
        public bool GetIniBoolInSection(String sectionName, String entryName, bool def)
        {
            if (sectionName.ToUpperInvariant() == "CLIENT")
                sectionName = _MainSection;
            return _TpaIniFile.IniReadValueBool(sectionName, entryName, def);
        }


        /// <summary>
        /// write Boolean to section of ini file
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="entryName">entry name</param>
        public void PutIniBoolInSection(String sectionName, String entryName, bool val)
        {
            _TpaIniFile.IniWriteValueBool(sectionName, entryName, val);
        }

        private void SetDefaultDir()
        {
            _varDirBin = "C:\\Tpassap.32\\Bin";
            _varDirSystem = "C:\\Tpassap.32\\Bin\\System";
            _varDirCadConfig = "C:\\Tpassap.32\\Bin\\Data\\Config";
            _varDirCadCstConfig = "C:\\Tpassap.32\\Bin\\ini\\Cad.Cst";
            _bExtCad32 = false;
            _varDirCad32Config = "C:\\Tpassap.32\\Bin\\Data\\Config";
            _varDirGraphic = "C:\\Tpassap.32\\Bin\\Grafica\\Disegni";
            _varDirProduct = "C:\\Tpassap.32\\Bin\\Prog";
            _varDirReport = "C:\\Tpassap.32\\Bin\\Prog";
            _varDirTmp = "C:\\Tpassap.32\\Bin\\Prog";
            _varDirStatistics = "C:\\Tpassap.32\\Bin\\Prog";
            _varDirList = "C:\\Tpassap.32\\Prog";
            _varDirModule = new String[16];
            for (int i = 0; i < 16; i++)
            {
                _varDirModule[i] = _varDirBin + "\\Data\\" + i.ToString();
            }
        }


        private void SetStandardDirectories()
        {
            String stBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (stBase.IndexOf("SYSTEM32", StringComparison.InvariantCultureIgnoreCase) >= 0)            // la dll è nel path di windows .....
                stBase = Directory.GetCurrentDirectory();

            _szTpaIniFullPath = String.Empty;
            if (_enTpaIniXml)
            {
                _szTpaIniFullPath = stBase + "\\" + "tpaIni.xml";
                _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
            }
            if((!_enTpaIniXml) || (!File.Exists(_szTpaIniFullPath)))
            {
                _szTpaIniFullPath = stBase + "\\" + "tpassapi.ini";
                _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
            }
            if (!File.Exists(_szTpaIniFullPath) && File.Exists(PulisciPath(stBase + "\\" + "tpaIni.xml")))
                _szTpaIniFullPath = PulisciPath(stBase + "\\" + "tpaIni.xml");        // no tpassapi.ini: the XML form (no kernel32 needed)
            if (!File.Exists(_szTpaIniFullPath))
            {
                String sRoot = String.IsNullOrEmpty(Environment.SystemDirectory) ? stBase : Path.GetDirectoryName(Environment.SystemDirectory);
                if (_enTpaIniXml)
                {
                    _szTpaIniFullPath = sRoot + "\\" + "tpaIni.xml";
                    _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
                }
                if ((!_enTpaIniXml)||(!File.Exists(_szTpaIniFullPath)))
                {
                    _szTpaIniFullPath = sRoot + "\\" + "tpassapi.ini";
                    _szTpaIniFullPath = PulisciPath(_szTpaIniFullPath);
                }
                if (!File.Exists(_szTpaIniFullPath))
                    _szTpaIniFullPath = stBase + "\\" + "tpassapi.ini";
            }

            SetStandardDirectories(_szTpaIniFullPath);
        }

        private void SetStandardDirectories(String tpaIniPathName)
        {
            _clientName = "";
            _TpaIniFile = new CadIniFile(_szTpaIniFullPath);

            // se non viene specificato prendo il path
            if (_MainSection == "")
                _MainSection = _TpaIniFile.IniReadValueString("TecnoPassAPerTe", "Machine", "");

            // path standard
            if (_MainSection == "")
                _MainSection = "TecnoPassAPerTe";

            String sConfigDirDef = _TpaIniFile.IniReadValueString(_MainSection, "UbjportHome", "C:\\Tpassap.32\\Bin");
            _varDirBin = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "pathconfigfiles", sConfigDirDef));

            _varDirSystem = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "BinDir", _varDirBin + "\\System"));

            _varDirModule = new String[16];
            String fDataDirDef = _TpaIniFile.IniReadValueString(_MainSection, "pathdatadir", _varDirBin);
            String stDefault = PulisciPath(fDataDirDef + "\\Data\\@");
            for (int nMod = 0; nMod <= 15; nMod++)
            {
                _varDirModule[nMod] = stDefault.Replace("@", nMod.ToString());
            }

            _varDirProduct = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "ProgDir", fDataDirDef + "\\Prog"));

            _varDirList = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "ListDir", _varDirProduct + "\\List"));

            _varDirCadConfig = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "ConfigDir", fDataDirDef + "\\Data\\Config"));

            String stCadDef = _TpaIniFile.IniReadValueString(_MainSection, "pathiniCAD", "CAD.edgeINI");

            if (stCadDef.StartsWith("\\\\") ||
               ((stCadDef.Length > 3) &&
               ((stCadDef.Substring(1, 1) == Path.VolumeSeparatorChar.ToString()) &&
               ((stCadDef.Substring(2, 1) == Path.DirectorySeparatorChar.ToString()) ||
               (stCadDef.Substring(2, 1) == Path.AltDirectorySeparatorChar.ToString())))))
            {
                if (CadUtily.ValidateDirectory(stCadDef))
                    _varDirCadCstConfig = PulisciPath(stCadDef);
                else
                    _varDirCadCstConfig = PulisciPath(_varDirCadConfig + "\\" + "Cad.ABIPTL.edge");
            }
            else
                _varDirCadCstConfig = PulisciPath(_varDirCadConfig + "\\" + stCadDef);

            _bExtCad32 = _TpaIniFile.IniReadValueBool(_MainSection, "ExtCad32", false);
            _varDirCad32Config = _TpaIniFile.IniReadValueString(_MainSection, "Path32Cad", fDataDirDef + "\\Data\\Config");
            if (_bExtCad32)
                _varDirCad32Config += "32";

            _varDirGraphic = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "PieDir", fDataDirDef + "\\Grafica\\Disegni"));

            _varDirReport = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "ReportDir", _varDirSystem));

            _varDirTmp = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "TmpDir", _varDirReport));

            _varDirStatistics = PulisciPath(_TpaIniFile.IniReadValueString(_MainSection, "StatisticsDir", _varDirReport));

            _bMultiDirProg = Convert.ToBoolean(_TpaIniFile.IniReadValueLong(_MainSection, "MultiDirProg", 1));

            _bClipperHW = Convert.ToBoolean(_TpaIniFile.IniReadValueLong(_MainSection, "ClipperHW", 0));

            SetAllSection();
        } 

        private void SetAllSection()
        {
            arrCustom.Clear();

            if (!File.Exists(_szTpaIniFullPath))
                return;

            String[] arrNames = _TpaIniFile.IniReadNamesSection();
            if (arrNames == null || arrNames.GetLength(0) == 0)
                return;

            foreach (String stName in arrNames)
            {
               if (!String.IsNullOrEmpty(stName))
                {
                    if ((!string.IsNullOrEmpty(_TpaIniFile.IniReadValueString(stName, "BinDir", ""))) ||
                        (!string.IsNullOrEmpty(_TpaIniFile.IniReadValueString(stName, "ConfigDir", ""))))
                    {
                        arrCustom.Add(new StringBuilder(stName));
                    }
                }
            }
        }

        private String PulisciPath(String szPath)
        {
            if (String.IsNullOrEmpty(szPath))
                return "";
            if (szPath.Length < 3)
                return szPath;
            if (szPath.StartsWith("\\\\"))
            {
                szPath = "\\\\" + szPath.Substring(2).Replace("\\\\", "\\");
            }
            else
                szPath = szPath.Replace("\\\\", "\\");
            if (!Path.IsPathRooted(szPath) && File.Exists(_szTpaIniFullPath))        // a relative folder is relative to the INI file
                szPath = Path.GetDirectoryName(_szTpaIniFullPath) + "\\" + szPath;
            return szPath.TrimEnd(new Char[] { '\\' }).Replace('\\', Path.DirectorySeparatorChar);
        }


        // nomi delle sezioni di config
        private CadIniFile _TpaIniFile;
        private String _szTpaIniFullPath;
        private Boolean _enTpaIniXml;

        private String _MainSection;
        private String _clientName;
        //------------------------------

        // variabili legate alle config e port
        private String _varDirBin;
        private String _varDirSystem;
        private String _varDirCadConfig;
        private String _varDirCadCstConfig;
        private Boolean _bExtCad32;
        private String _varDirCad32Config;
        private String _varDirGraphic;
        private String _varDirProduct;
        private String _varDirList;
        private String _varDirReport;
        private String _varDirTmp;
        private String _varDirStatistics;
        private String[] _varDirModule;
        private Boolean _bMultiDirProg;
        private Boolean _bClipperHW;
        //-----------------------------
        private List<StringBuilder> arrCustom;
    }
}
