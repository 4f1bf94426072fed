/*
 * Loads a localized string-resource DLL for a named component and reads messages from it by
 * numeric index. The constructor resolves the current and default languages once through
 * LanguageSettings. Open then searches a directory for a DLL whose name carries a language suffix.
 * It tries the current language first, then the default, then the ENG entry, and keeps a single
 * CadInvokeCOM handle that GetMessage reads from. Open calls Close first, so at most one file is
 * held at a time; Close and the finalizer release the handle.
 */
using System;
using System.IO;
using System.Globalization;
using System.Runtime.CompilerServices;

using TpaPass32;
using TpaUBQ;

namespace RalneVo.CadLibrary.v2 {
    internal sealed class CadLngCom {

        #region private class members
        /// <summary>
        /// Resource type passed to CadInvokeCOM for every DLL that Open loads.
        /// </summary>
        const string resourceTypeName = "RESOURCE_TYPE";

        /// <summary>
        /// Null while no file is open; Open sets it, and Close or the finalizer release it.
        /// </summary>
        CadInvokeCOM objCom;

        /// <summary>
        /// Set to true by the constructor; when true, Open looks inside a subfolder named after the
        /// neutral culture, for example "it".
        /// </summary>
        bool _findLocal;
        bool _useDefault;

        string m_fileName;

        // current
        string currLangCodeWIN, defaultLangCodeWIN;
        string currLangTwoISO, defaultLangTwoISO;
        string currEnglishName, defaultEnglishName;
        string currCultureName, defaultCultureName;

        /// <summary>
        /// Set to false by the first fallback step, so it stays true only when the first pass of
        /// Open loads the file.
        /// </summary>
        bool realLanguage;
        #endregion

        #region properties
        /// <summary>
        /// find local language name
        /// </summary>
        internal bool SplittaLocale {
            get { return _findLocal; }
            set { _findLocal = value; }
        }

        internal bool UseDefault {
            get { return _useDefault; }
            set { _useDefault = value; }
        }

