using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using RalneVo.CadLibrary.v2;
using RalneVo.ClassLibraries;
using ClassCadGeos = RalneVo.CadGeos.v2;
using ClassCadOpti = RalneVo.CadOpti.v2;

namespace RalneVo.StandardOptim.v2
{
    /// <summary>
    /// All members are static; the only state is the editor type, the debug flag and the two
    /// per-thread tables, so all threads share the dispatch choice but each owns its own optimizer
    /// instance.
    /// </summary>
    public static class CadOptiClass
    {
        #region Constants

        // numero dei lati base del parallelepipedo (6 lati)
        public const int NUM_SIDE_BASE = 6;
        // numero dei lati del parallelepipedo e delle eventuali lavorazioni (99 lati)
        public const int NUM_SIDE = 99;
        // numero che identifica un lato in automatico
        public const int AUTO_SIDE = 100;
        //costante di identificazione della faccia del pezzo
        public const int PIECE_FACE_OFFSET = 1000;

        //costanti per la decodifica dei codici operazione
        private const int CODOP_DEFPEZZO = 2501;
        /// <summary>
        /// Column-0 code of the rows CalcFaces turns into WorkingFace objects; only the first
        /// contiguous run of such rows is read.
        /// </summary>
        private const int CODOP_DEFSIDE = 2502;

        // chiave di licenza della libreria
        private const string LICENSE_KEY = "YOUR-LICENSE-KEY";
        // Costanti MxPezzo
        private const int MAX_ROWS = 10000;
        /// <summary>
        /// MAX_ROWS by MAX_COL is the size of the scratch buffer LoadMxPezzoFromFile fills; each
        /// text line yields exactly MAX_COL cells, so extra fields are ignored and missing ones
        /// become 0.0.
        /// </summary>
        private const int MAX_COL = 64;
        /// campo specifiche vuoto
        private const string SPEC_EMPTY = "ATTR=";
        /// valori di default per il campo SPECIFICHE
        private const string DEF_SPEC = "ATTR=0";
        /// campo differenze vuoto
        private const string OPT_EMPTY_PREFIX = "OPTIMIZE= ";
        /// valori di default per il campo DIFFERENZE
        private const string DEF_OPT = "OPTIMIZE=0 SEQSIDE1=1 SEQCODE1=0%1%2%3%4%5%6 MINCHTOOL1=0 ORDX1=1 SEQSIDE2=5 SEQCODE2=0%1%2%3%4%5%6 MINCHTOOL2=0 ORDX2=0 SEQSIDE3= SEQCODE3=0%1%2%3%4%5%6 MINCHTOOL3=0 ORDX3=0 SEQSIDE4= SEQCODE4=0%1%2%3%4%5%6 MINCHTOOL4=0 ORDX4=0 SEQSIDE5= SEQCODE5=0%1%2%3%4%5%6 MINCHTOOL5=0 ORDX5=0 SEQSIDE6= SEQCODE6=0%1%2%3%4%5%6 MINCHTOOL6=0 ORDX6=0";


        #endregion
        #region Definition

        // Stato Debug del solutore
        private static bool _bDebug = false;

        /// <summary>
        /// Per-thread CadOpti instances keyed by ManagedThreadId; the table is created only on the
        /// PrinefenCad branch of the static constructor and is null on the Tpaedi32 branch.
        /// </summary>
        private static Hashtable _cadOptiList = null;

        // indica la versione dell'editor utilizzata (Tpaedi32 o TpaCad)
        private static EditorType _type = EditorType.UnInitialized;

        /// <summary>
        /// Per-thread CadInvokeCOM objects keyed by ManagedThreadId; the table is created only on
        /// the Tpaedi32 branch of the static constructor.
        /// </summary>
        private static Hashtable _ottList = null;

        #endregion Definition

        #region Properties

        /// ritorna o setta la versione dell'editor utilizzata (da lanciare all'avvio del processo)
        public static EditorType EdiType
        {
            // Only the dispatch switch changes; the Hashtable each branch uses exists only if the
            // static constructor took that branch.
            set { _type = value; }
            get { return _type; }
        }

        /// indica se la compilazione è eseguita per la demo
        public static bool DemoCompile
        {
            get
            {
                // Read from the INI on every access, never cached; any value other than "0", such
                // as "1" or "yes", counts as true.
                string confIni = TpaIni.GetIniStringInSection("Optimizer", "CompileForDemo", "0");
                if (confIni == "0")
                    return false;
                else
                    return true;
            }
            set
            {
                // Writes "1" or "0", which the getter maps back to true and false.
                string szConf = value ? "1" : "0";
                TpaIni.PutIniStringInSection("Optimizer", "CompileForDemo", szConf);
            }
        }

        #endregion Properties
        #region Inizializer

        // costruttore principale
        static CadOptiClass()
        {
            // legge il parametro di configurazione in TpaIni.ini
            if (TpaIni.GetIniStringInSection("Tpa", "Editor", "0") == "0")//TPAEDI32
            {
                // An Editor value of "0", which is also the default when the key is missing,
                // selects the COM path; the first instance is bound to the thread that triggers
                // type initialization, and other threads get theirs later through InitOpt.
                _ottList = new Hashtable();

                _type = EditorType.Tpaedi32;
                // Built with the same two arguments InitOpt uses, so every thread's COM object is
                // created the same way.
                CadInvokeCOM u_obj = new CadInvokeCOM("TpaOpt32.dll", "Optimize");
                _ottList.Add(Thread.CurrentThread.ManagedThreadId, u_obj);

            }
            else
            {
                ClassCadOpti.CadOpti tmpOptimizer = null;
                try
                {
                    // The table is created before GetInstanceCAD runs, so a failure there leaves
                    // an empty table behind while the catch sets the type to UnInitialized, which
                    // turns later dispatching calls into no-ops returning -1 or false.
                    _cadOptiList = new Hashtable();

                    tmpOptimizer = GetInstanceCAD();
                    _cadOptiList.Add(Thread.CurrentThread.ManagedThreadId, tmpOptimizer);

                    // The type is set only after the instance is stored, so PrinefenCad is
                    // reported only when a first instance really exists.
                    _type = EditorType.PrinefenCad;
                }
                catch
                {
                    tmpOptimizer = null;
                    _type = EditorType.UnInitialized;
                }
            }
        }

        // ================ METODI UGUALI AD OGNI THREAD ================
        // questi metodi creano la "chiave" di accesso alla struttura
        // indicizzata per thread, mentre altri scaricano e distruggono
        // l'oggetto che modellizza il CadOpti.

        // istanzia una compilazione di CadOpti
        public static void InitOpt()
        {
            // Idempotent per thread: an existing entry is kept, so public methods can call this on
            // every call and only the first call on a thread creates an instance; with
            // UnInitialized nothing is created at all.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            if (_type == EditorType.PrinefenCad)
            {
                // aggiunge lo stato di CadOpti all'interno degli stati di questo thread
                if (!_cadOptiList.ContainsKey(idTh))
                {
                    ClassCadOpti.CadOpti u_obj = GetInstanceCAD();
                    _cadOptiList.Add(idTh, u_obj);
                }
            }
            else if (_type == EditorType.Tpaedi32)//TPAEDI32
            {
                // Same rule on the COM path, using _ottList instead of _cadOptiList.
                if (!_ottList.ContainsKey(idTh))
                {
                    CadInvokeCOM u_obj = new CadInvokeCOM("TpaOpt32.dll", "Optimize");
                    _ottList.Add(idTh, u_obj);
                }

            }
        }

