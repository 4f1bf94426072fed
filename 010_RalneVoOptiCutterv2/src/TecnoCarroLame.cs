/*
 * Holds the carro lame parameters taken from row 6 of the machine configuration matrix: homing
 * position, start and stop offsets for longitudinal and transverse cuts, and minimum cut speed.
 * The constructor only stores the owning TecnoMacchina. CaricaParametri copies the values and must
 * run after that matrix is loaded, which TecnoMacchina does at the end of a successful load. Until
 * then every getter returns 0.
 */
namespace RalneVo.OptiCutter.v2
{
    using RalneVo.ClassLibraries;

    //
    // Classe che definisce i parametri tecnologici del carro lame
    //
    internal class TecnoCarroLame
    {
        //----- Indice RowMxMac Carro Lame  -----//
        private const short R_INDEX_ROW_MXMAC = 6;

        /// /////////////////////////////////////
        /// Parametri MxMac
        /// 
        private const short C_POS_HOMING = 5;
        private const short C_OFF_INIT_TAGLIOLONG = 21;
        private const short C_OFF_FINE_TAGLIOLONG = 22;
        private const short C_OFF_INIT_TAGLIOTRASV = 23;
        private const short C_OFF_FINE_TAGLIOTRASV = 24;
        private const short C_VELMIN_TAGLIO = 26;
        
        /// Riferimento Tecnomacchina
        private TecnoMacchina _tecnoMac;

        /// Parametri taglio
        private double _posHoming;
        private double _offStart_TaglioLong;
        private double _offStart_TaglioTrasv;
        private double _velMinTaglio;
        private double _offStop_TaglioLong;
        private double _offStop_TaglioTrasv;

        //
        // Costruttore
        //
        internal TecnoCarroLame(TecnoMacchina TecnoMacc)
        {
            _tecnoMac = TecnoMacc;
        }

        ////////////////////////////////////
        // Carica parametri
        internal void CaricaParametri()
        {
            // The matrix belongs to TecnoMacchina and is only read here. A null matrix, or one
            // with fewer than 7 rows or 27 columns, throws, and TecnoMacchina's load catches that
            // as a configuration error.
            double[,] mxCnfMac = _tecnoMac.MxCnfMac;

            // Each value is copied as a raw double, with no conversion or range check.
            _posHoming = mxCnfMac[R_INDEX_ROW_MXMAC, C_POS_HOMING];
            _offStart_TaglioLong = mxCnfMac[R_INDEX_ROW_MXMAC, C_OFF_INIT_TAGLIOLONG];
            _offStop_TaglioLong = mxCnfMac[R_INDEX_ROW_MXMAC, C_OFF_FINE_TAGLIOLONG];
            _offStart_TaglioTrasv = mxCnfMac[R_INDEX_ROW_MXMAC, C_OFF_INIT_TAGLIOTRASV];
            _offStop_TaglioTrasv = mxCnfMac[R_INDEX_ROW_MXMAC, C_OFF_FINE_TAGLIOTRASV];
            _velMinTaglio = mxCnfMac[R_INDEX_ROW_MXMAC, C_VELMIN_TAGLIO];
        }

        //*******************************/
        // Getter
        internal double PosHoming
        {
            get
            {
                return _posHoming;
            }
        }

        internal double TaglioL_OffsetStart
        {
            get
            {
                return _offStart_TaglioLong;
            }
        }

        internal double TaglioL_OffsetStop
        {
            get
            {
                return _offStop_TaglioLong;
            }
        }

        internal double TaglioT_OffsetStart
        {
            get
            {
                return _offStart_TaglioTrasv;
            }
        }

        internal double TaglioT_OffsetStop
        {
            get
            {
                return _offStop_TaglioTrasv;
            }
        }

        internal double VelMinTaglio
        {
            get
            {
                return _velMinTaglio;
            }
        }
    }
}
