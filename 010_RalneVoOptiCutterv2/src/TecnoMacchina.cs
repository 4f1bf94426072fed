/*
 * Loads and exposes the machine configuration, a table of doubles read from MXMAC.BIN in the
 * standard configuration folder. CaricaParametriMacchina first asks the COM component to refresh
 * its parameters. It then reads a fixed header with the row and column counts, fills the table row
 * by row, and lets the spintore, carro lame and lama objects copy their rows. Those components
 * keep a back reference and read MxCnfMac only in their own CaricaParametri. Load failures are
 * reported through OptiErrors rather than thrown.
 */
namespace RalneVo.OptiCutter.v2
{
    using System;
    using System.IO;
    using RalneVo.ClassLibraries;

    //
    // Classe che definisce i parametri tecnologici della macchina
    //
    internal class TecnoMacchina
    {
        //----- Dati MxMac  -----//
        private const short R_DATIGEN = 0;
        /// <summary>
        /// IntestaMxMac fills this on every load; here only rows and cols are used, to size the
        /// matrix.
        /// </summary>
        private MxMacHeader _header;
        ////// rigaDatiGen ///////
        private const short C_DATIGEN_AB_AFFIANC_PAN = 7;
        private const short C_DATIGEN_MAX_DIMXPAN = 9;
        private const short C_DATIGEN_MAX_DIMYPAN = 10;
        private const short C_DATIGEN_MAX_ALTPACCO = 11;

        //----- Dati MxMac  -----//
        private const short R_DATIBANCO = 3;
        ////// rigaDatiBanco ///////
        private const short C_DATIBANCO_MAXQUOTA_ALLIN = 4;

        /// Gestione errori
        private OptiErrors _gestError;

        //**************************************/
        // Componente di gestione TecnoStd
        private RalneVo.CadLibrary.v2.CadInvokeCOM _compTecnoStd;

        ////// Componenti Gestione Tecnologica
        private double[,] _mxCnfMac;
        private TecnoSpintore _tecSP;
        private TecnoCarroLame _tecCL;
        private TecnoLama _tecLama;

        //
        // Costruttore
        //
        internal TecnoMacchina(OptiErrors GestError)
        {
            _gestError = GestError;
            _compTecnoStd =
                new RalneVo.CadLibrary.v2.CadInvokeCOM("AlbTecnoOp", "CAlbTecno");
            _header = new TecnoMacchina.MxMacHeader();

            ///////// Inizializza componenti tecnologici
            _tecSP = new TecnoSpintore(this);
            _tecCL = new TecnoCarroLame(this);
            _tecLama = new TecnoLama(this);
        }

        //******************************/
        // Getter
        internal double[,] MxCnfMac
        {
            get
            {
                return _mxCnfMac;
            }
        }

        internal TecnoSpintore Spintore
        {
            get
            {
                return _tecSP;
            }
        }

        internal TecnoCarroLame CarroLame
        {
            get
            {
                return _tecCL;
            }
        }

        internal TecnoLama Lama
        {
            get
            {
                return _tecLama;
            }
        }

        internal double MaxDimXPan
        {
            get
            {
                // These read the matrix directly, so they throw NullReferenceException until a
                // load has filled it.
                return this._mxCnfMac[R_DATIGEN, C_DATIGEN_MAX_DIMXPAN];
            }
        }

        internal double MaxDimYPan
        {
            get
            {
                return this._mxCnfMac[R_DATIGEN, C_DATIGEN_MAX_DIMYPAN];
            }
        }

        internal double MaxAltPacco
        {
            get
            {
                return this._mxCnfMac[R_DATIGEN, C_DATIGEN_MAX_ALTPACCO];
            }
        }

        internal bool AbAffiancPanSuTagliTrasv
        {
            get
            {
                return this._mxCnfMac[R_DATIGEN, C_DATIGEN_AB_AFFIANC_PAN] == 1;
            }
        }

        internal double MaxQuotaInterventoAllineat
        {
            get
            {
                return this._mxCnfMac[R_DATIBANCO, C_DATIBANCO_MAXQUOTA_ALLIN];
            }
        }

