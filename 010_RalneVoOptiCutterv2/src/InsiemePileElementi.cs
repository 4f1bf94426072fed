/*
 * Groups piles of Elemento and answers questions about the whole set. MatchAffiancamento decides
 * whether a second set can be placed beside this one along X. GetElementiZToExec flattens every
 * pile into one list of ElementoZ, and SetRotation passes a rotation flag to each pile. NumFile
 * reports the count of the first pile only.
 */
namespace RalneVo.OptiCutter.v2
{
    using System.Collections.Generic;

    //
    // Classe che definisce un insieme di pile di Elemento
    //
    internal class InsiemePileElementi : List<PilaElementi>
    {
        //------------------------------------------
        // Costruttore
        internal InsiemePileElementi()
        {
        }

        //------------------------------------------
        // Numero di pile
        internal int NumPile
        {
            get
            {
                return Count;
            }
        }

        //------------------------------------------
        // Numero File nelle Pile
        internal int NumFile
        {
            get
            {
                // Throws ArgumentOutOfRangeException when the set holds no piles, and
                // MatchAffiancamento reads it first.
                return this[0].NumFile;
            }
        }

        //------------------------------------------
        // Verifica se in affiancamento ci sono
        // elementi che possano affiancarsi
        internal bool MatchAffiancamento(
            TecnoMacchina TecnoMacc, InsiemePileElementi InsiemeToMatch)
        {
            Elemento ElemCurr = null;
            TecnoSpintore tSpint = TecnoMacc.Spintore;
            double iQxFinFile = 0d;

            /////// Gli elementi devono avere lo stesso numero di file /////
            if (this.NumFile != InsiemeToMatch.NumFile)
            {
                return false;
            }

            ///////  Scansiona Elementi Affiancabili ////////
            foreach (PilaElementi SingPila in this)
            {
                // The offset starts as the summed DimX of the first element of every pile here, so
                // the other set is tested from where this one ends: widths 300 and 200 put its
                // first pile at 500.
                iQxFinFile += SingPila[0].DimX;
            }
            foreach (PilaElementi SingPila in InsiemeToMatch)
            {
                ElemCurr = SingPila[0];
                // Each candidate's first element must pass IsFixable at its own start offset
                // before its width is added; a 400 wide candidate at 500 moves the running end to
                // 900.
                if (!ElemCurr.IsFixable(tSpint, iQxFinFile))
                {
                    return false;
                }
                iQxFinFile += ElemCurr.DimX;
                // The running end may equal MaxQuotaInterventoAllineat, but any value beyond it
                // rejects the whole set.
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

        /////////////////////////////////////
        // Set di elementi ruotati
        internal void SetRotation(bool IsRotate)
        {
            foreach (PilaElementi SingPila in this)
            {
                SingPila.SetRotation(IsRotate);
            }
        }

        /// /////////////////////////////////////////////////////////
        /// Ottiene Lista elementi z da eseguire
        internal List<ElementoZ> GetElementiZToExec()
        {
            List<ElementoZ> lElementiZ = null;
            List<ElementoZ> lElementiZGlobali = new List<ElementoZ>();

            // The result follows pile order, then element order, keeping each element's own
            // ElementoZ order.
            foreach (PilaElementi pElm in this)
            {
                foreach (Elemento elm in pElm)
                {
                    lElementiZ = elm.GetElementiZToExec();
                    foreach (ElementoZ elmZ in lElementiZ)
                    {
                        lElementiZGlobali.Add(elmZ);
                    }
                }
            }

            return lElementiZGlobali;
        }
    }
}
