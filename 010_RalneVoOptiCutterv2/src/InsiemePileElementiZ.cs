namespace RalneVo.OptiCutter.v2
{
    using System.Collections.Generic;

    //
    // Classe che definisce un insieme di pile di ElementoZ
    //
    internal class InsiemePileElementiZ : List<PilaElementiZ>
    {
        //
        // Costruttore
        //
        internal InsiemePileElementiZ()
        {
        }

        //******************************
        // Numero di pile
        internal int NumPile
        {
            get
            {
                return Count;
            }
        }

        //
        // Numero di file interne alle pile
        //
        internal int NumFile
        {
            get
            {
                return this[0].NumFile;
            }
        }

        ////////////////////////////////////////////////////////////
        /// 
        /// Verifica se in affiancamento ci sono elementi che possano 
        /// affiancarsi
        /// 
        internal bool MatchAffiancamento(
            TecnoMacchina TecnoMacc, InsiemePileElementiZ InsiemeToMatch)
        {
            ElementoZ ElemCurr = null;
            TecnoSpintore tSpint = TecnoMacc.Spintore;
            double iQxFinFile = 0d;

            /////// Le pile devono avere lo stesso numero di file /////
            if (NumFile != InsiemeToMatch.NumFile)
            {
                return false;
            }

            ///////  Scansiona Elementi Affiancabili ////////
            foreach (PilaElementiZ pelzThis in this)
            {
                iQxFinFile += pelzThis[0].DimX;
            }

            foreach (PilaElementiZ pelzMatch in InsiemeToMatch)
            {
                ElemCurr = pelzMatch[0];
                if (!ElemCurr.IsFixable(tSpint, iQxFinFile))
                {
                    return false;
                }

                iQxFinFile += ElemCurr.DimX;
                if (iQxFinFile > TecnoMacc.MaxQuotaInterventoAllineat)
                {
                    return false;
                }
            }

            ////// Verifica somiglianza dei primi due elementi delle pile /////
            if (!this[0][0].IsSimilar(InsiemeToMatch[0][0]))
            {
                return false;
            }

            return true;
        }
    }
}