        // dealloca l'oggetto dell'istanza di CadOpti presente nel dictionary
        public static void DisposeOpt()
        {
            int idTh = Thread.CurrentThread.ManagedThreadId;
            DisposeOpt(idTh);
        }

        /// <summary>
        /// Taking an explicit id lets a caller release the entry of any thread, not just its own;
        /// an id with no entry is ignored.
        /// </summary>
        public static void DisposeOpt(int idTh)
        {
            // chiama il distruttore dell'ultima versione dell'Oggetto
            if (_type == EditorType.PrinefenCad)
            {
                if (_cadOptiList.ContainsKey(idTh))
                {
                    ClassCadOpti.CadOpti u_obj = (ClassCadOpti.CadOpti)_cadOptiList[idTh];
                    // The entry is removed before Dispose, so even if Dispose throws, the thread's
                    // next InitOpt creates a fresh instance instead of reusing a disposed one.
                    _cadOptiList.Remove(idTh);
                    u_obj.Dispose();
                    u_obj = null;
                }
            }
            else if (_type == EditorType.Tpaedi32)//TPAEDI32
            {
                if(_ottList.ContainsKey(idTh))
                {
                    CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                    _ottList.Remove(idTh);
                    // DestroyCOM releases the COM object, following the same remove-then-release
                    // order.
                    u_obj.DestroyCOM();
                    u_obj = null;
                }
            }
        }

        // esclude il CadOpti istanziato dalla compilazione corrente
        public static void ResetOpt()
        {
            // Unlike DisposeOpt, the instance is only dropped from the table and never disposed or
            // destroyed; the next call on this thread creates a new one through InitOpt.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            if (_type == EditorType.PrinefenCad)
            {
                if (_cadOptiList.ContainsKey(idTh))
                {
                    _cadOptiList.Remove(idTh);
                }
            }
            else if (_type == EditorType.Tpaedi32)//TPAEDI32
            {
                if (_ottList.ContainsKey(idTh))
                {
                    _ottList.Remove(idTh);
                }

            }
        }
        #endregion Inizializer
        #region Public Area

        public static void SetDebug(bool bDebug)
        {
            // The flag is read only by GetDataOpt32, where it sets the debug argument of the COM
            // Optimize call; the CadOpti path does not use it.
            _bDebug = bDebug;
        }

        // metodo per la lettura del field (tipo = { obbligatori, descrizione, dimensioni, e tutti gli altri} )
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short ReadDataField(
            string szPathFile,
            ref string szSetting,
            ref string szDescr,
            ref string szModeExe,
            ref string szDims,
            ref string szVarsO,
            ref string szVarsV,
            ref string szVarsR,
            ref string szCstSpec,
            ref string szCstOpti,
            ref string szCstLink,
            ref string szCstInfo,
            ref string szError)
        {
            // The id is taken before InitOpt, which keys the instance by the same id, so the
            // lookup below finds the entry InitOpt has just ensured.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            InitOpt();

            if (_type == EditorType.PrinefenCad)
            {
                // richiama il metodo di apertura ed estrazione di CadOpti
                ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                // CadOpti fills all twelve ref outputs itself, szModeExe included, and its status
                // is returned unchanged.
                return u_sol.ReadDataField(
                    szPathFile,
                    ref szSetting,
                    ref szDescr,
                    ref szModeExe,
                    ref szDims,
                    ref szVarsO,
                    ref szVarsV,
                    ref szVarsR,
                    ref szCstSpec,
                    ref szCstOpti,
                    ref szCstLink,
                    ref szCstInfo,
                    ref szError);
            }
            else if (_type == EditorType.Tpaedi32) //TPAEDI32
            {
                // nType goes out in slot 1 and comes back through SetDataRead32 as the text of
                // szSetting; the COM call has no slot for szModeExe, so that output keeps the
                // value passed in.
                Int16 nType = 0;
                // Twelve modifier slots match the twelve-element args array that GetDataRead32
                // builds and flags.
                ParameterModifier myModifier = new ParameterModifier(12);
                object[] args = GetDataRead32(szPathFile, ref nType, ref szDescr, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink, ref szCstInfo, ref szError, ref myModifier);
                ParameterModifier[] myModifiers = { myModifier };

                CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                // Results are written back into args rather than into the ref strings, which is
                // why SetDataRead32 copies them out afterwards.
                var res = u_obj.InvokeCOMMethod("ReadDataField", args, myModifiers);

                // A null result is reported as -1, and the ref outputs then keep their incoming
                // values because SetDataRead32 is skipped.
                if (res == null)
                    return -1;

                SetDataRead32(ref szSetting, ref szDescr, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink,ref szCstInfo, ref szError, ref args);

                // An attribute field with nothing after 'ATTR=', in any letter case, is replaced
                // by DEF_SPEC, so callers on this path get a parsable default.
                if(szCstSpec.ToUpper(CultureInfo.InvariantCulture) == SPEC_EMPTY)
                {
                    szCstSpec = DEF_SPEC;
                }

                // Only an OPTIMIZE entry with a space right after '=' counts as empty: "OPTIMIZE=1
                // ..." is kept, while "optimize= seqside1=..." is replaced whole by DEF_OPT.
                if(szCstOpti.ToUpper(CultureInfo.InvariantCulture).StartsWith(OPT_EMPTY_PREFIX))
                {
                    szCstOpti = DEF_OPT;
                }

                // The COM status is converted as is, so 0 means success and any other number is
                // passed through.
                return Convert.ToInt16(res);
            }

            // Reached when the type is UnInitialized.
            return -1;
        }

        // metodo per la lettura delle differenze ed errori
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short ReadDataFieldOpti(string szPathFile, ref string szCstOpti, ref string szError)
        {
            // Every other field is read into throwaway locals; only szCstOpti and szError reach
            // the caller, and on the COM path an empty OPTIMIZE field still comes back as DEF_OPT.
            string szSetting = "";
            string szDescr = "";
            string szModeExe = "";
            string szDims = "";
            string szVarsO = "";
            string szVarsV = "";
            string szVarsR = "";
            string szCstSpec = "";
            string szCstLink = "";
            string szCstInfo = "";

            return ReadDataField(szPathFile, ref szSetting, ref szDescr, ref szModeExe, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink,ref szCstInfo, ref szError);
        }

        // metodo per la lettura delle dimensioni del pezzo
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short ReadDataFieldDims(string szPathFile, ref string szDims, ref string szError)
        {
            // Same pattern as ReadDataFieldOpti, keeping only szDims and szError.
            string szSetting = "";
            string szDescr = "";
            string szModeExe = "";
            string szVarsO = "";
            string szVarsV = "";
            string szVarsR = "";
            string szCstSpec = "";
            string szCstOpti = "";
            string szCstLink = "";
            string szCstInfo = "";

            return ReadDataField(szPathFile, ref szSetting, ref szDescr, ref szModeExe, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink,ref szCstInfo, ref szError);
        }

