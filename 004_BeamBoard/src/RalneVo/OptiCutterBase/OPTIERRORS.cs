/*
 * Holds the optimizer's current error state and turns numeric message codes into text read from a
 * language file. One of the LoadFileError methods must run first. Each creates a TpaLanguage
 * reader and opens a different messages file. If the open fails, it records the exception text
 * with the file path and sets the error number to -1. SetErrMessage and GetNotifyMessage then look
 * messages up by number through that reader, while NumError and GetMessage report the last
 * recorded state.
 */
namespace RalneVo.OptiCutterBase
{
    using System;
    using RalneVo.ClassLibraries;

    public class OptiErrors
    {
        /// <summary>
        /// Message and error numbers passed to SetErrMessage and GetNotifyMessage; the error codes
        /// lie between 500 and 560.
        /// </summary>
        internal const int MSG_IDPEZZO = 319;
        internal const int ERR_NOT_INITIALIZED = 500;
        internal const int ERR_CFGMACC_VOID = 0x1f5;
        internal const int ERR_MACC_MXLOAD = 0x1f7;
        internal const int ERR_PROGR_LOAD = 0x1f8;
        internal const int ERR_PROGR_VOID = 0x1f9;
        internal const int ERR_PROGR_NOEXIST = 0x1fa;
        internal const int ERR_VELTAGLIO_MIN = 0x202;
        internal const int ERR_RIFPRETAGLIO = 0x205;
        internal const int ERR_RIFTAGLIOLONG = 0x206;
        internal const int ERR_RIFTAGLIOTRASV = 0x207;
        internal const int ERR_RIFTAGLIOZETA = 520;
        internal const int ERR_NUMPAN = 0x209;
        internal const int ERR_ID_PANEL_NOTVALID = 0x20a;
        internal const int ERR_ID_STRISCIA_NOTVALID = 0x20b;
        internal const int ERR_ID_ELEMENT_NOTVALID = 0x20c;
        internal const int ERR_ID_ELEMENTZ_NOTVALID = 0x20d;
        internal const int ERR_ID_ELEMENTW_NOTVALID = 0x20e;
        internal const int ERR_LIC_NOKEYFOUND = 0x20f;
        internal const int ERR_LIC_NOTVALID = 0x210;
        internal const int ERR_DIMXPEZZO = 0x21b;
        internal const int ERR_DIMX = 540;
        internal const int ERR_DIMY = 0x21d;
        internal const int ERR_PACCO_SPESS = 0x21e;
        internal const int ERR_NUMPAN_SOLCO_FIN = 0x21f;
        internal const int ERR_LAV_LIMPOSZ = 0x220;
        internal const int ERR_ELEMW_SOLCO_FIN = 0x221;
        internal const int ERR_SOLCO_LUNG_NULL = 0x222;
        internal const int ERR_MXOUT_WRITE = 0x230;
        /// <summary>
        /// Null until a LoadFileError method runs, so any lookup before that dereferences null.
        /// </summary>
        private TpaLanguage _gestLang;
        private string _strErr;
        private string _strPathFile;
        private string _idPiece;
        /// <summary>
        /// Zero after Initialize. A failed load or SetErrMessage(string) sets -1 for a text-only
        /// error. Any other value is the code last passed to SetErrMessage.
        /// </summary>
        private int _numError;
        public BeamBoard.FunzioniGlobali Funzioni;

        /// <summary>
        /// Starts with an empty path, no error and no messages reader.
        /// </summary>
        internal OptiErrors()
        {
            this.Initialize("");
            this.Funzioni = new BeamBoard.FunzioniGlobali();
        }

        /// <summary>
        /// Resets the error number, piece id and text, but keeps any reader already loaded.
        /// </summary>
        internal void Initialize(string FullPathFile)
        {
            this._strPathFile = FullPathFile;
            this._numError = 0;
            this._idPiece = string.Empty;
            this._strErr = string.Empty;
        }

        internal void LoadFileError()
        {
            string directory = TpaIni.GetDirSystem();
            this.Funzioni.AggiungeSep(ref directory);
            string fileMess = directory + "BeamBoard.xmlng";
            try
            {
                // The reader is assigned before OpenRead, so _gestLang holds the new instance even
                // when OpenRead throws.
                this._gestLang = new TpaLanguage();
                this._gestLang.OpenRead(fileMess);
            }
            catch (Exception exception)
            {
                this._strErr = exception.Message + " " + fileMess;
                this._numError = -1;
            }
        }

        internal void LoadFileError2()
        {
            string directory = TpaIni.GetDirSystem();
            this.Funzioni.AggiungeSep(ref directory);
            string fileMess = directory + @"Wsc\DBConf.xmlng";
            try
            {
                this._gestLang = new TpaLanguage();
                this._gestLang.OpenRead(fileMess);
            }
            catch (Exception exception)
            {
                this._strErr = exception.Message + " " + fileMess;
                this._numError = -1;
            }
        }

        internal void LoadFileError3()
        {
            // This loader reads from the Config folder of module 0 instead of the system
            // directory.
            string dirModule = TpaIni.GetDirModule(0);
            this.Funzioni.AggiungeSep(ref dirModule);
            string fileMess = dirModule + @"Config\PARTEC.xmlng";
            try
            {
                this._gestLang = new TpaLanguage();
                this._gestLang.OpenRead(fileMess);
            }
            catch (Exception exception)
            {
                this._strErr = exception.Message + " " + fileMess;
                this._numError = -1;
            }
        }

        /// <summary>
        /// Takes the full messages path from the caller and handles failure the same way as the
        /// other loaders.
        /// </summary>
        internal void LoadFileError4(string fileMess)
        {
            try
            {
                this._gestLang = new TpaLanguage();
                this._gestLang.OpenRead(fileMess);
            }
            catch (Exception exception)
            {
                this._strErr = exception.Message + " " + fileMess;
                this._numError = -1;
            }
        }

        internal string GetMessage()
        {
            return this._strErr;
        }

        internal int NumError
        {
            get
            {
                return this._numError;
            }
        }

        /// <summary>
        /// Looks up text without touching the error state; exceptions from the reader reach the
        /// caller.
        /// </summary>
        internal string GetNotifyMessage(int NumMsg)
        {
            return this._gestLang.GetMessage(NumMsg);
        }

        internal void SetErrMessage(int NumError)
        {
            try
            {
                this._numError = NumError;
                this._strErr = "";
                this._strErr = this._gestLang.GetMessage(NumError);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the single-argument overload, this one lets lookup exceptions propagate; by then
        /// the number and piece id are already stored.
        /// </summary>
        internal void SetErrMessage(int NumError, string IDPiece)
        {
            this._numError = NumError;
            this._idPiece = IDPiece;
            this._strErr = this._gestLang.GetMessage(NumError);
        }

        /// <summary>
        /// For free-text errors with no code; -1 matches the value a failed file load sets.
        /// </summary>
        internal void SetErrMessage(string Message)
        {
            this._numError = -1;
            this._strErr = Message;
        }
    }
}
