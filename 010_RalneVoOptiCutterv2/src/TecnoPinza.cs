/*
 * Holds one pinza's parameters: presence, mobility, negative and positive limits, and X centre.
 * Each pinza reads its own matrix row, 20 plus its index, so index 3 uses row 23. TecnoSpintore
 * creates pinze for indexes 0 to 14 and keeps the present ones. The matrix must be loaded before
 * CaricaParametri runs.
 */
namespace RalneVo.OptiCutter.v2
{
    using RalneVo.ClassLibraries;

    //
    // Classe che definisce i parametri tecnologici di una pinza
    //
    internal class TecnoPinza
    {
        //----- Indice RowMxMac Pinze  -----//
        private const short R_INDEX_ROW_MXMAC = 20;

        /// /////////////////////////////////////
        /// Parametri MxMac
        /// 
        private const short C_PRESENTE = 0;
        private const short C_MOBILE = 1;
        private const short C_LIMNEG = 2;
        private const short C_LIMPOS = 3;
        private const short C_QXCENTRO = 4;
        
        /// Riferimento Tecnomacchina
        private TecnoMacchina _tecnoMac;

        private int _indexPinza;
        private int _presente;
        private int _mobile;
        private double _qxCentro;
        private double _limNeg;
        private double _limPos;

        //
        // Costruttore
        //
        internal TecnoPinza(TecnoMacchina TecnoMacc, int IndexPinza)
        {
            _tecnoMac = TecnoMacc;
            _indexPinza = IndexPinza;
        }

        ////////////////////////////////////
        // Carica parametri
        internal void CaricaParametri()
        {
            double[,] mxCnfMac = _tecnoMac.MxCnfMac;

            // Index 14 gives row 34, so the matrix needs at least 35 rows.
            int curRow = R_INDEX_ROW_MXMAC + _indexPinza;

            // The doubles are truncated to int, so Presente and Mobile are true only for stored
            // values of at least 1 and below 2; 0 or any other value reads as false.
            _presente = (int)mxCnfMac[curRow, C_PRESENTE];
            _mobile = (int)mxCnfMac[curRow, C_MOBILE];
            _limNeg = mxCnfMac[curRow, C_LIMNEG];
            _limPos = mxCnfMac[curRow, C_LIMPOS];
            _qxCentro = mxCnfMac[curRow, C_QXCENTRO];
        }

        internal bool Presente
        {
            get
            {
                return _presente == 1;
            }
        }

        internal bool Mobile
        {
            get
            {
                return _mobile == 1;
            }
        }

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

        internal double QxCentro
        {
            get
            {
                return _qxCentro;
            }
        }
    }
}
