namespace RalneVo.OptiCutter.v2
{
    using System.Collections.Generic;

    //
    // Classe che definisce un'insieme di classi elementi Z
    //
    internal class PilaElementiZ : List<ElementoZ>
    {
        //
        // Costruttore
        //
        internal PilaElementiZ()
        {
        }

        //******************************
        // Numero di file
        internal int NumFile
        {
            get
            {
                return Count;
            }
        }
    }
}