        // metodo per la lettura delle specifiche macchina
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short ReadDataFieldSpec(string szPathFile, ref string szCstSpec, ref string szError)
        {
            // Keeps only szCstSpec and szError; on the COM path an empty 'ATTR=' comes back as
            // DEF_SPEC.
            string szSetting = "";
            string szDescr = "";
            string szModeExe = "";
            string szDims = "";
            string szVarsO = "";
            string szVarsV = "";
            string szVarsR = "";
            string szCstOpti = "";
            string szCstLink = "";
            string szCstInfo = "";

            return ReadDataField(szPathFile, ref szSetting, ref szDescr, ref szModeExe, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink,ref szCstInfo, ref szError);
        }

        // metodo per la scrittura del field (tipo = { obbligatori, descrizione, dimensioni, e tutti gli altri} )
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short WriteDataField(
            string szPathFile,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            string szCstSpec,
            string szCstOpti,
            string szCstLink,
            string szCstInfo,
            ref string szError)
        {
            // As in ReadDataField, the id is read before InitOpt ensures this thread's entry.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            InitOpt();

            if (_type == EditorType.PrinefenCad)
            {
                // richiama il metodo di scrittura del field del file dal CadOpti
                ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                return u_sol.WriteDataField(
                    szPathFile,
                    szModeExe,
                    szDims,
                    szVarsO,
                    szVarsV,
                    szVarsR,
                    szCstSpec,
                    szCstOpti,
                    szCstLink,
                    szCstInfo,
                    ref szError);
            }
            else if (_type == EditorType.Tpaedi32) //TPAEDI32
            {
                // szModeExe has no slot among the ten COM arguments and is not sent on this path;
                // slots 1 to 9 are flagged by-reference, but nothing is copied back from args
                // after the call, so szError keeps its incoming value.
                ParameterModifier myModifier = new ParameterModifier(10);
                object[] args = GetDataWrite32(szPathFile, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink,ref szCstInfo, ref szError, ref myModifier);
                ParameterModifier[] myModifiers = { myModifier };

                CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                var res = u_obj.InvokeCOMMethod("WriteDataField", args, myModifiers);

                // A null from the invoke becomes -1; otherwise the COM status is returned.
                if (res == null)
                    return -1;
                else
                    return Convert.ToInt16(res);
            }

            return -1;
        }

        // metodo overload di supporto per la scrittura del solo campo differenze
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short WriteDataField(string szPathFile, string szCstOpti, ref string szError)
        {
            // Every field except szCstOpti goes out as an empty string, along with the path and
            // szError.
            return WriteDataField(szPathFile, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, szCstOpti, string.Empty, string.Empty, ref szError);
        }

        // richiesta di ottimizzazione
        // ritorna 0 se l'operazione è andata a buon fine, -1 in caso di errore
        public static short Optmize(
            string szPathFile,
            string szSetting,
            string szArgs,
            string szFileStore,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            string szCstSpec,
            string szCstOpti,
            string szCstLink,
            string szCstInfo,
            string szEsclude,
            ref string szError,
            ref object arrMatrix)
        {
            // szSetting is replaced when DemoCompile is on, but only the CadOpti branch uses it;
            // the COM branch sends szArgs in the setting slot instead.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            szSetting = (DemoCompile ? "//store=1 //tipstore=0" : szSetting);

            // With WscDemoVersion on, no optimizer is created or called: the matrix comes from the
            // .TXN file in the DEMO mirror, the same path CopyMxPezzoInFileForDemo writes to.
            if (!VerifyDemoMode())
            {
                InitOpt();

                // TpaCad
                if (_type == EditorType.PrinefenCad)
                {
                    // richiama l'ottimizzazione del file dal CadOpti
                    ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                    // The status is passed back unchanged, but the demo copy below runs even when
                    // it is non-zero.
                    short ret = u_sol.Optimize(
                        szPathFile,
                        szSetting,
                        szFileStore,
                        szModeExe,
                        szDims,
                        szVarsO,
                        szVarsV,
                        szVarsR,
                        szCstSpec,
                        szCstOpti,
                        szCstLink,
                        szCstInfo,
                        szEsclude,
                        ref szError,
                        ref arrMatrix);

                    // Receives the part path, not szFileStore; LoadMxPezzoFromFile derives its
                    // file name from the part path in the same way, so the two meet on one file.
                    CopyMxPezzoInFileForDemo(szPathFile);

                    return ret;
                }

                // TpaEdi32
                else if (_type == EditorType.Tpaedi32) //TPAEDI32
                {
                    // Nineteen slots match GetDataOpt32's layout, which flags only slot 17 (error)
                    // and slot 18 (result matrix) as by-reference.
                    ParameterModifier myModifier = new ParameterModifier(19);
                    object[] args = new object[19];

                    // szArgs, not szSetting, fills the setting slot of the COM call.
                    GetDataOpt32(szPathFile, szArgs, szFileStore, szModeExe, szDims, szVarsO, szVarsV, szVarsR, szCstSpec, szCstOpti, szCstLink, szCstInfo, szEsclude, ref szError, ref arrMatrix, ref myModifier, ref args);
                    ParameterModifier[] myModifiers = { myModifier };

                    CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                    var res = u_obj.InvokeCOMMethod("Optimize", args, myModifiers);

                    if (res == null)
                        return -1;

                    // The matrix and error text come back through the by-reference slots of args;
                    // the invoke's own return value is only the status code.
                    arrMatrix = args[18];
                    szError = (string)args[17];

                    // Moves the debug file from the temp folder onto szFileStore; this runs before
                    // the status is returned, so it also happens when the status is non-zero.
                    CopyDebugFile32(szFileStore);

                    CopyMxPezzoInFileForDemo(szPathFile);

                    return Convert.ToInt16(res);
                }
            }
            else
            {
                // The demo load returns 0 or throws FileNotFoundException; -1 comes only from an
                // empty part path.
                return LoadMxPezzoFromFile(szPathFile, ref arrMatrix);
            }

            return -1;
        }

