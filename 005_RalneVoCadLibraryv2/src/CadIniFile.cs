/*
 * Reads and writes settings kept either as a classic INI file, through NativeMethods
 * profile-string calls, or as an XML document held in memory whose root element has one child
 * element per section and one grandchild element per key. InitializeFile picks the mode from the
 * path: a .xml extension, or a UTF-8 byte-order mark followed by "<?x", switches to XML, and
 * LoadXmlIni then fills docXmlIni; other files keep their detected encoding for the profile calls.
 * The typed string, long, bool and double accessors all funnel into the private IniReadValueString
 * and IniWriteValueString, which choose the route from isXmlIni, or from encIsXML when an explicit
 * file path is given. XML writes only change docXmlIni and record the section in stSectionChanged;
 * they reach disk when IniXmlUpdate runs, either called directly or from the finalizer. Static
 * helpers detect a file's encoding, re-encode a file, and convert between the INI and XML layouts.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32.SafeHandles;
using System.Security;
using System.Text;
using System.Xml;
using System.Threading;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;

namespace RalneVo.CadLibrary.v2
{
    /// <summary>
    /// Every constructor runs the same preamble and then InitializeFile, which resets all fields.
    /// Calling InitializeFile again later points the same instance at another file and drops any
    /// unsaved in-memory XML changes without writing them.
    /// </summary>
    public sealed class CadIniFile
    {

        #region Variabili

        internal string     path;                           // Path completo file INI
        internal bool       bValidPath;                     // File INI utilizzabile                   
        internal Encoding   encPath;                        // Encoding between File INI and ASCII
        /// <summary>
        /// True when the target was classified as XML, by a .xml extension or by GetFileEncoding.
        /// The filePath overloads of the read and write methods overwrite it for their own target,
        /// and the private routines consult it only when bExt is true.
        /// </summary>
        internal bool       encIsXML;                       // Il file Ini è XML
        internal bool       bRecoverNok;                    // Ini bad then Recover
        /// <summary>
        /// Once LoadXmlIni has run this is true even after a failed load. It switches instance-path
        /// reads and writes from the profile calls to docXmlIni.
        /// </summary>
        internal bool       isXmlIni;                       // File INI in memorizzato in XML
        internal XmlDocument docXmlIni;                     // Caricamento del file INI in XML
        /// <summary>
        /// Element name looked up with the XPath "//" + rootName. InitializeFile derives it from
        /// the lowercased file name, LoadXmlIni replaces it with the real root element name, and
        /// "[root]" is the placeholder when no usable path is set.
        /// </summary>
        internal string     rootName;                       // Nome del rootElement di docXmlIni
        internal bool       isXmlChanged;                   // Indica se file Ini in memoria è stato aggiornato
        /// <summary>
        /// Kept as a semicolon-delimited list that starts and ends with ';', for example
        /// ";Main;Tools;", so a section is matched by searching for ";" + name + ";". The empty
        /// state is the single ";".
        /// </summary>
        internal string     stSectionChanged;               // Sezioni del file Ini in memoria aggiornate
        /// <summary>
        /// Write time of the file when docXmlIni was last loaded or saved. IniXmlUpdate compares it
        /// with the file on disk to notice edits made elsewhere.
        /// </summary>
        internal DateTime   lastXmlTime;                    // Indica ultima data modifica file Ini
        /// <summary>
        /// Text of the last XML load or save problem, exposed through ReadException. It is cleared
        /// at the start of InitializeFile, LoadXmlIni and IniXmlUpdate.
        /// </summary>
        internal string     MessageException;

        /// <summary>
        /// Fallback encoding for files with no recognised byte-order mark. It is also the decoding
        /// used for non-Unicode profile buffers, and the starting value of encPath.
        /// </summary>
        private static Encoding DefaultANSI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Encoding.Default; }
        }

        #endregion

        #region Inizializzazione

        /// <summary>
        /// Crea una classe con File INI nullo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CadIniFile( )
        {
            // InitializeFile below overwrites all of these assignments. They only give the fields
            // defined values before that call.
            this.encPath = DefaultANSI;
            this.bRecoverNok = true;
            this.rootName = string.Empty;
            this.stSectionChanged = ";";
            this.MessageException = string.Empty;
            // The current thread's culture is replaced by a clone using '.' as decimal separator
            // and no group separator. IniWriteValueDouble therefore writes 1234.5 as "1234.5000"
            // and IniReadValueDouble parses it back. The change stays on this thread after the
            // object is built.
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
            // With no path, InitializeFile returns false at once and IsIniFile stays false. Typed
            // reads then return their Default and writes do nothing until InitializeFile is called
            // with a path.
            this.InitializeFile(string.Empty, DefaultANSI, false);
        }

        /// <summary>
        /// Crea una classe con File INI assegnato specificando il PATH COMPLETO
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CadIniFile( string INIPath )
        {
            this.encPath = DefaultANSI;
            this.bRecoverNok = true;
            this.rootName = string.Empty;
            this.stSectionChanged = ";";
            this.MessageException = string.Empty;
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
            // bRecover is false here, so LoadXmlIni does not recreate a missing or unreadable XML
            // file on disk.
            this.InitializeFile(INIPath, DefaultANSI, false);
        }

        /// <summary>
        /// Crea una classe con File INI assegnato specificando il PATH COMPLETO
        /// Encoding del file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CadIniFile( string INIPath, Encoding encodPath )
        {
            this.encPath = DefaultANSI;
            this.bRecoverNok = true;
            this.rootName = string.Empty;
            this.stSectionChanged = ";";
            this.MessageException = string.Empty;
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
            // encodPath is used only when the file does not exist yet. An existing file keeps the
            // encoding GetFileEncoding detects, and a .xml path always uses UTF-8.
            this.InitializeFile(INIPath, encodPath, false);
        }

        /// <summary>
        /// Crea una classe con File INI assegnato specificando il PATH COMPLETO
        /// Encoding del file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CadIniFile( string INIPath, Encoding encodPath, bool bRecover )
        {
            this.encPath = DefaultANSI;
            this.bRecoverNok = true;
            this.rootName = string.Empty;
            this.stSectionChanged = ";";
            this.MessageException = string.Empty;
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
            // bRecover decides whether LoadXmlIni overwrites a missing or unparsable XML file with
            // an empty document.
            this.InitializeFile(INIPath, encodPath, bRecover);
        }

        /// <summary>
        /// Crea una classe con File INI assegnato specificando il PATH COMPLETO
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CadIniFile( string INIPath, bool bRecover )
        {
            this.encPath = DefaultANSI;
            this.bRecoverNok = true;
            this.rootName = string.Empty;
            this.stSectionChanged = ";";
            this.MessageException = string.Empty;
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
            // Same as the two-argument form, but new files get DefaultANSI and the caller chooses
            // the recovery behaviour.
            this.InitializeFile(INIPath, DefaultANSI, bRecover);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitializeFile(string INIPath, Encoding encodPath)
        {
            // Recovery is off in this overload.
            return this.InitializeFile(INIPath, encodPath, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitializeFile(string INIPath, Encoding encodPath, bool bRecover)
        {
            // Every field is reset before validation. A failed call therefore leaves the instance
            // in the no-file state and discards any unsaved XML edits.
            bValidPath = false;
            path = INIPath;
            encPath = DefaultANSI;
            encIsXML = false;
            bRecoverNok = bRecover;
            MessageException = string.Empty;
            isXmlIni = false;
            docXmlIni = null;
            rootName = "[root]";
            isXmlChanged = false;
            stSectionChanged = ";";

            // Check path fields
            if ( string.IsNullOrEmpty(path) )
                return false;
            // Anything thrown while parsing the path returns false with bValidPath still false.
            // Example: for C:\cfg\My Setup.xml the root name becomes "my_x0020_setup", since
            // EncodeLocalName escapes the space. The .xml extension selects UTF-8 and XML mode
            // without reading the file.
            try
            {
                // FullPath
                string filePath = Path.GetDirectoryName(path);
                // name file without path and extension
                rootName = XmlConvert.EncodeLocalName( Path.GetFileNameWithoutExtension( path ).ToLowerInvariant() );
                // extension
                if ( Path.GetExtension( path ).ToLowerInvariant() == ".xml" )
                {
                    encPath = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch
            {
                rootName = "[root]";
                return false;
            }
            // From here the path counts as usable even if the file does not exist yet.
            bValidPath = true;
            // Ricava Encoding dal File INI
            if ( ! encIsXML )
            {
                // A non-.xml file can still switch to XML mode when GetFileEncoding sees a UTF-8
                // byte-order mark followed by "<?x". A file that does not exist takes the caller's
                // encodPath.
                if ( File.Exists( path ) )
                    encPath = CadIniFile.GetFileEncoding( path, ref encIsXML );
                else
                    encPath = encodPath;
            }

            // In XML mode the return value is LoadXmlIni's result. A missing file gives false
            // unless recovery recreated it, while IsIniFile remains true.
            if ( encIsXML )
                // Lettura sezione INI da true INI e ritorno il boolean
                return LoadXmlIni();

            // INI mode does no further I/O here; the file is only touched by the later profile
            // calls.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~CadIniFile()
        {
            // Only an instance with unsaved XML changes touches the file here. The write runs
            // during finalization, so its outcome is left only in MessageException.
            if ( docXmlIni != null )
            {
                if ( isXmlChanged )
                    this.IniXmlUpdate();
                docXmlIni.RemoveAll();
                docXmlIni = null;
            }
            isXmlIni = false;
        }

        /// <summary>
        /// Indica se file INI caricato è un File valido
        /// </summary>
        public bool IsIniFile
        {
            // True once InitializeFile has parsed a non-empty path, whether or not the file exists
            // or loaded.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bValidPath; }
        }

        /// <summary>
        /// Indica se file INI è XML
        /// </summary>
        public bool XmlIniFile
        {
            // Tells only that the instance is in XML mode. It does not say whether LoadXmlIni
            // succeeded, because isXmlIni is set even after a failed load.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bValidPath && isXmlIni; }
        }

        /// <summary>
        /// Indica dei problemi all'ultima richiesta
        /// </summary>
        public string ReadException
        {
            // Set and cleared only by the XML load and save paths and by InitializeFile. Profile
            // calls never change it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return MessageException; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool XmlIsChanged()
        {
            // Reports false in INI mode, where writes never set isXmlChanged.
            if ( ! bValidPath || ! isXmlIni )
                return false;
            return isXmlChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool XmlIsChanged( string Section )
        {
            if ( ! bValidPath || ! isXmlIni )
                return false;
            // An empty Section asks about the whole document.
            if ( string.IsNullOrEmpty(Section) )
                return isXmlChanged;
            // Example: with stSectionChanged ";Main;Tools;", Section "tools" matches ";tools;"
            // case-insensitively and returns true. "Tool" does not match, because the delimiters
            // must surround the whole name.
            if ( ! isXmlChanged || stSectionChanged.IndexOf(";" + Section + ";", StringComparison.InvariantCultureIgnoreCase ) < 0 )
                return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XmlChangedOff()
        {
            // Clears only the flag; stSectionChanged keeps its names. A later write sets the flag
            // again, and the old names then count as changed once more.
            isXmlChanged = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XmlChangedOff( string Section )
        {
            if ( string.IsNullOrEmpty(Section) )
            {
                isXmlChanged = false;
                return;
            }
            // Example: removing Tools from ";Main;Tools;" gives ";Main;". Removing Main from
            // ";Main;" leaves ";", which trims to empty and also clears isXmlChanged. A name not
            // in the list changes nothing.
            if ( stSectionChanged.IndexOf(";" + Section + ";", StringComparison.InvariantCultureIgnoreCase ) >= 0 )
            {
                stSectionChanged = stSectionChanged.Replace( ";" + Section + ";", ";" );
                // Verifica se ci sono stringhe vuote
                stSectionChanged = stSectionChanged.Replace(";;", ";");
                if ( string.IsNullOrEmpty( stSectionChanged.Trim( new char[]{';'} ) ) )
                {
                    stSectionChanged = ";";
                    isXmlChanged = false;
                }
            }
        }

        #endregion

        #region STATIC Methods

        /// <summary>
        /// Restituisce l'encoding di un file
        /// se non riconosciuto ritorna DefaultANSI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Encoding GetFileEncoding( string srcFile )
        {
            // Discards the XML flag that the private overload also reports.
            bool isXML = false;
            return GetFileEncoding( srcFile, ref isXML );
        }

        /// <summary>
        /// Restituisce l'encoding di un file
        /// se non riconosciuto ritorna DefaultANSI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Encoding GetFileEncoding( string srcFile, ref bool isXML )
        {
            // Only the first bytes are inspected. The buffer starts zeroed, so a file shorter than
            // a mark, or one that cannot be opened, falls through every test and keeps
            // DefaultANSI.
            Encoding enc = DefaultANSI;
            isXML = false;
            if ( File.Exists( srcFile ) )
            {
                byte[] by = new byte[ 10 ];
                for ( int ix = 0; ix < 10; )
                    by[ix++] = 0;
                try
                {
                    FileStream srcFileStream = new FileStream( srcFile, FileMode.Open );
                    srcFileStream.Read( by, 0, 10 );
                    srcFileStream.Close();
                }
                catch { }
                // Example: EF BB BF 3C 3F 78 (a UTF-8 mark followed by "<?x") yields UTF8 with
                // isXML true, while the same mark followed by plain text yields UTF8 alone. Either
                // byte order of the two-byte mark maps to Encoding.Unicode. A file without any
                // mark returns DefaultANSI even if its content is XML.
                if ( by[ 0 ]== 0xef && by[ 1 ] == 0xbb && by[ 2 ] == 0xbf ) // UTF-8
                {
                    enc = Encoding.UTF8;
                    if ( by[ 3 ] == 0x3C && by[ 4 ] == 0x3F && by[ 5 ] == 0x78 ) // "<?x"
                        isXML = true;
                }
                else if ( by[ 0 ]== 0xfe && by[ 1 ] == 0xff || by[ 0 ]== 0xff && by[ 1 ] == 0xfe ) // UTF-16
                    enc = Encoding.Unicode;
                else if ( by[ 0 ]== 0 && by[ 1 ]== 0 && by[ 2 ] == 0xfe && by[ 3 ] == 0xff ) // UTF-32
                    enc = Encoding.UTF32;
                else  if ( by[ 0 ]== 0x2b && by[ 1 ] == 0x2f && by[ 2 ] == 0x76 ) // UTF7
                    enc = Encoding.UTF7;
            }
            return enc;
        }

        /// <summary>
        /// Cambia l'encoding di un file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ChangeEncoding( string srcFile, Encoding enc, bool removeEmpty )
        {
            // Returns false for an empty or missing path.
            if ( string.IsNullOrEmpty( srcFile ) || ! File.Exists( srcFile ) )
                return false;

            bool isXML = false;
            Encoding readEnc = GetFileEncoding( srcFile, ref isXML );
            // A matching detection returns true without rewriting. Detection only knows the marks
            // tested in GetFileEncoding, so a file without a byte-order mark is always read as
            // DefaultANSI.
            if ( readEnc == enc )
                return true;

            // The source is renamed to srcFile + ".bak" and rewritten from it, so any existing
            // backup must be removed first. If CadUtily.EliminaFile reports failure, nothing is
            // changed and the result is false.
            string filedest = srcFile + ".bak";
            if ( ! CadUtily.EliminaFile( filedest ) )
                return false;

            bool ret = true;
            try
            {
                // After the rename, the content exists only in the backup, which is read with the
                // detected encoding. The new file is written line by line in the target encoding.
                CadUtily.RinominaFile( srcFile, filedest );
                StreamReader srcReader = new StreamReader( filedest, readEnc );
                StreamWriter srcWriter;
                // Targets other than Unicode, UTF32, UTF7, UTF8 and ASCII are written with
                // DefaultANSI.
                if ( enc == Encoding.Unicode )
                    srcWriter = new StreamWriter( srcFile, false, Encoding.Unicode );
                else if ( enc == Encoding.UTF32 )
                    srcWriter = new StreamWriter( srcFile, false, Encoding.UTF32 );
                else if ( enc == Encoding.UTF7 )
                    srcWriter = new StreamWriter( srcFile, false, Encoding.UTF7 );
                else if ( enc == Encoding.UTF8 )
                    srcWriter = new StreamWriter( srcFile, false, Encoding.UTF8 );
                else if ( enc == Encoding.ASCII )
                    srcWriter = new StreamWriter( srcFile, false, Encoding.ASCII );
                else
                    srcWriter = new StreamWriter( srcFile, false, DefaultANSI );
                // ReadLine strips each line ending and WriteLine appends the platform one, so line
                // breaks are normalised. With removeEmpty only zero-length lines are dropped;
                // lines made of spaces are kept.
                while ( ! srcReader.EndOfStream )
                {
                    if ( removeEmpty )
                    {
                        string str = srcReader.ReadLine();
                        if ( ! string.IsNullOrEmpty( str ) )
                            srcWriter.WriteLine( str );
                    }
                    else
                        srcWriter.WriteLine( srcReader.ReadLine() );
                }
                srcReader.Close();
                srcWriter.Close();
                // The backup is deleted only after both streams are closed and the copy has
                // finished.
                File.Delete( filedest );
            }
            catch ( Exception )
            {
                ret = false;
            }
            if ( ret )
                return true;
            // On failure the backup, if still present, is renamed back to srcFile and the result
            // is false.
            if ( File.Exists( filedest ) )
                CadUtily.RinominaFile( filedest, srcFile );
            return false;
        }

        /// <summary>
        /// Converts an INI text file into an XML document with one element per section and one
        /// child element per key, parsing the file line by line itself rather than through profile
        /// calls. bTry runs the same parse and error collection but skips the backup and the save.
        /// stError receives the first problem found. The result is false whenever stError is
        /// non-empty, even though outside try mode the partial document has still been saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteXmlFromIni( string iniFile, string xmlFile, bool bTry, ref string stError )
        {
            // Paranoia...
            if ( !bTry )
            {
                try
                {
                    // An existing xmlFile is copied to xmlFile + ".bak", overwriting an older
                    // backup. A copy failure aborts before anything is written.
                    if ( File.Exists( xmlFile ) )
                        File.Copy( xmlFile, xmlFile + ".bak", true );
                }
                catch ( Exception e )
                {
                    stError = xmlFile + " ==> " + e.ToString();
                    return false;
                }
            }

            // Memorizza le sezioni del vecchio Xml
            string preketSections = "|";
            string preKeys        = "|";
            // Memorizza il nome del sections
            string section = string.Empty;
            // Memorizza keys temporanei
            string Rvalue = string.Empty;
            string Lvalue = string.Empty;

            // Lavoro sull'Xml
            bool bIsActive = false;
            string nameRoot = string.Empty;

            // Obtain the name who root element
            try
            {
                // The root element is named after the XML file; "Setup.XML" gives "setup", the
                // same root name InitializeFile derives for that file.
                nameRoot = XmlConvert.EncodeLocalName( Path.GetFileNameWithoutExtension( xmlFile ).ToLowerInvariant() );
            }
            catch ( Exception e )
            {
                stError = xmlFile + " ==> " + e.ToString();
                return false;
            }

            // Crea il file Xml
            XmlDocument xmlIni;
            xmlIni = new XmlDocument();
            // Create the XML declaration.
            XmlDeclaration xmldecl;
            xmldecl = xmlIni.CreateXmlDeclaration( "1.0", "utf-8", null );
            // Add the new node to the document.
            xmlIni.AppendChild( xmldecl );
            XmlElement xmlRoot;
            xmlRoot = xmlIni.CreateElement( nameRoot );
            xmlIni.AppendChild( xmlRoot );

            // Legge il file INI sequenziale
            XmlElement elemSect = null;
            XmlElement elemKey = null;
            XmlComment xmlComment = null;
            // Cleared here so that the caller receives the first line error of this run rather
            // than an earlier value.
            stError = string.Empty;
            // A missing INI file is not an error. An empty document holding only the declaration
            // and the root is produced and, outside try mode, saved.
            if ( File.Exists( iniFile ) )
            {
                try
                {
                    // The INI is read with the encoding GetFileEncoding detects from its
                    // byte-order mark.
                    using ( StreamReader readerIni = new StreamReader( iniFile, GetFileEncoding( iniFile ) ) )
                    {
                        UTF8Encoding encoding = new UTF8Encoding();    // Base encoding Xml file
                        
                        string strLine = ""; //Memorizza una riga d’intestazione sezione/keyword
                        int nLine = 0;
                        while ( ( strLine = readerIni.ReadLine() ) != null )
                        {
                            nLine++;
                            // Lines are trimmed at both ends before classification, so indented
                            // headers and keys are recognised; blank lines are skipped.
                            if ( ! string.IsNullOrEmpty( strLine ) )
                                strLine = strLine.Trim();
                            if ( string.IsNullOrEmpty( strLine ) )
                                continue;

                            bool bWriteError = true;
                            // Find Section ==> [myname]
                            if ( strLine.StartsWith( "[", StringComparison.InvariantCultureIgnoreCase ) && strLine.EndsWith( "]", StringComparison.InvariantCultureIgnoreCase ) )
                            {
                                // Check lenght
                                bIsActive = false;
                                // "[]" has no name. Like a duplicate or invalid header, it turns
                                // bIsActive off, so the key and comment lines that follow are
                                // dropped until the next accepted header.
                                if ( strLine.Length == 2 )
                                    continue;
                                // Take name section
                                section = strLine.Substring( 1, strLine.Length - 2 );
                                // Check exists
                                if ( preketSections.IndexOf( "|" + section + "|", StringComparison.InvariantCultureIgnoreCase ) >= 0 )
                                    continue;
                                // Create section element
                                try
                                {
                                    // A name that is not a legal XML name throws here. The first
                                    // such line is recorded as "<INI line number> ==> <text>", for
                                    // example "7 ==> [1st]" for an invalid header on the seventh
                                    // INI line, and its keys are skipped.
                                    elemSect = xmlIni.CreateElement( section );
                                }
                                catch
                                {
                                    bWriteError = false;
                                    if ( string.IsNullOrEmpty( stError ) )
                                        stError = nLine.ToString() + " ==> " + strLine;
                                }
                                if ( !bWriteError || elemSect == null )
                                    continue;
                                // Save in valid xml Section element
                                xmlRoot.AppendChild( elemSect );
                                // Abilitazione tag key
                                bIsActive = true;
                                // Memorizza il nome del section per ricerche
                                preketSections += section + "|";
                                preKeys = "|";
                            }
                            else if ( bIsActive )
                                // Find Comment
                                if ( strLine.StartsWith( ";" ) && strLine.Length > 1 )
                                {
                                    // Comment lines lose every '&' and their leading and trailing
                                    // ';' before becoming an XML comment in the current section,
                                    // so ";; size & weight" becomes " size  weight". A lone ";" is
                                    // ignored.
                                    strLine = strLine.Replace( "&", "" );
                                    xmlComment = xmlIni.CreateComment( strLine.Trim( new char[]{';'} ) );
                                    if ( xmlComment != null )
                                        elemSect.AppendChild( xmlComment );
                                }
                                else if ( ! strLine.StartsWith( ";" ) )
                                {
                                    // Find key
                                    int iFind = strLine.IndexOf( '=' );
                                    // Lines without '=', starting with '=' or ending right after
                                    // it carry no key or no value and are skipped, so "Key=" is
                                    // not converted.
                                    if ( iFind <= 0 || ( strLine.Length == ( iFind + 1 ) ) )
                                        continue;

                                    Lvalue = strLine.Substring( 0, iFind );
                                    Rvalue = strLine.Substring( iFind + 1 );
                                    // Verifica tipo di key
                                    if ( ( preKeys.IndexOf( "|" + Lvalue + "|", StringComparison.InvariantCultureIgnoreCase ) ) < 0 )
                                    {
                                        // Memorizza il nome keyword per ricerche
                                        preKeys += Lvalue + "|";                                                            
                                        // A repeated key in the same section, compared
                                        // case-insensitively, is ignored, so the first value wins.
                                        // The name is recorded before its element is created.
                                        try
                                        {
                                            // A backslash in a key becomes '-': "Path\Main=C:\x"
                                            // becomes <Path-Main>C:\x</Path-Main>.
                                            elemKey = xmlIni.CreateElement( Lvalue.Replace( '\\', '-' ) );
                                        }
                                        catch
                                        {
                                            bWriteError = false;
                                            if ( string.IsNullOrEmpty( stError ) )
                                                stError = nLine.ToString() + " ==> " + strLine;
                                        }
                                        if ( ! bWriteError || elemKey == null )
                                            continue;
                                        // The value is stored as element text, so escaping
                                        // characters such as '<' is left to Save.
                                        elemKey.InnerText = Rvalue;
                                        try
                                        {
                                            elemSect.AppendChild( elemKey );
                                        }
                                        catch {}
                                    }
                                }
                        }
                    }
                }
                catch ( Exception e )
                {
                    // A failure while reading the INI aborts without saving, unlike line-level
                    // errors.
                    stError = iniFile + " ==> " + e.ToString();
                    return false;
                }
            }
            // Salvataggio file
            FileStream fs = null;
            try
            {
                // FileMode.Create with FileShare.None creates or truncates the file and keeps
                // other openers out during Save. In try mode nothing is written.
                if ( ! bTry )
                {
                    using ( fs = new FileStream( xmlFile, FileMode.Create, FileAccess.Write, FileShare.None ) )
                    {
                        fs.SetLength( 0 );
                        xmlIni.Save( fs );
                        fs.Close();
                    }
                }
            }
            catch ( Exception e )
            {
                if ( fs != null )
                    fs.Close();
                stError = xmlFile + " ==> " + e.ToString();
            }
            if ( ! string.IsNullOrEmpty( stError ) )
                return false;
            return true;
        }

        /// <summary>
        /// Converts the XML layout back to INI. The first element child of the document is taken as
        /// root, each element below it as a section, and each element or comment below a section as
        /// a key or a ';' comment line. When iniFile does not exist, the text is written in one
        /// pass with a StreamWriter. When it exists, each key goes through
        /// NativeMethods.WritePrivateProfileString and comments are not carried over. bTry only
        /// skips the backup and the optional deletion; the conversion runs in both modes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteIniFromXml( string xmlFile, string iniFile, bool bTry, bool bEmptyIni, ref string stError )
        {
            // Paranoia...
            if ( !bTry )
            {
                try
                {
                    // The backup is taken before bEmptyIni deletes the file. Deleting forces the
                    // sequential StreamWriter path below.
                    if ( File.Exists( iniFile ) )
                        File.Copy( iniFile, iniFile + ".bak", true );
                }
                catch ( Exception e )
                {
                    stError = iniFile + " ==> " + e.ToString();
                    return false;
                }
                try
                {
                    if ( bEmptyIni )
                        CadUtily.EliminaFile( iniFile );
                }
                catch ( Exception e )
                {
                    stError = iniFile + " ==> " + e.ToString();
                    return false;
                }
            }
            // With no XML source there is nothing to convert and the result is success, even after
            // the INI was backed up and deleted.
            if ( ! File.Exists( xmlFile ) )
                return true;

            XmlDocument xmlIni;
            XmlNode root;
            string rootName = string.Empty;
            bool bIni = false;
            // Load xml
            xmlIni = new XmlDocument();
            // A null XmlResolver keeps Load from resolving external resources such as DTDs.
            xmlIni.XmlResolver = null;
            root = null;
            rootName = string.Empty;
            bIni = false;
            FileStream fs = null;
            try
            {
                fs = new FileStream( xmlFile, FileMode.Open, FileAccess.Read );
                xmlIni.Load( fs );
                fs.Close();
                // Parse the list of nodes.
                root = xmlIni.FirstChild;
                if ( root != null )
                {
                    for ( ; root != null; root = root.NextSibling )
                    {
                        if ( root.NodeType != XmlNodeType.Element )
                            continue;
                        rootName = root.Name;
                        bIni = true;
                        break;
                    }
                }
                if ( ! bIni )
                {
                    stError = xmlFile + " => No have root element";
                    return false;
                }
            }
            catch ( Exception e )
            {
                if ( fs != null )
                    fs.Close();
                fs = null;
                stError = xmlFile + " ==> " + e.ToString();
                return false;
            }
            string sectionName = string.Empty;
            string keyName     = string.Empty;
            string keyValue    = string.Empty;
            TextWriter txtWriteIni = null;
            // Encoding.GetEncoding(0) gives the system default encoding. If the writer cannot be
            // created, txtWriteIni stays null and the profile calls are used even for the new
            // file.
            if ( ! File.Exists( iniFile ) )
            {
                try
                {
                    txtWriteIni = new StreamWriter( iniFile, false, Encoding.GetEncoding( 0 ) );
                }
                catch
                {
                    txtWriteIni = null;
                }
            }
            bool bOk = true;
            // Section and key names are trimmed. A failed WriteLine stores the exception text and
            // stops all loops through bOk.
            foreach ( XmlNode nodeSections in root.ChildNodes )
            {
                if ( nodeSections.NodeType == XmlNodeType.Element )
                {
                    sectionName = nodeSections.Name.Trim();
                    if ( txtWriteIni != null )
                    {
                        try
                        {
                            txtWriteIni.WriteLine( "[" + sectionName + "]" );
                        }
                        catch ( Exception e )
                        {
                            stError = iniFile + " ==> " + e.ToString();
                            bOk = false;
                            break;
                        }
                    }
                    foreach ( XmlNode nodeKeys in nodeSections.ChildNodes )
                    {
                        if ( nodeKeys.NodeType == XmlNodeType.Element || nodeKeys.NodeType == XmlNodeType.Comment )
                        {
                            if ( nodeKeys.NodeType == XmlNodeType.Comment ) // For Comments
                            {
                                // An XML comment becomes a line of ';' plus its trimmed text, so
                                // <!-- size --> under a section is written as ";size". This
                                // happens only in the StreamWriter path.
                                keyName = nodeKeys.Value.Trim();
                                if ( txtWriteIni != null )
                                {
                                    try
                                    {
                                        txtWriteIni.WriteLine( ";" + keyName );
                                    }
                                    catch ( Exception e )
                                    {
                                        stError = iniFile + " ==> " + e.ToString();
                                        bOk = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                keyName  = nodeKeys.Name.Trim();
                                // Example: <Width>120</Width> becomes "Width=120". An empty
                                // element becomes "Width=" in the text path, while the profile
                                // path passes null, the same form IniWriteValueString uses to
                                // delete a key.
                                keyValue = string.IsNullOrEmpty( nodeKeys.InnerText ) ? string.Empty : nodeKeys.InnerText;
                                if ( txtWriteIni == null )
                                {
                                    if ( string.IsNullOrEmpty( keyValue ) )
                                        NativeMethods.WritePrivateProfileString( sectionName, keyName, null, iniFile );
                                    else
                                        NativeMethods.WritePrivateProfileString( sectionName, keyName, keyValue, iniFile );
                                }
                                else
                                {
                                    try
                                    {
                                        txtWriteIni.WriteLine( keyName + "=" + keyValue );
                                    }
                                    catch ( Exception e )
                                    {
                                        stError = iniFile + " ==> " + e.ToString();
                                        bOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // bOk is false only after a write failure; breaking here ends the section loop
                    // as well.
                    if ( ! bOk )
                        break;
                }
            }
            // Flush and Close run even after a failure, so lines written before it remain in the
            // file.
            if ( txtWriteIni != null )
            {
                txtWriteIni.Flush();
                txtWriteIni.Close();
            }
            return bOk;
        }

        #endregion

        #region Methods IniXmlUpdate

        /// <summary>
        /// Without pending changes, it reloads docXmlIni only when the file's write time differs
        /// from lastXmlTime and returns LoadXmlIni's result; otherwise it returns true. With
        /// pending changes it overwrites the whole file from docXmlIni, unlike the Section
        /// overload, which merges with the disk copy first, and then clears the change list and
        /// stores the new write time. False means INI mode, no usable path, or a save that could
        /// not open or write the file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IniXmlUpdate()
        {
            MessageException = string.Empty;
            if ( ! bValidPath || ! isXmlIni )
                return false;
            if ( ! isXmlChanged )
            {
                try
                {
                    if ( lastXmlTime != File.GetLastWriteTime( path ) )
                        return LoadXmlIni();
                }
                catch {}
                return true;
            }
            // Scrive i dati in XML
            bool bOk = false;
            FileStream fs = null;
            // Opening is tried twice. A first failure goes round once more after an empty counting
            // loop; a second leaves fs null with the reason in MessageException.
            for ( int ix = 0; ix < 2; ix++ )
            {
                try
                {
                    fs = new FileStream( path, FileMode.Create, FileAccess.Write, FileShare.None );
                }
                catch ( Exception e )
                {
                    if ( ix == 0 )
                    {
                        for ( int i = 0; i < 500; i++ ) {}
                        continue;
                    }
                    fs = null;
                    MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                }
                break;
            }
            if ( fs != null )
            {
                try
                {
                    fs.SetLength( 0 );
                    docXmlIni.Save( fs );
                    fs.Close();
                    // The write time is recorded right after the save so that the next
                    // IniXmlUpdate does not treat this save as an outside edit.
                    lastXmlTime = File.GetLastWriteTime( path );
                    isXmlChanged = false;
                    stSectionChanged = ";";
                    bOk = true;
                }
                catch ( Exception e )
                {
                    if ( fs != null )
                        fs.Close();
                    MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                }
            }
            return bOk;
        }

        /// <summary>
        /// Saves only when Section is flagged, and returns true with no I/O otherwise. If the file
        /// changed on disk since the last load or save, the disk copy is reloaded. Every flagged
        /// section, not just Section, is then replaced in it by the in-memory version, and the
        /// merged document becomes docXmlIni. Unflagged sections therefore take their disk content.
        /// The result is written and the change list is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IniXmlUpdate( string Section )
        {
            MessageException = string.Empty;
            if ( ! bValidPath || ! isXmlIni || string.IsNullOrEmpty( Section ) )
                return false;
            if ( ! isXmlChanged || stSectionChanged.IndexOf( ";" + Section + ";", StringComparison.InvariantCultureIgnoreCase ) < 0 )
                return true;
            // The in-memory root is needed to copy flagged sections out of it. A document without
            // that element returns false.
            XmlNode root = docXmlIni.SelectSingleNode( "//" + rootName );
            if ( root == null )
                return false;
            // Scrive i dati in XML
            FileStream fs = null;
            bool bOk = false;
            try
            {
                // Example: memory changed Main while another process edited Other. A disk root of
                // Main, Other becomes Other (from disk) followed by Main (from memory), since a
                // replaced section is appended at the end. A section deleted in memory is also
                // removed from the disk copy.
                if ( lastXmlTime != File.GetLastWriteTime( path ) )
                {
                    // Salva file e riapre aggiornato de metto dentro eventuali modifiche
                    // Tiene la radice in memoria, con le sezioni modificate
                    XmlNode xmlRoot = root;
                    XmlDocument xmlTemp = new XmlDocument();
                    xmlTemp.XmlResolver = null;
                    // If the file vanished, nothing is written and the pending changes stay
                    // flagged.
                    if ( ! File.Exists( path ) )
                        return false;
                    else
                    {
                        try
                        {
                            fs = new FileStream( path, FileMode.Open, FileAccess.Read );
                            xmlTemp.Load( fs );
                            fs.Close();
                        }
                        catch ( Exception e )
                        {
                            if ( fs != null )
                                fs.Close();
                            xmlTemp = null;
                            MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                            return false;
                        }
                    }
                    // The disk copy is searched with the in-memory root name. A file whose root
                    // element has another name returns false without saving.
                    root = xmlTemp.SelectSingleNode( "//" + rootName );
                    if ( root == null )
                        return false;
                    // Per ogni sezione modificata in memoria: se esiste la elimina, se è stata modificata dal sistema
                    foreach ( string stSec in stSectionChanged.Split( new char[]{';'}, StringSplitOptions.RemoveEmptyEntries ) )
                    {
                        // FindSection compares names case-insensitively, so a section spelled with
                        // different case on disk is still replaced.
                        XmlNode xmlSec = this.FindSection( stSec, xmlRoot );
                        XmlNode xmlSec2 = this.FindSection( stSec, root );
                        if ( xmlSec2 != null )
                            root.RemoveChild( xmlSec2 );
                        if ( xmlSec != null )
                        {
                            // Importa la sezione da eliminare Node
                            XmlNode importNode = xmlTemp.ImportNode( xmlSec, true );
                            // Aggiunge la Sezione all'interaXml
                            xmlTemp.DocumentElement.AppendChild( importNode );
                        }
                    }
                    // Sostituisce il file Xml da Phisical riletto e aggiornato
                    docXmlIni = (XmlDocument)xmlTemp.CloneNode( true );
                    // docXmlIni is now a deep clone of the merged disk copy. Node references taken
                    // from the previous document no longer belong to it.
                    xmlTemp = null;
                }
            }
            catch ( Exception e )
            {
                MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                return false;
            }
            // Same two-attempt open and save as the overload without a section.
            for ( int ix = 0; ix < 2; ix++ )
            {
                try
                {
                    fs = new FileStream( path, FileMode.Create, FileAccess.Write, FileShare.None );
                }
                catch ( Exception e )
                {
                    if ( ix == 0 )
                    {
                        for ( int i = 0; i < 500; i++ ) {}
                        continue;
                    }
                    fs = null;
                    MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                }
                break;
            }
            if ( fs != null )
            {
                try
                {
                    fs.SetLength( 0 );
                    docXmlIni.Save( fs );
                    fs.Close();
                    lastXmlTime = File.GetLastWriteTime( path );
                    isXmlChanged = false;
                    stSectionChanged = ";";
                    bOk = true;
                }
                catch ( Exception e )
                {
                    if ( fs != null )
                        fs.Close();
                    MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                }
            }
            return bOk;
        }

        #endregion

        #region iniReadSections

        /// <summary>
        /// Leggo tutte le sezioni del file INI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] IniReadNamesSection()
        {
            // An empty section name makes ReadOneSection list section names instead of keys. The
            // result is null when the path is unusable or nothing is found.
            if ( ! bValidPath )
                return null;
            return ReadOneSection( string.Empty, true );
        }

        #endregion

        #region iniReadKeys or iniReadValues Sections

        /// <summary>
        /// Leggo nomi delle chiavi o righe nome_chiave=valore della sezione specificata
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] IniReadOneSection( string Section, bool onlyKeys )
        {
            // Unlike the names call, an empty Section here returns null instead of a list of
            // sections.
            if ( ! bValidPath || string.IsNullOrEmpty( Section ) )
                return null;
            return ReadOneSection( Section, onlyKeys );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] ReadOneSection( string Section, bool onlyKeys )
        {
            // Serves both modes. With an empty Section it lists section names; otherwise it lists
            // the entries of one section, either as "key=value" strings or, when onlyKeys is set,
            // as key names. INI mode returns null when the profile call reports nothing. XML mode
            // returns null when the root or the section is missing or the root has no children,
            // and a zero-length array for a section with no key elements.
            int iCount = 0;
            string[] arrKeys = null;
            if ( ! isXmlIni )
            {
                // The buffer holds 2048 bytes, and the wide calls are given 1024 because each wide
                // character takes two bytes.
                byte[] pszReturnCount = new byte[ 2048 ]; // Buffer per leggere file INI 
                if ( string.IsNullOrEmpty( Section ) )
                {
                    if ( encPath == Encoding.Unicode )
                        iCount = NativeMethods.GetPrivateProfileSectionNamesW( pszReturnCount, 1024, path );
                    else
                        iCount = NativeMethods.GetPrivateProfileSectionNames( pszReturnCount, 2048, path );
                }
                else
                {
                    if ( encPath == Encoding.Unicode )
                        iCount = NativeMethods.GetPrivateProfileSectionW( Section, pszReturnCount, 1024, path );
                    else
                        iCount = NativeMethods.GetPrivateProfileSection( Section, pszReturnCount, 2048, path );
                }
                if ( iCount <= 0 )
                    return null;
                // The zero-filled buffer is decoded, trimmed of '\0' at both ends and split at
                // each '\0'. For example, "A\0B\0\0" followed by zeros becomes {"A", "B"}.
                arrKeys = (encPath == Encoding.Unicode ) ? Encoding.Unicode.GetString(pszReturnCount).Trim( new char[]{'\0'} ).Split(new char[]{'\0'}) :
                    DefaultANSI.GetString(pszReturnCount).Trim( new char[]{'\0'} ).Split(new char[]{'\0'});

                // Section-name lists and "key=value" lists are returned as split; only onlyKeys on
                // a real section goes on.
                if ( string.IsNullOrEmpty( Section ) || ! onlyKeys )
                    return arrKeys;

                // Trasforma la lista da righe chiave=valore a sole chiavi
                iCount = -1;
                // Each entry is cut at its first '=' in place: "Width=120" becomes "Width", "=5"
                // becomes an empty string, and entries without '=' are left unchanged.
                foreach ( string arr in arrKeys )
                {
                    iCount++;
                    // Find key
                    if ( string.IsNullOrEmpty( arr ) || arr.IndexOf( '=' ) < 0 )
                        continue;
                    int iFind = arr.IndexOf( '=' );
                    if ( iFind == 0 )
                        arrKeys[ iCount ] = string.Empty;
                    else
                        arrKeys[ iCount ] = arr.Substring( 0, iFind );
                }
                return arrKeys;
            }
            if ( docXmlIni == null )
                return null;
            // Estrae tutte le sezioni
            XmlNode root = null;
            XmlNode xmlNodeSection = null;
            try
            {
                root = docXmlIni.SelectSingleNode( "//" + rootName );
                if ( root == null || root.ChildNodes.Count == 0 )       // File Incorretto
                    return arrKeys;
                if ( string.IsNullOrEmpty( Section ) )      // Lista delle sezioni
                {
                    // The array is sized by all child nodes, comments included. Element names fill
                    // it from the front, and the final Array.Resize trims the unused slots.
                    arrKeys = new string[ root.ChildNodes.Count ];
                    iCount = 0;
                    foreach ( XmlNode nodeSections in root.ChildNodes )
                    {
                        if ( nodeSections.NodeType == XmlNodeType.Element )
                            arrKeys[ iCount++ ] = nodeSections.Name;
                    }
                }
                else
                {
                    // Lista delle chiavi di una sezione
                    xmlNodeSection = this.FindSection( Section, root );
                    if ( xmlNodeSection == null )           // Nessuna sezione
                        return arrKeys;
                    iCount = 0;
                    arrKeys = new string[ xmlNodeSection.ChildNodes.Count ];
                    foreach ( XmlNode xmlKey in xmlNodeSection.ChildNodes )
                    {
                        if ( xmlKey.NodeType == XmlNodeType.Element )
                        {
                            // Solo nome chiavi
                            arrKeys[ iCount ] = xmlKey.Name;
                            // With onlyKeys false, each entry is "name=text": <Width>120</Width>
                            // gives "Width=120" and an empty element gives "Width=".
                            if ( ! onlyKeys )
                            {
                                // Chiave=Valori
                                arrKeys[ iCount ] += "=";
                                if ( ! string.IsNullOrEmpty( xmlKey.InnerText ) )
                                    arrKeys[ iCount ] += xmlKey.InnerText;
                            }
                            iCount++;
                        }
                    }
                }
                // Solo gli elementi, senza i commenti
                Array.Resize( ref arrKeys, iCount );
            }
            catch
            {
                // Any exception turns the whole result into null.
                arrKeys = null;
            }
            return arrKeys;
        }

        #endregion

        #region Methods Sections

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniRemoveOneSection( string Section )
        {
            if ( ! bValidPath )
                return;
            // An empty Key makes the private writer delete the section. In INI mode this passes a
            // null key to the profile call; in XML mode it removes the section element and flags
            // the section as changed.
            IniWriteValueString( Section, string.Empty, string.Empty, path, encPath, false );
        }

        #endregion

        #region String Methods Keys Value

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueString( string Section, string Key, string Value )
        {
            if ( ! bValidPath )
                return;
            // In XML mode the change stays in memory until IniXmlUpdate.
            IniWriteValueString( Section, Key, Value, path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueString( string Section, string Key, string Value, string filePath )
        {
            // Targets another file, classified on every call. A .xml extension means UTF-8 XML;
            // otherwise an existing file's byte-order mark decides the encoding and the XML flag,
            // and a missing file uses DefaultANSI. An empty filePath falls back to the instance
            // file, which checks bValidPath.
            if ( string.IsNullOrEmpty( filePath ) )
            {
                this.IniWriteValueString( Section, Key, Value );
                return;
            }
            Encoding enc = DefaultANSI;
            // encIsXML is an instance field, so this call changes it for the instance. The bExt
            // branch of the private writer reads the value set here.
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            // bExt true tells the private writer to use filePath and encIsXML instead of the
            // instance path and isXmlIni.
            this.IniWriteValueString( Section, Key, Value, filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IniWriteValueString( string Section, string Key, string Value, string filePath, Encoding enc, bool bExt )
        {
            // Does the actual write. The profile route is taken for a non-XML instance file or a
            // non-XML external file: an empty Key deletes the section, an empty Value deletes the
            // key, and anything else sets it, using the W call for Unicode files. The XML route
            // edits docXmlIni only for the instance file and records the section as changed.
            if ( string.IsNullOrEmpty( Section ) )
                return;
            // Scrive in file INI o nel xml di un bExterno INI
            if ( ! bExt && !isXmlIni || bExt && !encIsXML  )
            {
                // Delete Section or Key
                if ( string.IsNullOrEmpty( Key ) )
                {
                    if ( enc == Encoding.Unicode )
                        NativeMethods.WritePrivateProfileStringW( Section, null, null, filePath );
                    else
                        NativeMethods.WritePrivateProfileString( Section, null, null, filePath );
                    return;
                }
                // Delete Key
                if ( string.IsNullOrEmpty( Value ) )
                {
                    if ( enc == Encoding.Unicode )
                        NativeMethods.WritePrivateProfileStringW( Section, Key, null, filePath );
                    else
                        NativeMethods.WritePrivateProfileString( Section, Key, null, filePath );
                    return;
                }
                // Write Key
                if ( enc == Encoding.Unicode )
                    NativeMethods.WritePrivateProfileStringW( Section, Key, Value, filePath );
                else
                    NativeMethods.WritePrivateProfileString( Section, Key, Value, filePath );
                return;
            }
            
            // Scrive in file XML
            // Se è in memoria Xml
            if ( ! bExt && isXmlIni )
            {
                // Cerca alla radice del doc XML la sezione <<rootName>>
                bool isSet = false;
                // isSet records that the document really changed, so deleting something absent
                // leaves the change flags alone.
                XmlElement elem = null;
                XmlNode root = docXmlIni.SelectSingleNode( "//" + rootName ); // es ==> Ini2Xml
                if ( root == null )
                    return;
                // Verifica se la sezione esiste e cerca all'interno di <<rootName>> la Sezione, altrimenti la crea
                XmlNode xmlSection = this.FindSection( Section, root );
                // Verifica se la chiave esiste all'interno della Sezione, altrimenti la crea
                XmlNode xmlKey = null;
                // The loop normally runs once. It repeats only after a key has been removed, so
                // every element matching Key case-insensitively is deleted.
                do
                {
                    // Cerca all'interno della Sezione la Chiave
                    xmlKey = (xmlSection != null && ! string.IsNullOrEmpty( Key ) ) ? FindSection( Key, xmlSection ) : null;
                    bool isFinished = true;
                    // A missing section is created only for a real write. Trace: Section "Net"
                    // absent, Key "Port", Value "80". The section is appended, xmlKey is still
                    // null from the search above, and the create-key branch adds <Port>80</Port>
                    // in the same pass.
                    if ( xmlSection == null )
                    {
                        // Create new Section
                        if ( string.IsNullOrEmpty( Key ) || string.IsNullOrEmpty( Value ) )
                            return;
                        try
                        {
                            // An illegal XML name makes CreateElement throw. The catch leaves
                            // xmlSection null, so nothing else happens and no change is recorded.
                            elem = docXmlIni.CreateElement( Section );
                            if ( elem != null )
                                xmlSection = root.AppendChild( elem );
                        }
                        catch {}
                        if ( xmlSection != null )
                            isSet = true;
                    }
                    // An empty Key removes the whole section element, including its comments and
                    // keys.
                    if ( xmlSection != null && string.IsNullOrEmpty( Key ) )
                    {
                        // Remove Section
                        try
                        {
                            root.RemoveChild( xmlSection );
                            isSet = true;
                        }
                        catch {}
                    }
                    else if ( xmlSection != null && xmlKey != null )
                    {
                        // Modify value Key into the section or remove if empty value
                        try
                        {
                            // Removing leaves isFinished false, so the search runs again. When no
                            // match is left, xmlKey is null and the create branch breaks out
                            // because Value is empty.
                            if ( string.IsNullOrEmpty( Value ) )
                            {
                                // Remove key
                                xmlSection.RemoveChild( xmlKey );
                                isFinished = false;
                            }
                            else
                                xmlKey.InnerText = Value; // Overwrite existing
                            isSet = true;
                        }
                        catch {}
                    }
                    else if ( xmlSection != null && xmlKey == null )
                    {
                        // Create new Key
                        if ( string.IsNullOrEmpty( Value ) )
                            break;
                        try
                        {
                            // A key name that is not legal XML throws here and is ignored, leaving
                            // isSet false.
                            elem = docXmlIni.CreateElement( Key );
                            if ( elem != null )
                            {
                                elem.InnerText = Value;
                                xmlSection.AppendChild( elem );
                                isSet = true;
                            }
                        }
                        catch {}
                    }
                    if ( isFinished )
                        break;
                } while ( true );
                if ( isSet )
                {
                    // Appending keeps the ";A;B;" form; for example, ";Main;" plus Net becomes
                    // ";Main;Net;".
                    if ( stSectionChanged.IndexOf( ";" + Section + ";" ) < 0 )
                        stSectionChanged = stSectionChanged + Section + ";";
                }
                if ( isSet )
                    isXmlChanged = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string IniReadValueString( string Section, string Key, string Default )
        {
            // Reads from the instance file and returns Default when no usable path is set.
            if ( ! bValidPath )
                return Default;
            return IniReadValueString( Section, Key, Default, path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string IniReadValueString( string Section, string Key, string Default, string filePath )
        {
            // Uses the same file classification as the filePath writer. An XML target is read
            // straight from disk on every call.
            if ( string.IsNullOrEmpty( filePath ) )
                return IniReadValueString( Section, Key, Default );
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            return IniReadValueString( Section, Key, Default, filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string IniReadValueString( string Section, string Key, string Default, string filePath, Encoding enc, bool bExt )
        {
            // Empty Section or Key returns Default at once. The XML route returns the key's text,
            // an empty string for an empty element, or Default when the section, the key or the
            // document is missing.
            if ( string.IsNullOrEmpty( Section ) || string.IsNullOrEmpty( Key ) )
                return Default;
            // Legge in file INI
            if ( ! bExt && ! isXmlIni || bExt && ! encIsXML )
            {
                int iCount = 0;
                StringBuilder strRead = new StringBuilder( 1024 );
                if ( enc == Encoding.Unicode )
                    iCount = NativeMethods.GetPrivateProfileStringW( Section, Key, string.IsNullOrEmpty(Default) ? string.Empty : Default, strRead, 1024, filePath );
                else
                    iCount = NativeMethods.GetPrivateProfileString( Section, Key, string.IsNullOrEmpty(Default) ? string.Empty : Default, strRead, 1024, filePath );
                // Zero characters returns an empty string rather than Default. The typed readers
                // then cannot parse it and fall back to their own Default.
                if ( iCount <= 0 )
                    return string.Empty;
                return strRead.ToString();
            }
            
            string stDirExe = string.Empty;
            string stValue = string.Empty;
            XmlNode root = null;
            XmlDocument xmlDoc = null;
            // The instance document is used as held in memory. Edits made to the file elsewhere
            // are seen only after IniXmlUpdate reloads it.
            if ( ! bExt && isXmlIni )
                root = docXmlIni.SelectSingleNode( "//" + rootName ); // es ==> Ini2Xml
            else if ( bExt && File.Exists( filePath ) )
            {
                // Legge file Xml CN1 da disco
                string rootXmlNameFind = string.Empty;
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                FileStream fs = null;
                try
                {
                    fs = new FileStream( filePath, FileMode.Open, FileAccess.Read );
                    xmlDoc.Load( fs );
                    fs.Close();
                    // An external XML file is parsed afresh on every call, and its first element
                    // child is taken as root whatever its name. A load failure leaves root null
                    // and yields Default.
                    XmlNode nodeXmlCN1 = xmlDoc.FirstChild;
                    if ( nodeXmlCN1 == null )
                        return Default;
                    for ( ; nodeXmlCN1 != null; nodeXmlCN1 = nodeXmlCN1.NextSibling )
                    {
                        if ( nodeXmlCN1.NodeType != XmlNodeType.Element )
                            continue;
                        rootXmlNameFind = nodeXmlCN1.Name;
                        break;
                    }
                    if ( string.IsNullOrEmpty(rootXmlNameFind) )
                        return Default;
                    root = nodeXmlCN1;
                }
                catch
                {
                    if ( fs != null )
                        fs.Close();
                }
            }
            if ( root != null )
            {
                // Cerca all'interno della Sezione la Chiave
                XmlNode xmlSection = this.FindSection( Section, root );
                XmlNode xmlKey = (xmlSection != null && !string.IsNullOrEmpty( Key )) ? FindSection( Key, xmlSection ) : null;
                if ( xmlKey != null )
                {
                    // An existing key with empty text returns an empty string, not Default.
                    if ( ! string.IsNullOrEmpty( xmlKey.InnerText ) )
                        return xmlKey.InnerText;
                    else
                        return string.Empty;
                }
            }
            return Default;
        }

        #endregion

        #region Long Methods Keys Value

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueLong( string Section, string Key, long Value )
        {
            if ( ! bValidPath )
                return;
            // Written as decimal text through the string writer, so the same empty-Section and XML
            // rules apply. A Value of 0 becomes "0" and does not delete the key.
            IniWriteValueString( Section, Key, Value.ToString(), path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueLong( string Section, string Key, long Value, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
            {
                // Uses the same target classification as the string overload.
                this.IniWriteValueLong( Section, Key, Value );
                return;
            }
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            IniWriteValueString( Section, Key, Value.ToString(), filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long IniReadValueLong( string Section, string Key, long Default )
        {
            if ( ! bValidPath )
                return Default;
            return IniReadValueLong( Section, Key, Default, path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long IniReadValueLong( string Section, string Key, long Default, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
                return IniReadValueLong( Section, Key, Default );
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            return IniReadValueLong( Section, Key, Default, filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private long IniReadValueLong( string Section, string Key, long Default, string filePath, Encoding enc, bool bExt )
        {
            if ( string.IsNullOrEmpty( Section ) || string.IsNullOrEmpty( Key ) )
                return Default;
            // The default is passed down as text, so in the XML route a missing key comes back as
            // that text. A decimal parse is tried first, then a hexadecimal parse after a "0x"
            // prefix in either case: "42" gives 42, "0x1F" gives 31, and "0x" alone or "12abc"
            // gives Default.
            string stRead = this.IniReadValueString( Section, Key, Default.ToString(), filePath, enc, bExt );
            long Result = Default;
            if ( Int64.TryParse( stRead, out Result ) )
                return Result;
            if ( stRead.Length > 2 )
                if ( stRead.StartsWith( "0x", StringComparison.InvariantCultureIgnoreCase ) )
                    if ( Int64.TryParse( stRead.Substring( 2 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result ) )
                        return Result;
            return Default;
        }

        #endregion

        #region Bool Methods Keys Value

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueBool( string Section, string Key, bool Value )
        {
            if ( ! bValidPath )
                return;
            // Stored as "1" or "0".
            IniWriteValueString( Section, Key, Value ? "1" : "0", path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueBool( string Section, string Key, bool Value, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
            {
                // Uses the same target classification as the string overload.
                this.IniWriteValueBool( Section, Key, Value );
                return;
            }
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            IniWriteValueString( Section, Key, Value ? "1" : "0", filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IniReadValueBool( string Section, string Key, bool Default )
        {
            if ( ! bValidPath )
                return Default;
            return this.IniReadValueBool( Section, Key, Default, path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IniReadValueBool( string Section, string Key, bool Default, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
                return this.IniReadValueBool( Section, Key, Default );
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            return IniReadValueBool( Section, Key, Default, filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IniReadValueBool( string Section, string Key, bool Default, string filePath, Encoding enc, bool bExt )
        {
            if ( string.IsNullOrEmpty( Section ) || string.IsNullOrEmpty( Key ) )
                return Default;
            // Parsed through the long reader, so any non-zero number is true: "1", "-1" and "0x10"
            // give true, "0" gives false, and text such as "yes" gives Default.
            return ( this.IniReadValueLong( Section, Key, Default ? (long)1 : (long)0, filePath, enc, bExt ) == 0 ) ? false : true;
        }

        #endregion

        #region Double Methods Keys Value

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueDouble( string Section, string Key, double Value )
        {
            if ( ! bValidPath )
                return;
            // Fixed four decimals, with '.' from the culture set in the constructor and rounding
            // as ToString does: 3.14159 is written "3.1416" and 2 as "2.0000".
            IniWriteValueString( Section, Key, Value.ToString( "0.0000" ), path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IniWriteValueDouble( string Section, string Key, double Value, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
            {
                // Uses the same target classification as the string overload.
                this.IniWriteValueDouble( Section, Key, Value );
                return;
            }
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            IniWriteValueString( Section, Key, Value.ToString( "0.0000" ), filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double IniReadValueDouble( string Section, string Key, double Default )
        {
            if ( ! bValidPath )
                return Default;
            return this.IniReadValueDouble( Section, Key, Default, path, encPath, false );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double IniReadValueDouble( string Section, string Key, double Default, string filePath )
        {
            if ( string.IsNullOrEmpty( filePath ) )
                return this.IniReadValueDouble( Section, Key, Default );
            Encoding enc = DefaultANSI;
            encIsXML = false;
            try
            {
                if ( Path.GetExtension( filePath ).ToLowerInvariant() == ".xml" )
                {
                    enc = Encoding.UTF8;
                    encIsXML = true;
                }
            }
            catch {}
            if ( ! encIsXML )
            {
                if ( File.Exists( filePath ) )
                    enc = CadIniFile.GetFileEncoding( filePath,ref encIsXML );
            }
            return this.IniReadValueDouble( Section, Key, Default, filePath, enc, true );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double IniReadValueDouble( string Section, string Key, double Default, string filePath, Encoding enc, bool bExt )
        {
            if ( string.IsNullOrEmpty( Section ) || string.IsNullOrEmpty( Key ) )
                return Default;
            // Commas become dots before parsing with the current thread's culture, so on the
            // constructing thread "2,5" and "2.5" both give 2.5. Text that still fails, such as
            // "1.234,5" turning into "1.234.5", returns Default.
            string stRead = this.IniReadValueString( Section, Key, Default.ToString(), filePath, enc, bExt );
            double Result = Default;
            if ( Double.TryParse( stRead.Replace(',','.'), out Result ) )
                return Result;
            return Default;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Carica il file Xml in memoria, se non valido lo ricrea; ritorna l'esito del caricamento
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadXmlIni()
        {
            // Starts from a fresh document every time, so unsaved edits in the old docXmlIni are
            // discarded. The file is opened in two attempts and loaded, and its first element
            // child supplies rootName. If the file is missing, unreadable or has no root element,
            // an empty document with a declaration and a root named rootName is built, and with
            // bRecoverNok it is written over the file. isXmlIni ends true in every case, so the
            // instance stays in XML mode and only result reports failure.
            bool result = true;
            MessageException = string.Empty;
            isXmlIni = false;
            docXmlIni = new XmlDocument();
            docXmlIni.XmlResolver = null;
            // Reset so that a failed load leaves a value no file time equals, which makes the next
            // IniXmlUpdate without changes try to load again.
            lastXmlTime = default(DateTime);
            XmlNode root = null;
            // Carica il file Xml
            FileStream fs = null;
            if ( File.Exists( path ) )
            {
                for ( int ix = 0; ix < 2; ix++ )
                {
                    try
                    {
                        fs = new FileStream( path, FileMode.Open, FileAccess.Read );
                    }
                    catch ( Exception e )
                    {
                        if ( ix == 0 )
                        {
                            for ( int i = 0; i < 500; i++ ) {}
                            continue;
                        }
                        fs = null;
                        result = false;
                        MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                    }
                    break;
                }
                if ( fs != null )
                {
                    try
                    {
                        docXmlIni.Load( fs );
                        fs.Close();
                        fs = null;
                        lastXmlTime = File.GetLastWriteTime( path );
                        root = docXmlIni.FirstChild;
                        if ( root != null )
                        {
                            for ( ; root != null; root = root.NextSibling )
                            {
                                if ( root.NodeType != XmlNodeType.Element )
                                    continue;
                                // The real root name replaces the one taken from the file name. A
                                // file Setup.xml whose root is <config> is searched as "//config"
                                // from then on.
                                rootName = root.Name;
                                if ( ! string.IsNullOrEmpty( rootName ) )
                                    isXmlIni = true;
                                else
                                {
                                    result = false;
                                    MessageException = "File: <" + path + "> malformed";
                                }
                                break;
                            }
                        }
                    }
                    catch ( Exception e )
                    {
                        if ( fs != null )
                        {
                            fs.Close();
                            fs = null;
                        }
                        result = false;
                        MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                    }
                }
            }
            else
            {
                result = false;
                MessageException = "File: <" + path + "> not exist";
            }
            // A failed parse may leave nodes in docXmlIni, so it is emptied before the skeleton is
            // built. rootName still holds the name derived from the file path.
            if ( ! isXmlIni )
            {
                docXmlIni.RemoveAll();
                XmlDeclaration xmldecl;
                xmldecl = docXmlIni.CreateXmlDeclaration( "1.0", "utf-8", null );
                docXmlIni.AppendChild( xmldecl );
                root = docXmlIni.CreateElement( rootName );
                docXmlIni.AppendChild( root );
                // Without recovery the file on disk is left as it is and only memory holds the
                // empty skeleton. After a write, a later IniXmlUpdate replaces the file with that
                // skeleton plus the new keys.
                if ( bRecoverNok )
                {
                    // Recreate Xml file main file
                    fs = null;
                    for ( int ix = 0; ix < 2; ix++ )
                    {
                        try
                        {
                            fs = new FileStream( path, FileMode.Create, FileAccess.Write, FileShare.None );
                        }
                        catch ( Exception e )
                        {
                            if ( ix == 0 )
                            {
                                for ( int i = 0; i < 500; i++ ) {}
                                continue;
                            }
                            fs = null;
                            result = false;
                            MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                        }
                        break;
                    }
                    if ( fs != null )
                    {
                        try
                        {
                            fs.SetLength( 0 );
                            docXmlIni.Save( fs );
                            fs.Close();
                            isXmlIni = true;

                            lastXmlTime = File.GetLastWriteTime( path );
                            // A successful recreation counts as success and clears the earlier
                            // error text.
                            result = true;
                            MessageException = string.Empty;
                        }
                        catch ( Exception e )
                        {
                            result = false;
                            MessageException = "File: <" + path + "> in use by another process, Error sharing Xml " + e.Message;
                            if ( fs != null )
                                fs.Close();
                        }
                    }
                }
            }
            isXmlIni = true;
            return result;
        }

        /// <summary>
        /// Cerca tra gli elementi figli quello con il nome indicato
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XmlNode FindSection( string Section, XmlNode rootXmlIni )
        {
            // Linear search of direct element children, with names trimmed and compared
            // case-insensitively under the invariant culture; the first match wins. It is used
            // both for sections under the root and for keys under a section, so "main" finds
            // <Main>.
            if ( rootXmlIni == null || ! rootXmlIni.HasChildNodes || string.IsNullOrEmpty( Section ) )
                return null;
            for ( int ix = 0; ix < rootXmlIni.ChildNodes.Count; ix++ )
            {
                XmlNode elem = rootXmlIni.ChildNodes[ ix ];
                if ( elem.NodeType != XmlNodeType.Element )
                    continue;
                string strSection = elem.Name.Trim();
                try
                {
                    if ( string.Compare( Section, strSection, StringComparison.InvariantCultureIgnoreCase ) == 0 )
                        return elem;
                }
                catch {}
            }
            return null;
        }

        #endregion

    }
}