        internal string PathFileName {
            get { return m_fileName; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
            public CadLngCom() {

            m_fileName = "";
            _findLocal = true;

            currLangCodeWIN = "";
            defaultLangCodeWIN = "";

            currLangTwoISO = "";
            defaultLangTwoISO = "";

            currEnglishName = "";
            defaultEnglishName = "";

            currCultureName = "";
            defaultCultureName = "";

            LanguageSettings ini = new LanguageSettings();
            // Each call upper-cases the language string and fills the four ref fields for the
            // current and default language.
            LanguageSettings.MatchLangWin(ini.GetLanguage().ToUpperInvariant(), ref currLangTwoISO, ref currLangCodeWIN, ref currEnglishName, ref currCultureName);
            LanguageSettings.MatchLangWin(ini.GetDefaultLanguage().ToUpperInvariant(), ref defaultLangTwoISO, ref defaultLangCodeWIN, ref defaultEnglishName, ref defaultCultureName);
        }
        /// <summary>
        /// Destructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
            ~CadLngCom() {
            // Releases the COM object if the owner never called Close.
            if (objCom != null) { objCom.DestroyCOM(); objCom = null; }
        }
        /// <summary>
        /// Open
        /// </summary>
        /// <param name="stPath"></param>
        /// <param name="stName"></param>
        /// <param name="stLang"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
            internal string Open(string stPath, string stName, string stLang = "") {

            // Clearing first means any early return leaves no file open and PathFileName empty.
            Close();
            if (string.IsNullOrEmpty(stPath) || string.IsNullOrEmpty(stName)) return "";
            if (!Directory.Exists(stPath)) return "";

            string defEnglishName = "ENG";
            string tmpLng = currLangTwoISO, tmpName = currLangCodeWIN, tmpCulture = currCultureName; 
            string tmpEnglishName = "";
            int pos = 0;
            CultureInfo langTmp = null;
            if (!string.IsNullOrEmpty(stLang)) {
                // An explicit language that cannot be matched ends the search at once.
                if (!LanguageSettings.MatchLangWin(stLang, ref langTmp)) return "";

                tmpName = langTmp.ThreeLetterWindowsLanguageName.ToUpperInvariant();
                tmpLng = langTmp.TwoLetterISOLanguageName.ToUpperInvariant();
                tmpCulture = langTmp.TextInfo.CultureName;

                // Keeps only the neutral part of the culture name, so "en-US" becomes "en" (pos
                // 2).
                if ((pos = tmpCulture.IndexOf("-", StringComparison.InvariantCultureIgnoreCase)) > 0) tmpCulture = tmpCulture.Substring(0, pos);
            } 

            realLanguage = true;
            bool defFlag = false;
            string pathResFile = "";
            // Pass 0 tries the current language or stLang, pass 1 the default language, and pass 2
            // the ENG entry with defFlag set.
            for (int i = 0; i < 3; i++) {

                string pStTmp = stPath;
                if (SplittaLocale) pStTmp += "\\" + tmpCulture;
                // With stPath "C:\res", stName "Msg", culture "it", name "ITA" and SplittaLocale
                // on, this builds C:\res\it\Msg-ITA.dll.
                pathResFile = pStTmp + "\\" + stName + "-" + tmpName + ".dll";

                if (File.Exists(pathResFile)) {
                    objCom = new CadInvokeCOM(pathResFile, resourceTypeName, CadInvokeCOM.CadInvoke.ResourceStrings);
                    if (objCom.ResInstance != null) break;
                }
                // The unsuffixed stName.dll is tried only when the language is ENG or on the last
                // pass.
                if (defFlag || string.Compare(tmpName, defEnglishName, StringComparison.InvariantCultureIgnoreCase) == 0) {

                    pathResFile = pStTmp + "\\" + stName + ".dll";

                    if (File.Exists(pathResFile)) {

                        objCom = new CadInvokeCOM(pathResFile, resourceTypeName, CadInvokeCOM.CadInvoke.ResourceStrings);
                        if (objCom.ResInstance != null) break;
                    }

                } 

                // An explicit language gets no fallback: one failed pass returns "".
                if (!string.IsNullOrEmpty(stLang)) return ""; 

                if (i == 0) {
                    tmpLng = defaultLangTwoISO;
                    tmpName = defaultLangCodeWIN;
                    tmpCulture = defaultCultureName;
                    realLanguage = false;
                }
                else if (i == 1){
                    LanguageSettings.MatchLangWin(defEnglishName, ref tmpLng, ref tmpName, ref tmpEnglishName, ref tmpCulture);
                    defFlag = true;
                }
                else {
                    // The third failure returns "" and m_fileName stays empty.
                    return "";

                }
            }

            // This line is reached only through a break, so pathResFile names the file that was
            // loaded.
            m_fileName = pathResFile; 
            return pathResFile;

        }
        /// <summary>
        /// Close
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
            internal void Close() {
            if (objCom != null) { objCom.DestroyCOM(); objCom = null; }
            realLanguage = false;
            m_fileName = "";
        }
        /// <summary>
        /// Get resource string
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
            internal string GetMessage(int index) {

            // Returns "" when no file is loaded or the index is negative.
            if (objCom == null || objCom.ResInstance == null || index < 0) return "";

            string stRes = "";
            // new 
            if (index < 10000) {
                // Find IDS_000
                stRes = objCom.GetString("IDS_" + index.ToString("00000"));
            }
            if (!string.IsNullOrEmpty(stRes)) return stRes;
            // new 2
            stRes = objCom.GetString("IDS_" + index.ToString());
            if (!string.IsNullOrEmpty(stRes)) return stRes;
            // old 
            return objCom.GetString(index.ToString());
        }
        
        /// <summary>
        /// Return true if the resource file is open in the current language 
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool UseCurrentLanguage() { return realLanguage; }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
            internal string ToString() {

            // Builds a one-line dump of the file path and the current and default language fields
            // for diagnostics.
            string tmp = "   [ m_fileName ] =  " + m_fileName;

            tmp += "   [ currLangCodeWIN ] = " + currLangCodeWIN +
                    "   [ currLangTwoISO ] = " + currLangTwoISO +
                    "   [ currEnglishName ] = " + currEnglishName +
                    "   [ currCultureName ] = " + currCultureName;

            tmp += "   [ defaultLangCodeWIN ] = " + defaultLangCodeWIN +
                    "   [ defaultLangTwoISO ] = " + defaultLangTwoISO +
                    "   [ defaultEnglishName ] = " + defaultEnglishName +
                    "   [ defaultCultureName ] = " + defaultCultureName;
            return tmp;
        }
    }
}