        /// <summary>
        /// richiesta di ottimizzazione
        /// </summary>
        /// <returns>0 se l'operazione è andata a buon fine, -1 in caso di errore</returns>
        public static short Optmize(
            string szPathFile,
            string szSetting,
            string szArgs,
            string szFileStore,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            string szCstSpec,
            string szCstOpti,
            string szCstLink,
            string szCstInfo,
            string szEsclude,
            ref string szError,
            ref object arrMatrix,
            ref List<WorkingFace> faces)
        {
            // Same flow as the overload without faces, but a non-zero status returns before the
            // demo copy and before faces are built, leaving faces as the caller passed it.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            szSetting = (DemoCompile ? "//store=1 //tipstore=0" : szSetting);

            if (!VerifyDemoMode())
            {
                InitOpt();

                // TpaCad
                if (_type == EditorType.PrinefenCad)
                {
                    // richiama l'ottimizzazione del file dal CadOpti
                    ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                    short res = u_sol.Optimize(
                        szPathFile,
                        szSetting,
                        szFileStore,
                        szModeExe,
                        szDims,
                        szVarsO,
                        szVarsV,
                        szVarsR,
                        szCstSpec,
                        szCstOpti,
                        szCstLink,
                        szCstInfo,
                        szEsclude,
                        ref szError,
                        ref arrMatrix);

                    if (res != 0)
                    {
                        return res;
                    }

                    CopyMxPezzoInFileForDemo(szPathFile);

                    // CalcFaces replaces faces with a new list built from the CODOP_DEFSIDE rows
                    // of the result, and its 0 becomes the return value.
                    return CalcFaces(arrMatrix, ref faces);
                }

                // TpaEdi32
                else if (_type == EditorType.Tpaedi32) //TPAEDI32
                {
                    ParameterModifier myModifier = new ParameterModifier(19);
                    object[] args = new object[19];

                    GetDataOpt32(szPathFile, szArgs, szFileStore, szModeExe, szDims, szVarsO, szVarsV, szVarsR, szCstSpec, szCstOpti, szCstLink, szCstInfo, szEsclude, ref szError, ref arrMatrix, ref myModifier, ref args);
                    ParameterModifier[] myModifiers = { myModifier };

                    CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                    var res = u_obj.InvokeCOMMethod("Optimize", args, myModifiers);

                    if (res == null)
                        return -1;

                    arrMatrix = args[18];
                    szError = (string)args[17];

                    // Unlike the overload without faces, CopyDebugFile32 runs only after a zero
                    // status.
                    short val = Convert.ToInt16(res);
                    if (val != 0)
                    {
                        return val;
                    }

                    CopyDebugFile32(szFileStore);

                    CopyMxPezzoInFileForDemo(szPathFile);

                    return CalcFaces(arrMatrix, ref faces);
                }
            }
            else
            {
                // A matrix loaded from the demo file holds a boxed double in every cell, which is
                // the type CalcFaces casts to.
                short res = LoadMxPezzoFromFile(szPathFile, ref arrMatrix);

                if (res == 0)
                {
                    return CalcFaces(arrMatrix, ref faces);
                }
                else
                {
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// richiesta di ottimizzazione, senza lavorazioni speciali e senza esclusione di codici operazione
        /// </summary>
        /// <returns>0 se l'operazione è andata a buon fine, -1 in caso di errore</returns>
        public static short Optmize(
            string szPathFile,
            string szSetting,
            string szArgs,
            string szFileStore,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            ref string szError,
            ref object arrMatrix)
        {
            // richiama il metodo standard con vuote tutte le altre variabili
            return Optmize(
                szPathFile,
                szSetting,
                szArgs,
                szFileStore,
                szModeExe,
                szDims,
                szVarsO,
                szVarsV,
                szVarsR,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                ref szError,
                ref arrMatrix);
        }

        /// <summary>
        /// richiesta di ottimizzazione, senza lavorazioni speciali e senza esclusione di codici operazione
        /// </summary>
        /// <returns>0 se l'operazione è andata a buon fine, -1 in caso di errore</returns>
        public static short Optmize(
            string szPathFile,
            string szSetting,
            string szArgs,
            string szFileStore,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            ref string szError,
            ref object arrMatrix,
            ref List<WorkingFace> faces)
        {
            // Fills szCstSpec through szEsclude with empty strings and forwards faces to the full
            // overload.
            return Optmize(
                szPathFile,
                szSetting,
                szArgs,
                szFileStore,
                szModeExe,
                szDims,
                szVarsO,
                szVarsV,
                szVarsR,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                ref szError,
                ref arrMatrix,
                ref faces);
        }

        // chiude e rilascia il CadOpti del thread corrente
        public static void Dispose()
        {
            // Only the CadOpti table is touched, and any exception raised here is swallowed; a
            // thread without an entry gets null from the Hashtable and nothing happens, while COM
            // instances need DisposeOpt instead.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            try
            {
                ClassCadOpti.CadOpti u_Opti = (ClassCadOpti.CadOpti)_cadOptiList[idTh];
                if (u_Opti != null)
                {
                    _cadOptiList.Remove(idTh);
                    u_Opti.Dispose();
                    u_Opti = null;
                }
            }
            catch
            {
            }
        }

        // metodo di rinfresco delle informazioni di compilazione
        public static bool UpdateAll(string newFolder, string newMachine)
        {
            // Only the CadOpti path supports the refresh; on other types InitOpt still runs and
            // false is returned.
            int idTh = Thread.CurrentThread.ManagedThreadId;
            InitOpt();

            // TpaCad
            if (_type == EditorType.PrinefenCad)
            {
                // richiama l'aggiornamento del CadOpti
                ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                u_sol.UpdateAll(newFolder, newMachine);
                return true;
            }
            return false;
        }

        // metodo dedicato all'editor per l'inizializzazione dell'ottimizzatore
        public static bool InitMode(string szSetting, string szSettingRun, string szSettingMatrix)
        {
            int idTh = Thread.CurrentThread.ManagedThreadId;

            InitOpt();
            // The caller's szSetting is always overwritten with this fixed string before it
            // reaches CadOpti; only szSettingRun and szSettingMatrix pass through.
            szSetting = "//enconv=1//enattr=1";
            // TpaCad
            if (_type == EditorType.PrinefenCad)
            {
                // richiama l'inizializzazione del CadOpti
                ClassCadOpti.CadOpti u_sol = (ClassCadOpti.CadOpti)_cadOptiList[idTh];

                u_sol.InitMode(szSetting, szSettingRun, szSettingMatrix);
                return true;
            }
            return false;
        }

        /// <summary>
        /// COM counterpart of the string overload: the two integers are sent as they are and the
        /// invoke result is ignored, so true only means the call was made on the COM path.
        /// </summary>
        public static bool InitMode(int mEnConv, int mEnAttrezza)
        {
            int idTh = Thread.CurrentThread.ManagedThreadId;

            InitOpt();
            // TpaEdi32
            if (_type == EditorType.Tpaedi32)
            {
                object[] args = new object[2];
                // No slot is flagged by-reference, so nothing is read back from args.
                ParameterModifier myModifier = new ParameterModifier(2);
                CadInvokeCOM u_obj = (CadInvokeCOM)_ottList[idTh];
                args[0] = mEnConv;
                args[1] = mEnAttrezza;

                ParameterModifier[] myModifiers = { myModifier };
                u_obj.InvokeCOMMethod("InitMode", args, myModifiers);

                return true;
            }
            return false;
        }

        // metodo dedicato all'editor per l'inizializzazione dell'ottimizzatore
        // con le condizioni di default (identiche al metodo sovraccaricato)
        public static void InitMode()
        {
            // Picks the overload for the current type: empty strings for CadOpti, whose setting is
            // fixed by InitMode anyway, and (1, 0) for COM; UnInitialized does nothing.
            InitOpt();

            // TpaCad
            if (_type == EditorType.PrinefenCad)
            {
                InitMode(string.Empty, string.Empty, string.Empty);
                return;
            }
            // TpaEdi32
            else if (_type == EditorType.Tpaedi32) //TPAEDI32
            {
                InitMode(1, 0);
                return;
            }
        }
        #endregion Public Area

        #region Methods columns

        // recupera le variabili di stato delle intestazioni di un campo
        public static short GetDims(object MxPezzo, out short unit, out double length, out double heigth, out double tickness)
        {
            int iCodOp;
            // Scans the whole matrix for the first CODOP_DEFPEZZO row, with length, height and
            // thickness in columns 9 to 11 and the unit in column 28. Cells go through Convert, so
            // boxed numbers of any type work and a null code cell reads as 0.
            object[,] MxFile = (object[,])MxPezzo;

            for (int row = 0; row <= MxFile.GetUpperBound(0); row++)
            {
                iCodOp = Convert.ToInt32(MxFile[row, 0]);
                if (iCodOp == CODOP_DEFPEZZO)
                {
                    length = Convert.ToDouble(MxFile[row, 9]);
                    heigth = Convert.ToDouble(MxFile[row, 10]);
                    tickness = Convert.ToDouble(MxFile[row, 11]);
                    unit = Convert.ToInt16(MxFile[row, 28]);
                    return 0;
                }
            }

            // default
            unit = 0;
            length = 0;
            heigth = 0;
            tickness = 0;
            // -1 tells the caller that no piece row exists; the outputs are then all zero.
            return -1;
        }

        /// <summary>
        /// Parses tokens split on ';' or space, each of the form '#n=value': #0 is the unit, #1
        /// length, #2 height, #3 thickness. For "#0=1 #1=600;#2=400", unit is 1, length 600, height
        /// 400 and thickness stays 0; tokens without '=' or with other keys are skipped.
        /// </summary>
        public static short GetDims(string szDims, out short unit, out double length, out double heigth, out double tickness)
        {
            unit = 0;
            length = heigth = tickness = 0;
            string[] list = szDims.Split(new char[] { ';', ' ' });
            if (list == null || list.Length == 0)
            {
                return -1;
            }

            string[] cmds;
            foreach (string cmd in list)
            {
                cmds = cmd.Split(new char[] { '=' });
                if (cmds != null && cmds.Length >= 2)
                {
                    switch (cmds[0])
                    {
                        case "#0":
                            // Parse throws on a malformed number and the exception leaves this
                            // method; only a missing key leaves its output at 0.
                            unit = Int16.Parse(cmds[1]);
                            break;
                        case "#1":
                            length = Double.Parse(cmds[1]);
                            break;
                        case "#2":
                            heigth = Double.Parse(cmds[1]);
                            break;
                        case "#3":
                            tickness = Double.Parse(cmds[1]);
                            break;
                        default:
                            break;
                    }
                }
            }

            return 0;
        }

        // crea una stringa da inserire nel campo DIMS del line
        public static string SetDims(double length, double heigth, double tickness)
        {
            // Produces '#1=.. #2=.. #3=..' without #0, so GetDims reading it back gives unit 0;
            // for 600, 400, 18 the result is "#1=600 #2=400 #3=18".
            return "#1=" + length + " #2=" + heigth + " #3=" + tickness;
        }

        // recupera gli offset rispetto al RifPezzo
        public static short GetOffset(string szVarsO, out double offsetX, out double offsetY, out double offsetZ)
        {
            // Keys #0, #1 and #2 map to X, Y and Z; each value may be an expression and may carry
            // a trailing '{...}' description.
            offsetX = offsetY = offsetZ = 0;

            string[] list = szVarsO.Split(new char[] { ';', ' ' });
            if (list == null || list.Length == 0)
            {
                return -1;
            }


            string[] cmds;
            int indice;
            string rest;
            foreach (string cmd in list)
            {
                cmds = cmd.Split(new char[] { '=' });
                if (cmds != null && cmds.Length >= 2)
                {
                    #region Eliminazione della descrizione tra graffe

                    // Everything from the first '{' on is cut off, so "#0=10+5{left}" leaves
                    // "10+5" for CalcExpression.
                    if (cmds[1].Contains("{"))
                    {
                        indice = cmds[1].IndexOf("{");
                        rest = cmds[1].Substring(indice);
                        cmds[1] = cmds[1].Replace(rest, "");
                    }

                    #endregion

                    switch (cmds[0])
                    {
                        case "#0":
                            // CalcExpression never throws, so a value it cannot read becomes 0
                            // rather than an error.
                            offsetX = CalcExpression(cmds[1]);
                            break;
                        case "#1":
                            offsetY = CalcExpression(cmds[1]);
                            break;
                        case "#2":
                            offsetZ = CalcExpression(cmds[1]);
                            break;
                        default:
                            break;
                    }
                }
            }

            return 0;
        }

        public static short GetOffset(object MxPezzo, out double offsetX, out double offsetY, out double offsetZ)
        {
            int iCodOp;
            object[,] MxFile = (object[,])MxPezzo;

            // Same scan as the matrix form of GetDims, reading the offsets from columns 12 to 14
            // of the first CODOP_DEFPEZZO row; returns -1 with zero offsets when none exists.
            for (int row = 0; row <= MxFile.GetUpperBound(0); row++)
            {
                iCodOp = Convert.ToInt32(MxFile[row, 0]);
                if (iCodOp == CODOP_DEFPEZZO)
                {
                    offsetX = Convert.ToDouble(MxFile[row, 12]);
                    offsetY = Convert.ToDouble(MxFile[row, 13]);
                    offsetZ = Convert.ToDouble(MxFile[row, 14]);
                    return 0;
                }
            }

            // default
            offsetX = 0;
            offsetY = 0;
            offsetZ = 0;
            return -1;
        }

        // crea una stringa da inserire nel campo VARSO del line
        public static string SetOffset(double offsetX, double offsetY, double offsetZ)
        {
            // Builds the '#0= #1= #2=' form that GetOffset reads back; for 5, 0, 10 it gives "#0=5
            // #1=0 #2=10".
            return "#0=" + offsetX + " #1=" + offsetY + " #2=" + offsetZ;
        }

        // restituisce la variabile Variable#
        public static VariableList GetVarsV(string szVarsV)
        {
            // Entries are split on spaces only and each must look like '#n=value': the first
            // character is dropped without checking it, the text before '=' is parsed as an int
            // and the rest kept as text. For "#3=12.5 #7=L/2" the list gets (3, "12.5") and (7,
            // "L/2"); an entry without '=' makes Substring throw. Unlike GetVarsR, '~' is not
            // turned back into spaces here.
            VariableList listV = new VariableList();

            if (szVarsV != null && !szVarsV.Equals(string.Empty))
            {
                // suddivido i campi del fields
                string[] substrVarsV = szVarsV.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                int i;
                RalneVo.ClassLibraries.Variable vrs;
                for (i = 0; i < substrVarsV.Length; i++)
                {
                    vrs = new RalneVo.ClassLibraries.Variable();

                    substrVarsV[i] = substrVarsV[i].Remove(0, 1);   // # di troppo
                    vrs.KindOf = enVarType.VALDOUBLE;

                    // numero
                    vrs.number = Int32.Parse(substrVarsV[i].Substring(0, substrVarsV[i].IndexOf('=')));

                    // valore
                    vrs.Value = substrVarsV[i].Substring(substrVarsV[i].IndexOf("=")+1);

                    vrs.Description = String.Empty;

                    listV.Add(vrs);
                }
            }

            return listV;
        }

        // assembla le variabili Variable# in una stringa
        public static string SetVarsV(VariableList ListVarsV)
        {
            // SetVarsV and SetVarsR both use SetVars, so V and R strings share one encoding.
            return SetVars(ListVarsV);
        }

        /// <summary>
        /// Parses '#n=value{description}' entries separated by spaces, with '~' standing for a
        /// space in both parts; an entry counts as a string when it contains any double quote. A
        /// null or empty input gives an empty list.
        /// </summary>
        public static VariableList GetVarsR(string szVarsR)
        {
            VariableList listR = new VariableList();
            if (szVarsR != null && !szVarsR.Equals(string.Empty))
            {
                // suddivido i campi del fields
                string[] substrVarsR = szVarsR.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                int i;
                RalneVo.ClassLibraries.Variable vrs;
                int idx;
                for (i = 0; i < substrVarsR.Length; i++)
                {
                    vrs = new RalneVo.ClassLibraries.Variable();
                    substrVarsR[i] = substrVarsR[i].Remove(0, 1);   // # di troppo
                    // numero
                    vrs.number = Int32.Parse(substrVarsR[i].Substring(0, substrVarsR[i].IndexOf('=')));
                    // tipo
                    vrs.KindOf = substrVarsR[i].Contains("\"") ? enVarType.VALSTRING : enVarType.VALDOUBLE;

                    // valore e descrizione
                    if (substrVarsR[i].Contains("{"))
                    {
                        // The value is the text between '=' and '{' and the description the text
                        // between '{' and '}'; for "#2=ab{top~face}" they end up as "ab" and "top
                        // face". A '{' with no later '}' makes the second Substring throw.
                        vrs.Value = substrVarsR[i].Substring(substrVarsR[i].IndexOf("=") + 1, substrVarsR[i].IndexOf("{") - substrVarsR[i].IndexOf("=") - 1);
                        vrs.Description = substrVarsR[i].Substring(substrVarsR[i].IndexOf("{") + 1, substrVarsR[i].IndexOf("}") - substrVarsR[i].IndexOf("{") - 1);
                    }
                    else
                    {
                        vrs.Value = substrVarsR[i].Substring(substrVarsR[i].IndexOf("=") + 1);
                        vrs.Description = String.Empty;
                    }

                    // ripristino degli spazi
                    vrs.Value = vrs.Value.Replace("~", " ");
                    vrs.Description = vrs.Description.Replace("~", " ");

                    if (vrs.KindOf == enVarType.VALSTRING)
                    {
                        //togliere la parte del tipo di dato aggiunta da CadOpti
                        idx = vrs.Value.IndexOf("\"");
                        if (idx > 0)
                        {
                            vrs.Value = vrs.Value.Substring(0, idx);
                        }

                        // togliamo le virgolette
                        if (_type == EditorType.Tpaedi32)//TPAEDI32
                        {
                            // On the COM path the first and last characters are removed as
                            // enclosing quotes, so '"abc"' becomes 'abc'; a value shorter than two
                            // characters makes Substring throw.
                            vrs.Value = vrs.Value.Substring(1, vrs.Value.Length - 2);
                        }
                    }

                    listR.Add(vrs);
                }
            }

            return listR;
        }

        public static string SetVarsR(VariableList ListVarsR)
        {
            return SetVars(ListVarsR);
        }

        public static short GetModeExe(string szModeExe, out bool mode, out short area)
        {
            // Outputs get false and 0 before any check, so the -1 returns still leave them
            // defined.
            mode = false;
            area = 0;

            // Mode strings are not parsed on the COM path or before initialization; callers get -1
            // and the defaults.
            if (_type == EditorType.UnInitialized || _type == EditorType.Tpaedi32)//TPAEDI32
            {
                return -1;
            }

            string[] list = szModeExe.Split(new char[] { ';', ' ' });
            if (list == null || list.Length == 0)
            {
                return -1;
            }

            string[] cmds;
            foreach (string cmd in list)
            {
                cmds = cmd.Split(new char[] { '=' });
                if (cmds != null && cmds.Length >= 2)
                {
                    switch (cmds[0])
                    {
                        case "#0":
                            // Only the value 1 sets mode: "#0=1 #1=3" gives mode true and area 3,
                            // while "#0=2" gives false; a non-number makes Parse throw.
                            mode = Int16.Parse(cmds[1]) == 1 ? true : false;
                            break;
                        case "#1":
                            area = Int16.Parse(cmds[1]);
                            break;
                    }
                }
            }

            return 0;
        }

        public static string SetModeExe(short mode, short area)
        {
            // Inverse of GetModeExe for mode values 0 and 1: (1, 3) gives "#0=1 #1=3".
            return "#0=" + mode + " #1=" + area;
        }

        public static short GetSpecFields(string szCstSpec, out List<FieldSpec> specs)
        {
            // smb and vlNum serve only to supply typeof(string) and typeof(double) for
            // FieldSpec.type.
            string smb = " ";
            double vlNum = new double();

            specs = new List<FieldSpec>();

            // A null or empty field gives an empty list and success.
            if (String.IsNullOrEmpty(szCstSpec))
                return 0;

            // Split delle macchine presenti
            string[] fields = szCstSpec.Split(' ');

            // Riempimento dei parametri per le macchine presenti
            foreach (string field in fields)
            {
                // A token that fails, such as an empty one from two adjacent spaces or a bare word
                // that is not a number, is skipped silently. For "ATTR=0 12.5 x" the list gets
                // (ATTR, "0", string) and ("", 12.5, double), and x is dropped.
                try
                {
                    FieldSpec currSpec = new FieldSpec();
                    // Struttura, splittaggio in base al "="
                    if (field.Contains("="))
                    {
                        // Only the text between the first and second '=' is kept as value, so
                        // "A=B=C" yields value "B" and "A=" yields an empty value.
                        string[] splitted = field.Split('=');
                        currSpec.name = splitted[0];
                        currSpec.type = smb.GetType();
                        currSpec.value = splitted[1];
                    }
                    // Altre opzioni
                    else
                    {
                        currSpec.name = String.Empty;
                        currSpec.type = vlNum.GetType();
                        currSpec.value = Double.Parse(field);
                    }

                    // Aggiunta della specifica
                    specs.Add(currSpec);
                }
                catch
                {
                }
            }

            return 0;
        }
        #endregion Methods columns

        #region Private Area

        // crea un'istanza del CadOpti con la chiave di licenza
        private static ClassCadOpti.CadOpti GetInstanceCAD()
        {
            // Each CadOpti this class creates, in the static constructor and in InitOpt, gets the
            // license key here before first use.
            ClassCadOpti.CadOpti resultCAD = new ClassCadOpti.CadOpti();
            
            resultCAD.LicenseKey = LICENSE_KEY;

            return resultCAD;
        }

        // metodo di caricamento runtime della matrice MxPezzo a partire da un file di testo separato da ';'
        private static short LoadMxPezzoFromFile(string szPathFile, ref object arrMatrix)
        {
            // A null or empty part path is the only -1 case; anything else returns 0 or throws.
            if (szPathFile == null || szPathFile.Equals(string.Empty))
            {
                return -1;
            }

            object[,] mxPezzo = new object[MAX_ROWS, MAX_COL];
            object[,] mxDef = new object[MAX_ROWS, MAX_COL];

            short res = 0;
            StreamReader sr = null;

            // The demo file is the part path upper-cased, with the product folder replaced by its
            // DEMO subfolder and .TCN turned into .TXN: with product folder C:\Prod,
            // "c:\prod\parts\a.tcn" maps to "C:\PROD\DEMO\PARTS\A.TXN".
            string pathPuntTCN = szPathFile.ToUpper(CultureInfo.InvariantCulture).Replace(TpaIni.GetDirProduct().ToUpper(CultureInfo.InvariantCulture), TpaIni.GetDirProduct().ToUpper(CultureInfo.InvariantCulture) + "\\DEMO");
            pathPuntTCN = pathPuntTCN.Replace(".TCN", ".TXN");
            // A missing file leaves the path empty, so the StreamReader constructor throws and the
            // catch below turns that into FileNotFoundException.
            string path = File.Exists(pathPuntTCN) ? pathPuntTCN : string.Empty;

            try
            {
                int num = 0;
                sr = new StreamReader(path);

                // skippo le prime 2 righe
                sr.ReadLine();
                sr.ReadLine();
                // carico il file all'interno di un vettore
                while (sr.Peek() >= 0)
                {
                    // Fields are split on ';' keeping empty ones, and each of the MAX_COL cells is
                    // parsed as a double; a short line, an empty field or a non-number yields 0.0,
                    // so "2501;600;;x" fills 2501, 600, 0, 0 and zeros after.
                    string[] lineStr = sr.ReadLine().Split(new char[] { ';' }, StringSplitOptions.None);
                    for (int i = 0; i < MAX_COL; i++)
                    {
                        try
                        {
                            mxPezzo[num, i] = Double.Parse(lineStr[i]);
                        }
                        catch
                        {
                            mxPezzo[num, i] = 0.0; // set ad '0'
                        }
                    }
                    // More than MAX_ROWS data lines overflow the buffer, and that exception is
                    // also reported as FileNotFoundException.
                    num++;
                }

                // ridimensiono la mx in base alle righe caricate succesivamente
                mxDef = new object[num, MAX_COL];
                for (int row = 0; row < num; row++)
                {
                    for (int i = 0; i < MAX_COL; i++)
                    {
                        mxDef[row, i] = mxPezzo[row, i];
                    }
                }
            }
            //sezione per la gestione dell'eccezione
            catch
            {
                // Every failure inside the try, not only a missing file, surfaces as this
                // exception.
                throw new FileNotFoundException("TXN matrix file for demo, not found.");
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // restituisco la matrice caricata
            arrMatrix = mxDef;
            return Convert.ToInt16(res);
        }

        private static string SetVars(VariableList List)
        {
            string output = string.Empty;
            foreach (Variable vrs in List)
            {
                // Each entry becomes '#number=value ' with spaces in the value turned into '~',
                // the form GetVarsR splits on spaces and restores: (3, "a b") gives "#3=a~b ".
                // Descriptions are not written, so a list read by GetVarsR loses them when
                // rebuilt, and the result ends with a space.
                output += "#" + vrs.number + "=" + vrs.Value.Replace(" ", "~") + " ";
            }
            return output;
        }

        // sposta il file di DEBUG creato nella cartella temporanea nella cartella
        // definitiva di lavoro
        private static void CopyDebugFile32(string szFileStore)
        {
            // The file is moved only when it exists and szFileStore is neither empty nor a pair of
            // double quotes.
            string szPathTmp = TpaIni.GetDirTmp() + "\\PXPEZZO.DBG";
            if (File.Exists(szPathTmp))
            {
                if (!szFileStore.Equals(string.Empty) && !szFileStore.Equals("\"\""))
                {
                    // The target is deleted first because File.Move does not overwrite an existing
                    // file; File.Delete does nothing when the target is missing.
                    File.Delete(szFileStore);
                    File.Move(szPathTmp, szFileStore);
                }
            }
        }

        private static object[] GetDataWrite32(string szPathFile,
            ref string szDims,
            ref string szVarsO,
            ref string szVarsV,
            ref string szVarsR,
            ref string szCstSpec,
            ref string szCstOpti,
            ref string szCstLink,
            ref string szCstInfo,
            ref string szError,
            ref ParameterModifier _paramsToWrite)
        {
            // Ten slots in the order the COM WriteDataField takes them; the path in slot 0 is the
            // only one not flagged by-reference.
            object[] args = new object[10];

            args[0] = szPathFile;       // strPathFile = pezzi.tcn
            args[1] = szDims;           // strDim
            args[2] = szVarsO;          // strBlazeVarsO = #0=0.00;#1=0.00;#2=0.00;
            args[3] = szVarsV;          // indica quali variabili di processo sono input
            args[4] = szVarsR;          // strImposta le variabili risultato dell'ottimizzazione
            args[5] = szCstSpec;        // strImposta le specifiche macchine
            args[6] = szCstOpti;        // strImposta le differenze rilevate
            args[7] = szCstLink;        // strImposta il campo di link del file ottimizzato
            args[8] = szCstInfo;        // flags specifici della richiesta di ottimizzazione
            args[9] = szError;          // in out

            _paramsToWrite[1] = true;
            _paramsToWrite[2] = true;
            _paramsToWrite[3] = true;
            _paramsToWrite[4] = true;
            _paramsToWrite[5] = true;
            _paramsToWrite[6] = true;
            _paramsToWrite[7] = true;
            _paramsToWrite[8] = true;
            _paramsToWrite[9] = true;

            return args;
        }

        private static object[] GetDataRead32(string szPathFile,
            ref Int16 nType,
            ref string szDescr,
            ref string szDims,
            ref string szVarsO,
            ref string szVarsV,
            ref string szVarsR,
            ref string szCstSpec,
            ref string szCstOpti,
            ref string szCstLink,
            ref string szCstInfo,
            ref string szError,
            ref ParameterModifier _paramsToRead)
        {
            // Twelve slots: slot 1 carries nType as a short, and slots 1 to 11 are flagged so the
            // COM method can write its results into them.
            object[] args = new object[12];

            args[0] = szPathFile;       // strPathFile = pezzi.tcn
            args[1] = nType;            // nTipo
            args[2] = szDescr;          // strDescr
            args[3] = szDims;           // strDim
            args[4] = szVarsO;          // strBlazeVarsO
            args[5] = szVarsV;          // strVarsV
            args[6] = szVarsR;          // strVarsR
            args[7] = szCstSpec;        // strCstSpec
            args[8] = szCstOpti;        // strCstOpti
            args[9] = szCstLink;        // strCstLink
            args[10] = szCstInfo;       // strCstInfo
            args[11] = szError;         // szError

            _paramsToRead[1] = true;
            _paramsToRead[2] = true;
            _paramsToRead[3] = true;
            _paramsToRead[4] = true;
            _paramsToRead[5] = true;
            _paramsToRead[6] = true;
            _paramsToRead[7] = true;
            _paramsToRead[8] = true;
            _paramsToRead[9] = true;
            _paramsToRead[10] = true;
            _paramsToRead[11] = true;

            return args;
        }

        private static void SetDataRead32(ref string szSetting, ref string szDescr, ref string szDims, ref string szVarsO, ref string szVarsV, ref string szVarsR, ref string szCstSpec, ref string szCstOpti, ref string szCstLink,ref string szCstInfo,ref string szError, ref object[] _argsToRead)
        {
            // Slot 1 comes back as a number, so ToString turns it into the text of szSetting; the
            // other slots are cast to string, which throws if the COM method put another type
            // there.
            szSetting = _argsToRead[1].ToString();
            szDescr = (string)_argsToRead[2];
            szDims = (string)_argsToRead[3];
            szVarsO = (string)_argsToRead[4];
            szVarsV = (string)_argsToRead[5];
            szVarsR = (string)_argsToRead[6];
            szCstSpec = (string)_argsToRead[7];
            szCstOpti = (string)_argsToRead[8];
            szCstLink = (string)_argsToRead[9];
            szCstInfo = (string)_argsToRead[10];
            szError = (string)_argsToRead[11];
        }

        private static void GetDataOpt32(
            string szPathFile,
            string szSetting,
            string szFileStore,
            string szModeExe,
            string szDims,
            string szVarsO,
            string szVarsV,
            string szVarsR,
            string szCstSpec,
            string szCstOpti,
            string szCstLink,
            string szCstInfo,
            string szEsclude,
            ref string szError,
            ref object arrMatrix,
            ref ParameterModifier _paramsToOpti,
            ref object[] _argsToOpti)
        {
            // The caller's array is filled in place; slot 2 is always 1, slot 3 is the debug flag,
            // set to 1 when SetDebug(true) was called or DemoCompile is on, and slots 13 to 16
            // hold fixed zero or empty values.
            _argsToOpti[0] = szPathFile;   //pathfile
            _argsToOpti[1] = szSetting;    //setting
            _argsToOpti[2] = (short)1;     //qualita
            _argsToOpti[3] = (short)((_bDebug || DemoCompile) ? 1 : 0);      //debug
            _argsToOpti[4] = szModeExe;    //modeexe
            _argsToOpti[5] = szDims;       //dims
            _argsToOpti[6] = szVarsO;      //varso
            _argsToOpti[7] = szVarsV;      //varsv
            _argsToOpti[8] = szVarsR;      //varsr
            _argsToOpti[9] = szCstSpec;    //cstspec
            _argsToOpti[10] = szCstOpti;   //costrset
            _argsToOpti[11] = szCstLink;   //cstlink
            _argsToOpti[12] = szCstInfo;   //cstInfo 
            _argsToOpti[13] = (short)0;    //mgmotr     non piu utilizzato
            _argsToOpti[14] = string.Empty;//defmacdbg  non piu utilizzato
            _argsToOpti[15] = (short)0;    //enmatrix   non piu utilizzato
            _argsToOpti[16] = string.Empty;//szmatrix   non piu utilizzato
            _argsToOpti[17] = szError;     //err
            // Slot 18 starts null and receives the result matrix; only slots 17 and 18 are
            // by-reference.
            _argsToOpti[18] = null;        //result

            _paramsToOpti[17] = true;
            _paramsToOpti[18] = true;
        }

        private static short CalcFaces(object arrMatrix, ref List<WorkingFace> faces)
        {
            // searching turns true at the first CODOP_DEFSIDE row, and the first other row after
            // it ends the scan, so only one contiguous block is read: for column-0 codes 2501,
            // 2502, 2502, 100, 2502, two faces are built.
            bool searching = false;
            int current;
            WorkingFace faceData;
            object[,] matrix = (object[,])arrMatrix;

            faces = new List<WorkingFace>();
            for (int row = 0; row <= matrix.GetUpperBound(0); row++)
            {
                // Cells are unboxed with a (double) cast, so each cell read must be a boxed
                // double; a null throws NullReferenceException and another boxed type throws
                // InvalidCastException. Convert.ToInt32 then rounds the double to the nearest
                // integer.
                current = Convert.ToInt32((double)matrix[row, 0]);
                if (current == CODOP_DEFSIDE)
                {
                    faceData = new WorkingFace();
                    faceData.Id = Convert.ToInt16((double)matrix[row, 1]);
                    faceData.IsLeftSDR = Convert.ToInt16((double)matrix[row, 2]) == 1;
                    faceData.IsVerticalX = Convert.ToInt16((double)matrix[row, 3]) == 1;
                    faceData.Quadrant = Convert.ToInt16((double)matrix[row, 4]);
                    faceData.IsZPositiveEntry = Convert.ToInt16((double)matrix[row, 5]) == 1;
                    faceData.CustomId = Convert.ToInt16((double)matrix[row, 6]);
                    faceData.EqualFaceId = Convert.ToInt16((double)matrix[row, 7]);
                    faceData.SimilFaceId = Convert.ToInt16((double)matrix[row, 8]);
                    // Columns 9 to 32 hold six 3D points and six extents at fixed positions, and
                    // columns 33 and 34 the C and B values, so a face row needs at least 35
                    // columns.
                    faceData.P0 = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 9], (double)matrix[row, 10], (double)matrix[row, 11]);
                    faceData.P1 = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 12], (double)matrix[row, 13], (double)matrix[row, 14]);
                    faceData.P2 = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 15], (double)matrix[row, 16], (double)matrix[row, 17]);
                    faceData.XMin = (double)matrix[row, 18];
                    faceData.XMax = (double)matrix[row, 19];
                    faceData.YMin = (double)matrix[row, 20];
                    faceData.YMax = (double)matrix[row, 21];
                    faceData.ZMin = (double)matrix[row, 22];
                    faceData.ZMax = (double)matrix[row, 23];
                    faceData.PXY = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 24], (double)matrix[row, 25], (double)matrix[row, 26]);
                    faceData.PZ = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 27], (double)matrix[row, 28], (double)matrix[row, 29]);
                    faceData.PY = new ClassCadGeos.CAD_PNT3D((double)matrix[row, 30], (double)matrix[row, 31], (double)matrix[row, 32]);
                    faceData.C = (double)matrix[row, 33];
                    faceData.B = (double)matrix[row, 34];

                    faces.Add(faceData);
                    searching = true;
                }
                else if (searching)
                {
                    break;
                }
            }

            // Always 0, including when no face row exists and faces ends up empty.
            return 0;
        }

        private static bool VerifyDemoMode()
        {
            // Same rule as DemoCompile: any value other than "0" turns demo mode on, and the INI
            // is read on every call.
            string sConf = TpaIni.GetIniStringInSection("Optimizer", "WscDemoVersion", "0");
            if (sConf == "0")
                return false;
            else
                return true;
        }

        private static double CalcExpression(string expression)
        {
            // Gestione CNQ (pollici)
            expression = expression.ToUpperInvariant().Replace("CNQ", 0.03937007874015748.ToString());

            double res;
            // A plain number is returned directly; only other text goes to RegularExpressionCalc,
            // and any exception there yields 0.
            if (Double.TryParse(expression, out res))
            {
                return res;
            }

            try
            {
                res = RegularExpressionCalc.EvaluateWithPrec(expression);
            }
            catch
            {
                res = 0;
            }

            return res;
        }

        /// <summary>
        /// metodo per la gestione delle condizioni di produzione in demo mode
        /// </summary>
        private static void CopyMxPezzoInFileForDemo(string szFileStore)
        {
            // Runs only with a non-empty path and DemoCompile on. Only the DEMO folder itself is
            // created if missing, so any subfolder in the mapped path must already exist for
            // File.Copy to succeed.
            if (szFileStore != null && !szFileStore.Equals(string.Empty) &&
                CadOptiClass.DemoCompile)
            {
                // verifica che esista la cartella demo
                if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\DEMO"))
                    System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\DEMO");

                // leggo il path di salvataggio
                string pathDemo = szFileStore.ToUpper(CultureInfo.InvariantCulture).Replace(TpaIni.GetDirProduct().ToUpper(CultureInfo.InvariantCulture), TpaIni.GetDirProduct().ToUpper(CultureInfo.InvariantCulture) + "\\DEMO");
                // MXPEZZOIN.TXN in the temp folder is copied, overwriting, to the path
                // LoadMxPezzoFromFile later reads; nothing happens when it does not exist.
                string pathTemp = TpaIni.GetDirTmp() + "\\MXPEZZOIN.TXN";
                if (File.Exists(pathTemp))
                    File.Copy(pathTemp, pathDemo.Replace(".TCN", ".TXN"), true);
            }
        }

        #endregion Private Area
    }
}
