/*
 * Holds the spintore parameters from row 4 of the machine configuration matrix, together with the
 * list of pinze present on it. CaricaParametri copies the limits, homing, loading values and pinza
 * width, then rebuilds the pinza list and derives SogliaTaglioX from the last two pinze.
 * VerificaLimiti checks a Y coordinate against the loaded limits and returns an error code.
 * InsiemePileElementi passes this object to Elemento.IsFixable when it tests side-by-side
 * placement. TecnoMacchina calls CaricaParametri after filling the matrix.
 */
namespace RalneVo.OptiCutter.v2
{
    using System.Collections.Generic;
    using RalneVo.ClassLibraries;

    //
    // Classe che definisce i parametri tecnologici dello spintore
    //
    internal class TecnoSpintore
    {
        //----- Indice RowMxMac Spintore  -----//
        private const short R_INDEX_ROW_MXMAC = 4;

        /// /////////////////////////////////////
        /// Parametri MxMac
        /// 
        private const short C_LIMNEG = 2;
        private const short C_LIMPOS = 3;
        private const short C_POS_HOMING = 5;
        private const short C_DIMXPINZA = 13;       // Larghezza media del corpo pinza
        private const short C_SBORDOPAN_CARICO = 26;
        private const short C_QUOTAMAX_CARICO = 27;
        private const short C_QUOTA_LOAD_UNLOAD = 28;

        /// Riferimento Tecnomacchina
        private TecnoMacchina _tecnoMac;

        /// Parametri taglio
        private double _sogliaTaglioX;
        private double _posHoming;
        private double _quotaCaricoEsplus;
        private double _sbordoPanCarico;
        private double _quotaMaxCarico;
        private double _dimXPinza;
        private double _limNeg;
        private double _limPos;

        /// Parametri pinze
        List<TecnoPinza> _lstPinze = new List<TecnoPinza>();

        //
        // Costruttore
        //
        internal TecnoSpintore(TecnoMacchina TecnoMacc)
        {
            _tecnoMac = TecnoMacc;
        }

        ////////////////////////////////////
        // Carica parametri
        internal void CaricaParametri()
        {
            TecnoPinza tPinz;
            double[,] mxCnfMac = _tecnoMac.MxCnfMac;

            _limNeg = mxCnfMac[R_INDEX_ROW_MXMAC, C_LIMNEG];
            _limPos = mxCnfMac[R_INDEX_ROW_MXMAC, C_LIMPOS];
            _posHoming = mxCnfMac[R_INDEX_ROW_MXMAC, C_POS_HOMING];
            _sbordoPanCarico = mxCnfMac[R_INDEX_ROW_MXMAC, C_SBORDOPAN_CARICO];
            _quotaMaxCarico = mxCnfMac[R_INDEX_ROW_MXMAC, C_QUOTAMAX_CARICO];
            _quotaCaricoEsplus = mxCnfMac[R_INDEX_ROW_MXMAC, C_QUOTA_LOAD_UNLOAD];
            // DimXPinza is read before the pinza scan because the threshold formula below uses it.
            _dimXPinza = mxCnfMac[R_INDEX_ROW_MXMAC, C_DIMXPINZA];

            // Occorre ricalcolare il valore di sogliaTaglioX
            _lstPinze.Clear();
            // Clearing first stops repeated loads from duplicating pinze. Indexes 0 to 14 cover
            // matrix rows 20 to 34, and absent pinze are skipped, so the list stays in index
            // order.
            for (int i = 0; i < 15; ++i)
            {
                tPinz = new TecnoPinza(this._tecnoMac, i);
                tPinz.CaricaParametri();
                if (tPinz.Presente)
                {
                    _lstPinze.Add(tPinz);
                }
            }

            _sogliaTaglioX = 0d;
            if (_lstPinze.Count > 1)
            {
                // The threshold is the distance between the centres of the last two present pinze
                // plus one pinza width: centres 2800 and 3500 with width 120 give 820. With fewer
                // than two pinze present it stays 0.
                _sogliaTaglioX = 
                    _lstPinze[_lstPinze.Count-1].QxCentro - _lstPinze[_lstPinze.Count-2].QxCentro + DimXPinza;
            }
        }

        //******************************/
        // Getter

        internal double LimNeg
        {
            get
            {
                return _limNeg;
            }
        }

        internal double LimPos
        {
            get
            {
                return _limPos;
            }
        }

        internal double PosHoming
        {
            get
            {
                return _posHoming;
            }
        }

        internal double SbordoCarico
        {
            get
            {
                return _sbordoPanCarico;
            }
        }

        internal double QuotaMaxCarico
        {
            get
            {
                return _quotaMaxCarico;
            }
        }

        internal double QuotaCaricoScarico
        {
            get
            {
                return _quotaCaricoEsplus;
            }
        }

        internal double DimXPinza
        {
            get
            {
                return _dimXPinza;
            }
        }

        internal List<TecnoPinza> LstPinze
        {
            get
            {
                // Returns the live list, so callers see the contents of the next reload and can
                // also change it.
                return _lstPinze;
            }
        }

        internal double SogliaTaglioX
        {
            get
            {
                return _sogliaTaglioX;
            }
        }

        ////////////////////////////////////
        // Verifica limiti spintore
        internal int VerificaLimiti(double QySpintore)
        {
            // Both bounds are inclusive, so a value equal to LimNeg or LimPos returns 0. Below the
            // negative limit gives ERR_SP_LIMNEG, and above the positive one gives ERR_SP_LIMPOS.
            if (QySpintore < LimNeg)
            {
                return OptiErrors.ERR_SP_LIMNEG;
            }
            else if (QySpintore > LimPos)
            {
                return OptiErrors.ERR_SP_LIMPOS;
            }

            return 0;
        }
    }
}
