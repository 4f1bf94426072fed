/*
 * Decides whether a product and its features may run, using either a hardware key queried through
 * HWKeysQueryClass or a software license reached through a COM component loaded from the executing
 * assembly's folder. Public calls enter through ProductFeature into InPf, which on first use calls
 * ReadTypeKey to probe the key and then the license. A key found on the first probe turns the
 * license path off for the life of the instance. On the key path, CadTitkositott turns product and
 * feature names into register addresses in the byte array read from the key, and turns the byte
 * found there into a state code. On the license path, LeggiXXX asks the COM object whether a
 * product/feature pair is granted. Cached state in bDongle, bLicense and bIsLicense carries across
 * calls, bIn lets one step keep the register array in obj for the next, and ChiudeXXX tears down
 * the COM object and closes the license path.
 */
using System;
using System.IO;
using System.Reflection;

using TpaUBQ;

namespace RalneVo.CadLibrary.v2
{
    /// <summary>
    /// All state lives in private fields, so each instance probes the key and the license on its
    /// own and keeps its own cached results.
    /// </summary>
    public sealed class CadHWKey
    {
        /// <summary>
        /// Key query object, or null when its construction threw; every key read goes through it.
        /// </summary>
        private HWKeysQueryClass _keyHw;
        /// <summary>
        /// COM wrapper for the license component, created lazily in TestLicense and destroyed and
        /// nulled by ChiudeXXX.
        /// </summary>
        private CadInvokeCOM _xxxObject;
        /// <summary>
        /// Becomes true after the first ReadKeyHW(); until then InPf runs ReadTypeKey before doing
        /// anything else.
        /// </summary>
        private bool bInit;
        /// <summary>
        /// Records whether creating _keyHw has already been tried, so ReadKeyHW retries a failed
        /// creation at most once.
        /// </summary>
        private bool bTryAllocate;
        /// <summary>
        /// -1 means the key was never queried, 0 means no key or a query error, and 1 means a key
        /// is present.
        /// </summary>
        private short bDongle;
        /// <summary>
        /// Last presence result, stored as zero or a negative code; it is returned again without a
        /// new query while the license path is open and no key was found.
        /// </summary>
        private int errorKey;
        /// <summary>
        /// Whether the license path is still usable; cleared by ChiudeXXX, by a key found on the
        /// first probe, and on license errors, and never set back to true.
        /// </summary>
        private bool bIsLicense;
        /// <summary>
        /// Cached license result: -1 untested, 0 no license, 1 licensed.
        /// </summary>
        private short bLicense;
        /// <summary>
        /// Product name from the last license test, compared in TestLicense to decide whether a
        /// cached bLicense can be reused.
        /// </summary>
        private string stProduct;
        /// <summary>
        /// Set by ChiudeXXX(true) when the license path ends in demo or error mode; read through
        /// LicFake.
        /// </summary>
        private bool bFake;
        private bool _isTrace;
        /// <summary>
        /// When true, a key read keeps the register array in obj for the caller, and InPf skips its
        /// time-code check; every key-reading method resets it to false.
        /// </summary>
        private bool bIn;
        /// <summary>
        /// Byte array returned by the last register read, or null.
        /// </summary>
        private object obj;

        public bool IsTrace
        {
            // Gates the Trace message written by ChiudeXXX when it closes in fake mode.
            get { return _isTrace; }
            set { _isTrace = value; }
        }

