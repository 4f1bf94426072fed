/*
 * Holds the lama parameters read from row 7 of the machine configuration matrix: pneumatic flag,
 * positive limit, thickness, radius and groove advance step. CaricaParametri must run after
 * TecnoMacchina has loaded the matrix; before that every value is 0. Solco uses the thickness as
 * the width of window grooves and the pneumatic flag to force groove depth.
 */
namespace RalneVo.OptiCutter.v2
{
    using RalneVo.ClassLibraries;

    //
    // Classe che definisce i parametri tecnologici della lama
    //
    internal class TecnoLama
    {
        //----- Indice RowMxMac Lama  -----//
        private const short R_INDEX_ROW_MXMAC = 7;

        /// /////////////////////////////////////
        /// Parametri MxMac
        /// 
        private const short C_LAMAPNEUM =  1;
        private const short C_LIMPOS = 3;
        private const short C_SPESSORE = 20;
        private const short C_STEPSOLCHI = 21;
        private const short C_PROFSOLCHI = 22;
        private const short C_DIAMETRO = 25;

        /// Riferimento Tecnomacchina
        private TecnoMacchina _tecnoMac;

        /// Parametri taglio
        private short _lamaPneum;
        private double _spess;
        private double _radius;
        private double _stepAvSolchi;
        private double _limPos;

        //
        // Costruttore
        //
        internal TecnoLama(TecnoMacchina TecnoMacc)
        {
            _tecnoMac = TecnoMacc;
        }

        ////////////////////////////////////
        // Getter
        internal bool IsPneumatica
        {
            get
            {
                // True only when the stored short is 1; the matrix double is truncated when
                // loaded, so 1.7 also counts.
                return _lamaPneum == 1;
            }
        }

        internal double Spessore
        {
            get
            {
                return _spess;
            }
        }

        internal double Radius
        {
            get
            {
                return _radius;
            }
        }

        internal double StepAvSolchi
        {
            get
            {
                return _stepAvSolchi;
            }
        }

        internal double LimPos
        {
            get
            {
                return _limPos;
            }
        }

        //
        // Carico parametri
        internal void CaricaParametri()
        {
            // Row 7 and columns up to 25 must exist, otherwise indexing throws inside
            // TecnoMacchina's guarded load.
            double[,] mxCnfMac = _tecnoMac.MxCnfMac;

            _lamaPneum = (short)mxCnfMac[R_INDEX_ROW_MXMAC, C_LAMAPNEUM];
            _limPos = mxCnfMac[R_INDEX_ROW_MXMAC, C_LIMPOS];
            _spess = mxCnfMac[R_INDEX_ROW_MXMAC, C_SPESSORE];
            // The value from column 25 is halved, so 400 gives a radius of 200.
            _radius = mxCnfMac[R_INDEX_ROW_MXMAC, C_DIAMETRO] / 2;
            _stepAvSolchi = mxCnfMac[R_INDEX_ROW_MXMAC, C_STEPSOLCHI];
        }
    }
}