        //
        // Carica i parametri della macchina da MXMAC.BIN
        //
        internal void CaricaParametriMacchina()
        {
            FileStream fsMacchina = null;
            BinaryReader reader = null;
            String filePath = Path.Combine(
                PrinefenIni.GetDirConfig(PrinefenIni.DirConfigType.Std), "MXMAC.BIN");

            // The refresh result is not checked, so the file is read whether or not the COM call
            // returned a value.
            UpdateMxMac();
            // A missing file sets ERR_CFGMACC_VOID and leaves the matrix and components as they
            // were.
            if (!File.Exists(filePath))
            {
                _gestError.SetErrMessage(OptiErrors.ERR_CFGMACC_VOID);
                return;
            }
            try
            {
                fsMacchina = File.Open(
                    filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new BinaryReader(fsMacchina);

                if (IntestaMxMac(reader))
                {
                    // Rows times cols little-endian doubles follow the header in row-major order.
                    // For example, 30 rows and 40 columns mean 1200 values, or 9600 bytes after
                    // the 48-byte header.
                    _mxCnfMac = new double[_header.rows, _header.cols];

                    for (int i = 0; i < _header.rows; ++i)
                    {
                        for (int j = 0; j < _header.cols; ++j)
                        {
                            _mxCnfMac[i, j] = reader.ReadDouble();
                        }
                    }
                }

                // This runs after the table is filled, because each component copies from fixed
                // rows: spintore row 4, carro lame 6, lama 7 and pinze 20 to 34.
                CaricaParametriComponenti();
            }
            catch
            {
                // Any exception, whether from opening the file, a short file or component loading,
                // becomes the same ERR_CFGMACC_VOID. Values copied before the failure stay in
                // place.
                _gestError.SetErrMessage(OptiErrors.ERR_CFGMACC_VOID);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (fsMacchina != null)
                {
                    fsMacchina.Close();
                }
            }
        }

        /////////////////////////////////////
        // Carico parametri componenti
        private void CaricaParametriComponenti()
        {
            //---- Spintore ---------//
            _tecSP.CaricaParametri();

            //---- Carro Lame -------//
            _tecCL.CaricaParametri();

            //---- Lama -------------//
            _tecLama.CaricaParametri();
        }

        private bool UpdateMxMac()
        {
            string sListino = String.Empty;
            //Parametri che restituirà la funzione
            object[] sParameters = new object[] { sListino };
            object ret = null;

            // Sends UpdatePar with one empty-string argument, and any non-null result counts as
            // success.
            ret = _compTecnoStd.InvokeCOMMethod("UpdatePar", sParameters);
            if (ret == null)
            {
                return false;
            }

            return true;
        }

        //
        // Intesta MxMac.bin
        //
        private bool IntestaMxMac(BinaryReader binRead)
        {
            // The header is read as Int32 progr, Int16 rows, Int16 cols, then ten Int32 fields, 48
            // bytes in all. Nothing is validated, so a corrupt count fails later, in allocation or
            // reading, inside the caller's catch.
            _header.progr = binRead.ReadInt32();
            _header.rows = binRead.ReadInt16();
            _header.cols = binRead.ReadInt16();
            _header.ret1 = binRead.ReadInt32();
            _header.ret2 = binRead.ReadInt32();
            _header.ret3 = binRead.ReadInt32();
            _header.ret4 = binRead.ReadInt32();
            _header.ret5 = binRead.ReadInt32();
            _header.ret6 = binRead.ReadInt32();
            _header.ret7 = binRead.ReadInt32();
            _header.ret8 = binRead.ReadInt32();
            _header.ret9 = binRead.ReadInt32();
            _header.ret10 = binRead.ReadInt32();

            return true;
        }

        //----------------------------------------/
        // Struttura intestazione MxMac
        internal struct MxMacHeader
        {
#pragma warning disable 169
            internal int progr;
            internal int ret1;
            internal int ret2;
            internal int ret3;
            internal int ret4;
            internal int ret5;
            internal int ret6;
            internal int ret7;
            internal int ret8;
            internal int ret9;
            internal int ret10;
            internal Int16 rows;
            internal Int16 cols;
#pragma warning restore 169
        };
    }
}