        /// <summary>
        /// True after the license path was closed in demo or error mode.
        /// </summary>
        public bool LicFake { get { return bFake; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public CadHWKey()
        {
            // inizializzo tutte le variabili
            bDongle = -1;									// tipo di chiave inserite nel computer. stato di default è -1 (nessuna chiave) o negativo con errore, o è valido (0 o positivo) con chiave registrato
            // Starts at -1, so a ReadKeyHW that takes the cached branch before any query reports
            // -1.
            errorKey = (int)-1;								// codice di errore, se c'è (altrimenti 0)
            bIsLicense = true;
            bLicense = -1;
            stProduct = "";									// stringa per il nome del prodotto
            // try a creare l'oggetto di HW
            try
            {
                // A throwing constructor is swallowed; a null _keyHw makes every key check report
                // -1 and every license test fail.
                _keyHw = new HWKeysQueryClass();
            }
            catch
            {
                _keyHw = null;
            }
            // Is true only when creation worked, so after a failed creation ReadKeyHW makes one
            // more attempt.
            bTryAllocate = _keyHw != null ? true : false;
            bInit = false;
        }
        //-------------------------------------
        ~CadHWKey()
        {
            // C A N C E L L O  L ' O G G E T T O
            try
            {
                if (_keyHw != null)
                {
                    // Only drops the reference; the key object gets no explicit release.
                    _keyHw = null;
                }
            }
            catch
            {
                _keyHw = null;
            }
            // Destroys the COM wrapper, which also clears bIsLicense and bLicense on the instance.
            ChiudeXXX();
            obj = null;
        }
        //-------------------------------------
        public int ReadTypeKey(string stNameProduct)
        {
            // leggo prima la chiave
            if (bDongle < 0)
            {
                // After this call bDongle is 0 or 1, so the key is probed once per instance here.
                ReadKeyHW();
            }
            if (bDongle > 0)           // dongle trovato
            {
                // With a key present the license component is not needed, so it is released and
                // the license path closed.
                ChiudeXXX();
                return 1;
            }
            //---------------------------------------------------
            if (bLicense < 0)
            {
                // Runs only while bLicense is untested; a key found above has already returned, so
                // this line is never reached in that case.
                TestLicense(stNameProduct);
            }
            if (bLicense > 0)
                return 2;   // license trovato

            return 0;       // niente, but nor error
        }
        //--------------------------------------------------------
        public int ReadKeyHW()
        {
            // Clearing obj here means a failed presence check never leaves an old register array
            // behind for the overloads that index it.
            obj = null;
            int val = -1;				// codice di errore (con meno) o stato di licenza...
            int nKeyKey = CadTitkositott.GetVersionNumber();

            // Second and last chance to create the key object when the constructor failed; bDongle
            // is reset so the query below runs.
            if (_keyHw == null && !bTryAllocate)
            {
                try
                {
                    _keyHw = new HWKeysQueryClass();
                }
                catch
                {
                    _keyHw = null;
                }
                bTryAllocate = true;
                bDongle = -1;
            }
            // No key was seen and the license path is still open, so the cached errorKey is
            // returned without asking the hardware again.
            if (bDongle == 0 && bIsLicense)
            {
                val = errorKey;
            }
            else
            {
                try
                {
                    // A missing query object or a version number of 0 or below counts as no key,
                    // with the code -1.
                    val = _keyHw != null && nKeyKey > 0 ? _keyHw.CheckHardwareKeyPresence(nKeyKey) : -1;
                    if (val > 0)
                    {
                        val = -val;
                    }
                    errorKey = val;
                    bDongle = (short)(val == 0 ? 1 : 0);
                }
                catch
                {
                    val = -1;
                    // errorKey keeps its previous value here, so a later cached call may return a
                    // different code than this one.
                    bDongle = (short)0;
                }
            }
            //------------------------
            if (!bInit)
            {
                if (bDongle > 0)
                {
                    bIsLicense = false;
                }
                bInit = true;
            }
            return val;
        }
        //--------------------------------------------------------
        public int ReadKeyHW(bool onlyIs, int nAddr, ref int valRead)
        {
            valRead = 0;
            int val = ReadKeyHW();
            if (val == 0)       // chiave trovata: tipo dongle
            {
                // Presence-only check: nothing is read and obj stays null.
                if (onlyIs)
                {
                    return 0;
                }
                int nKeyKey = CadTitkositott.GetVersionNumber();
                if (nKeyKey <= 0)
                {
                    return 1;
                }
                try
                {
                    obj = _keyHw.ReadHardwareKey(nKeyKey);
                }
                catch
                {
                    val = 1;
                }
                // The cast to byte[] assumes the key returns a byte array; the address must lie
                // within 0..GetUpperBound(0).
                if (val == 0 && obj != null)          // registro restituito
                {
                    if (nAddr < 0 || nAddr > ((byte[])obj).GetUpperBound(0))
                    {
                        val = 1;
                    }
                    else
                    {
                        int nVal = (int)(((byte[])obj)[nAddr]);

                        valRead = nVal;
                    }
                }
                else
                {
                    val = 1;
                }
                // The array is kept only when the caller set bIn beforehand, as InPf does so it
                // can index feature registers afterwards.
                if (!bIn)
                {
                    obj = null;
                }
            }
            // bIn covers a single read; it is reset here whatever the result.
            bIn = false;
            return val;
        }
        //---------------------------
        public bool MatchKeyHW(int nAddr, int valMatch, bool bMatch)
        {
            int val = ReadKeyHW();
            int nKeyKey = CadTitkositott.GetVersionNumber();
            if (val != 0 || nKeyKey <= 0)
            {
                bIn = false;
                return false;
            }
            try
            {
                obj = _keyHw.ReadHardwareKey(nKeyKey);
            }
            catch
            {
                obj = null;
            }
            if (obj == null)
            {
                bIn = false;
                return false;
            }
            bool bRet = true;
            int valSeg = 0;
            if (nAddr < 0 || nAddr > ((byte[])obj).GetUpperBound(0))
            {
                bRet = false;
            }
            else
            {
                valSeg = ((byte[])obj)[nAddr];
            }
            // obj is released unless the caller asked to keep it through bIn, as in the other
            // readers.
            if (!bIn)
            {
                obj = null;
            }
            bIn = false;
            if (!bRet)
            {
                return false;
            }
            if (!bMatch)
            {
                if (valMatch == valSeg)
                {
                    return true;
                }
                return false;
            }
            if ((valMatch & valSeg) == valMatch)
            {
                return true;
            }
            return false;
        }
        //-----------------------    
        public int ReadKeyHW(int nAddr, ref int valRead, int nAddr1, ref int valRead1)
        {
            valRead = 0;
            valRead1 = 0;
            int val = ReadKeyHW();
            if (val == 0)       // chiave trovato: tipo dongle
            {
                int nKeyKey = CadTitkositott.GetVersionNumber();
                if (nKeyKey <= 0)
                {
                    return 1;
                }
                try
                {
                    obj = _keyHw.ReadHardwareKey(nKeyKey);
                }
                catch
                {
                    obj = null;
                }
                if (obj != null)          // registro restituito
                {
                    if (nAddr >= 0 && nAddr <= ((byte[])obj).GetUpperBound(0))
                    {
                        valRead = ((byte[])obj)[nAddr];
                    }
                    if (nAddr1 >= 0 && nAddr1 <= ((byte[])obj).GetUpperBound(0))
                    {
                        valRead1 = ((byte[])obj)[nAddr1];
                    }
                }
                else
                {
                    val = 1;
                }
            }
            // This check also runs when the key was not found, when obj is already null.
            if (!bIn)
            {
                obj = null;
            }
            bIn = false;
            return val;
        }
        //---------------
        public int ProductFeature(string stNameProduct, string stNameFeature, long logTime)
        {
            return InPf(stNameProduct, stNameFeature, logTime);
        }
        //-------------------------
        public int ProductFeature(string stNameProduct, string stNameFeature, long logTime, ref string stStateFeature)
        {
            return InPf(stNameProduct, stNameFeature, logTime, ref stStateFeature);
        }

        //--------------------------------
        //          P R I V A T E
        //--------------------------------
        private bool TestLicense(string stNameProduct)
        {
            if (!bIsLicense || bDongle > 0)
            {
                ChiudeXXX();
                return false;
            }
            // The product counts as unchanged when the new name equals the stored one, or when the
            // new name is empty, which means the stored name is reused.
            bool bSamePrj = false;                  // è uguale il nome del prodotto?
            if (!string.IsNullOrEmpty(stProduct) && string.IsNullOrEmpty(stNameProduct))
            {
                bSamePrj = true;
            }
            else if (string.IsNullOrEmpty(stProduct) && string.IsNullOrEmpty(stNameProduct))
            {
                bSamePrj = true;
            }
            else if (string.Compare(stProduct, stNameProduct) == 0)
            {
                bSamePrj = true;
            }
            if(!string.IsNullOrEmpty(stNameProduct))
            {
                stProduct = stNameProduct;
            }
            // With no name ever given, the default product name is used, so the FCBLO-specific
            // checks below apply.
            if(string.IsNullOrEmpty(stProduct))
            {
                stProduct = "FCBLO";     // Forma e Contorna
            }
            //----------------------
            if (bSamePrj)               // il prodotto non è cambiato
            {
                // A cached answer for the same product is returned without touching the COM
                // object; a changed product forces a new check.
                if (bLicense == 0)      // ha verificato prima che n esiste
                {
                    return false;
                }
                if (bLicense > 0)       // esiste, non è cambiato, torno
                {
                    return true;
                }
            }
            //-----------------------------
            if (_keyHw == null)         // non c'è possibilità di verificare
            {
                ChiudeXXX();
                return false;
            }
            // Optimistic start; each failed check below sets this back to 0.
            bLicense = 1;
            //----------------------------------------------------
            string stFilePTL = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            //----------------------------------------------------
            if (_xxxObject == null)
            {
                string[] lstFilePtl = null;
                try
                {
                    lstFilePtl = System.IO.Directory.GetFiles(stFilePTL, "*.ptl", System.IO.SearchOption.TopDirectoryOnly);
                }
                catch
                {
                    lstFilePtl = null;
                }
                // At least one .ptl file and the component DLL must both be present in that
                // directory before the COM object is created.
                if (lstFilePtl == null || lstFilePtl.Length == 0 || !File.Exists(Path.Combine(stFilePTL, "TpaLic32.dll")))
                {
                    ChiudeXXX();
                    return false;
                }
                _xxxObject = new CadInvokeCOM(Path.Combine(stFilePTL, "TpaLic32.dll"), "TpaLic32.TpaLicClass");
                if (_xxxObject == null || _xxxObject.Instance == null)
                {
                    ChiudeXXX();
                    return false;
                }
                // An unsigned component leaves bLicense at 0, which leads to a fake-mode close
                // just below.
                if (!_xxxObject.SignedTPA)
                {
                    bLicense = 0;               // assembly non TPA
                }
            }
            if (bLicense == 0)
            {
                ChiudeXXX(true);
                return false;                   // assembly non TPA
            }

            try
            {
                // Other products only need the base grant; FCBLO must also not be granted DEMO.
                if (string.Compare(stProduct, "FCBLO") != 0)
                {
                    if (!LeggiXXX(stProduct, ""))
                    {
                        bLicense = 0;           // nessuna protezione sul prodotto init
                    }
                }
                else
                {
                    if (!LeggiXXX(stProduct, ""))
                    {
                        bLicense = 0;           // nessuna protezione sul prodotto init
                    }
                    else if (LeggiXXX(stProduct, "DEMO"))
                    {
                        // A DEMO grant closes in fake mode, which sets bLicense to 0, so the
                        // method returns false.
                        ChiudeXXX(true);
                    }
                    // Catches a COM object torn down inside LeggiXXX after a null reply.
                    if (_xxxObject == null || _xxxObject.Instance == null)
                    {
                        bLicense = 0;
                    }
                }
            }
            catch
            {
                ChiudeXXX(true);                    // eccezione!
            }
            // Any ChiudeXXX call along the way has already forced bLicense to 0, so this reflects
            // every failure path.
            return bLicense > 0 ? true : false;
        }
        //-----------------------
        private bool LeggiXXX(string product, string feature)
        {
            if (_xxxObject == null || _xxxObject.Instance == null)
            {
                return false;
            }
            object[] args = { product, feature };
            // for handling parameter array
            System.Reflection.ParameterModifier parMod = new System.Reflection.ParameterModifier(args.Length);
            System.Reflection.ParameterModifier[] parMods = { parMod };

            // The reply is read through its string form, so only a value that Boolean.TryParse
            // accepts as true counts as a grant.
            object ret = _xxxObject.InvokeCOMMethod("TpaIsFeatureAccessExt", args, parMods);
            bool lRet = false;
            if (ret != null)
            {
                Boolean.TryParse(ret.ToString(), out lRet);
            }
            else
            {
                // A null reply is handled as an error: the COM object is destroyed in fake mode
                // and false is returned.
                ChiudeXXX(true);                        // eccezione!
            }
            parMods = null;
            args = null;
            return lRet;
        }
        //-----------------------
        private bool ChiudiXXX(string product, string feature)
        {
            if (_xxxObject == null || _xxxObject.Instance == null)
            {
                return false;
            }
            object[] args = { product, feature };
            // for handling parameter array
            System.Reflection.ParameterModifier parMod = new System.Reflection.ParameterModifier(args.Length);
            System.Reflection.ParameterModifier[] parMods = { parMod };

            object ret = _xxxObject.InvokeCOMMethod("TpaCloseFeatureExt", args, parMods);
            bool lRet = false;
            if (ret != null)
            {
                Boolean.TryParse(ret.ToString(), out lRet);
            }
            else
            {
                ChiudeXXX(true);                        // eccezione!
            }
            parMods = null;
            args = null;
            return lRet;
        }
        //---------------------
        private void ChiudeXXX()
        {
            ChiudeXXX(false);
        }
        //---------------------
        private void ChiudeXXX(bool isFake)
        {
            try
            {
                if (_xxxObject != null)
                {
                    _xxxObject.DestroyCOM();
                    _xxxObject = null;
                }
            }
            catch
            {
                _xxxObject = null;
            }
            // After this, TestLicense returns false at once and ReadKeyHW no longer takes its
            // cached branch.
            bIsLicense = false;
            bLicense = 0;
            bFake = isFake;
            if (isFake)
            {
                System.Diagnostics.Trace.WriteLineIf(IsTrace, "CadHwKey.ChiudeXXX", "finto, questo è un pocesso di demo");
            }
        }
        //---------------
        private int InPf(string stNameProduct, string stNameFeature, long logTime)
        {
            // a) se sta già usando resituisce -2
            if (!bIn)
            {
                if (!CadTitkositott.IsTimeCodeValid(logTime, 20))
                {
                    bIn = false;
                    return -2;
                }
            }
            // ingresso
            bIn = false;
            if (string.IsNullOrEmpty(stNameProduct))
            {
                return -1;
            }
            int nCode = 0;
            int val = 0;
            int valSeg = 0;
            // First use probes the key and then the license, fixing bDongle, bLicense and
            // bIsLicense for the paths below.
            if (!bInit)
            {
                nCode = ReadTypeKey(stNameProduct);
                if (nCode < 0)
                {
                    return nCode;
                }
            }
            //
            if (bDongle > 0 || !bIsLicense)
            {       // senza licenza passo alla chiave
                // Key path: the license component is released before the key registers are read.
                ChiudeXXX();
                //*** Stato del prodotto
                nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, "", -1);
                if (nCode < 0)
                {
                    return -1;
                }
                valSeg = 0;
                // Keeps the register array in obj after the read so the feature byte can be
                // indexed from it below.
                bIn = true;
                int val1 = ReadKeyHW(false, nCode, ref valSeg);
                if (val1 != 0)
                {
                    // Passes on the negative presence code or 1 when the register could not be
                    // read.
                    return val1;
                }
                // The byte read is turned into the product state code; negative means the product
                // is not enabled.
                nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, "", valSeg);
                if (nCode < 0)
                {
                    return -1;
                }
                if (string.IsNullOrEmpty(stNameFeature))
                {
                    return nCode;
                }
                //*** # della caratteristica
                int nAddrFeature = CadTitkositott.ResolveFeatureValue(stNameProduct, stNameFeature, -1);
                if (nAddrFeature < 0)
                {
                    return -1;
                }
                // obj still holds the array read above because bIn was set for that read.
                byte[] vet = (byte[])obj;
                if (nAddrFeature > vet.GetUpperBound(0))
                {
                    return -1;
                }
                valSeg = vet[nAddrFeature];         // trovato il segreto della feature
                // The feature byte is turned into the feature state returned to the caller.
                nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, stNameFeature, valSeg);
                return nCode;
            }
            else if (!bIsLicense)
            {
                return -1;                                          // non è il dongle e non c'è licenza, chiudo
            }
            // legge la licenza
            stProduct = stNameProduct;
            try
            {
                // The base grant for the product is required before any feature is tested.
                if (!LeggiXXX(stNameProduct, ""))           // Flusso + Contorni
                {
                    return -1;
                }
                if (string.Compare(stNameProduct, "FCBLO") != 0)
                {
                    // Other products return 1 when the feature is granted and 0 when not; an empty
                    // feature tests the base grant again.
                    return !LeggiXXX(stNameProduct, stNameFeature) ? 0 : 1;
                }
                else
                {
                    // A DEMO grant on FCBLO closes in fake mode and returns -3.
                    if (LeggiXXX(stNameProduct, "DEMO"))
                    {
                        ChiudeXXX(true);
                        return -3;
                    }
                    // Tier selection: the first grant in the order VAV32, VBS32, VCP32 sets the
                    // code to 2, 1 or 0. Example: VBS32 and VCP32 granted gives cnt 2 and code 1;
                    // no grant leaves -3.
                    nCode = -3;     // depot
                    int cnt = 0;
                    if (LeggiXXX(stNameProduct, "3.0.VAV32"))
                    {
                        nCode = 2;            // vav
                        ++cnt;
                    }
                    if (LeggiXXX(stNameProduct, "3.0.VBS32"))
                    {
                        ++cnt;
                        if (nCode < 0)
                        {
                            nCode = 1;       // vbs
                        }
                    }
                    if (LeggiXXX(stNameProduct, "3.0.VCP32"))
                    {
                        ++cnt;
                        if (nCode < 0)
                        {
                            nCode = 0;       // vacp
                        }
                    }
                    // All three tiers granted gives cnt 3, which is treated as invalid and becomes
                    // -3.
                    if (cnt > 2)
                    {
                        nCode = -3;            // vacp in più di un binary non è parametrico
                    }
                    if (nCode < 0)
                    {
                        ChiudeXXX(true);
                        return nCode;
                    }
                    // An empty feature or Gold returns the tier code, and Silver returns 0
                    // whatever the tier is.
                    if (string.IsNullOrEmpty(stNameFeature) || string.Compare(stNameFeature, "Gold") == 0)
                    {
                        return nCode;
                    }
                    if (string.Compare(stNameFeature, "Silver") == 0)
                    {
                        return 0;
                    }
                    // A feature the resolver does not know but the license grants closes the
                    // license path and returns -3; every other outcome here falls through to -1.
                    nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, stNameFeature, -1) < 0 ? -1 : 0;
                    val = LeggiXXX(stNameProduct, stNameFeature) ? 1 : 0;
                    if (nCode < 0 && val > 0)
                    {
                        bIsLicense = false;
                        return -3;
                    }
                }

            }
            catch
            {
                bIsLicense = false;                 // errore
            }
            return -1;
        }
        //--------------
        private int InPf(string stNameProduct, string stNameFeature, long logTime, ref string stStateFeature)
        {

            stStateFeature = "";
            int nCode = 0;
            int valSeg = 0;

            // a) una sola caratteristica
            if (string.IsNullOrEmpty(stNameFeature) || stNameFeature.IndexOf(';') < 0)
            {
                nCode = InPf(stNameProduct, stNameFeature, logTime);
                if (nCode < 0)
                {
                    return -1;
                }
                stStateFeature = nCode.ToString();
                return nCode;
            }

            // b) più caratteristiche
            if (!CadTitkositott.IsTimeCodeValid(logTime, 20))
            {
                return -2;
            }
            if (string.IsNullOrEmpty(stNameProduct))
            {
                return -1;
            }
            if (!bInit)
            {
                nCode = ReadTypeKey(stNameProduct);
                if (nCode < 0)
                {
                    return nCode;
                }
            }
            // Empty items, such as the one after a trailing ';', survive the split and report -1.
            string[] vstFeature = stNameFeature.Split(';');
            //
            if (bDongle > 0 || !bIsLicense)
            {       // senza licenza passo alla chiave
                ChiudeXXX();
                //*** Stato del prodotto
                nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, "", -1);
                if (nCode < 0)
                {
                    return -1;
                }
                int valSegProdotto = 0;
                // Keeps the register array in obj for the per-feature lookups in the loop.
                bIn = true;
                int val1 = ReadKeyHW(false, nCode, ref valSegProdotto);
                if (val1 != 0)
                {
                    return val1;
                }
                nCode = CadTitkositott.ResolveFeatureValue(stNameProduct, "", valSegProdotto);
                if (nCode < 0)
                {
                    return -1;
                }
                if (string.IsNullOrEmpty(stNameFeature))
                {
                    return nCode;
                }
                //*** # della caratteristica
                byte[] vet = (byte[])obj;
                for (int i = 0; i < vstFeature.Length; i++)
                {
                    valSeg = string.IsNullOrEmpty(vstFeature[i]) ? -1 : CadTitkositott.ResolveFeatureValue(stNameProduct, vstFeature[i], -1);
                    // An unknown feature or an address past the end of the array gives -1 for that
                    // item while the loop goes on.
                    if (valSeg < 0 || valSeg > vet.GetUpperBound(0))
                    {
                        stStateFeature += "-1;";           // non esiste o non ha registro indicato
                    }
                    else
                    {
                        valSegProdotto = vet[valSeg];         // trovato il segreto della feature
                        valSeg = CadTitkositott.ResolveFeatureValue(stNameProduct, vstFeature[i], valSegProdotto);
                        stStateFeature += valSeg.ToString() + ";";           // trovato match abilitazione o meno
                    }
                }
                return nCode;
            }// senza licenza e senza chiave è il caso ..
            else if (!bIsLicense)
            {
                return -1;                                          // non è il dongle e non c'è licenza, chiudo
            }
            // legge la licenza
            if (string.IsNullOrEmpty(stNameProduct))
            {
                return -1;
            }
            stProduct = stNameProduct;
            // Setting bIn makes the nested InPf skip the time-code check already done above.
            bIn = true;
            // Gets the product code first: the tier code for FCBLO, or 1 or 0 for other products;
            // this code is returned at the end and used for Gold.
            nCode = InPf(stNameProduct, "", logTime);           //* assegno la versione per il controllo più avanti
            if (nCode < 0)
            {
                return nCode;
            }

            bool isFCBLO = string.Compare(stNameProduct, "FCBLO") == 0 ? true : false;
            try
            {
                for (int i = 0; i < vstFeature.Length; i++)
                {
                    if (string.IsNullOrEmpty(vstFeature[i]))
                    {
                        stStateFeature += "-1;";
                        continue;
                    }
                    // Only FCBLO features are run through the resolver; for other products 0 is
                    // used so each feature goes straight to the license query.
                    valSeg = isFCBLO ? CadTitkositott.ResolveFeatureValue(stNameProduct, vstFeature[i], -1) : 0;
                    if (valSeg < 0)
                    {
                        // caratteristica sconosciuta ma abilitata dalla licenza
                        if (isFCBLO && LeggiXXX(stNameProduct, vstFeature[i]))
                        {
                            ChiudeXXX();
                            nCode = -3;
                            stStateFeature = "";
                            break;
                        }
                        valSeg = -1;
                    }
                    else if (!isFCBLO)
                    {
                        // Other products report 1 or 0 straight from the license grant.
                        valSeg = LeggiXXX(stNameProduct, vstFeature[i]) ? 1 : 0;
                    }
                    // se sta provando sul prodotto F+C
                    else if (string.Compare(vstFeature[i], "Gold") == 0)
                    {
                        // Gold reports the product tier code, and Silver below always reports 0.
                        valSeg = nCode;
                    }
                    else if (string.Compare(vstFeature[i], "Silver") == 0)
                    {
                        valSeg = 0;
                    }
                    else
                    {
                        valSeg = LeggiXXX(stNameProduct, vstFeature[i]) ? 1 : 0;
                    }
                    stStateFeature += valSeg.ToString() + ";";
                }
            }
            catch
            {
                // An exception closes the license path in fake mode and returns -3 with no states.
                ChiudeXXX(true);
                nCode = -3;
                stStateFeature = "";
            }
            return nCode;
        }
    }
}
