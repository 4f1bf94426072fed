/*
 * Describes one groove: orientation, interrupted flag, start and end coordinates, base coordinate,
 * depth, width, correction and a type code. A Solco is filled either from an XML node by
 * CaricaNodi or from a Finestra by one of the two SetSolco...DaFinestra methods, and Clone copies
 * every field. FormattaSolcoVerticale and CalcolaPuntiInOut rewrite the coordinates in place, so a
 * second call shifts them again. SortSolchi orders grooves by base coordinate.
 */
namespace RalneVo.OptiCutter.v2
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    //
    // Classe che definisce un solco
    // da eseguire
    //
    internal class Solco
    {
        /////////////////////////////
        private int _tipoSolco = 1;
        private short _orient;
        private short _interrotto;
        private double _qInit;
        private double _qFin;
        private double _qBaseT;
        private double _prof;
        private double _larg;
        private double _correz;

        //************************
        // Getter/Setter
        internal int TipoSolco
        {
            get
            {
                return _tipoSolco;
            }
        }

        internal bool IsVertical
        {
            get
            {
                // Only an Orient value of exactly 1 counts as vertical; 0, an unparsed value or
                // any other number reads as not vertical.
                return _orient == 1;
            }
        }

        internal double QuotaInit
        {
            get
            {
                return _qInit;
            }
        }

        internal double QuotaFin
        {
            get
            {
                return _qFin;
            }
        }

        internal double QuotaBaseTaglio
        {
            get
            {
                return _qBaseT;
            }
        }

        internal double Profondita
        {
            get
            {
                return _prof;
            }
        }

        internal double Larghezza
        {
            get
            {
                return _larg;
            }
        }

        internal bool IsInterrotto
        {
            get
            {
                return _interrotto == 1;
            }
        }

        /////////////////////////////////////
        // Caricamento parametri da nodi xml
        internal void CaricaNodi(XmlNode NodeSolco)
        {
            // A failed parse leaves that field at 0, which for Orient and Interr means not
            // vertical and not interrupted.
            short.TryParse(NodeSolco.Attributes["Orient"].Value, out _orient);
            double.TryParse(NodeSolco.Attributes["QL"].Value, out _qInit);
            double.TryParse(NodeSolco.Attributes["QR"].Value, out _qFin);
            double.TryParse(NodeSolco.Attributes["QD"].Value, out _qBaseT);
            double.TryParse(NodeSolco.Attributes["Depth"].Value, out _prof);
            double.TryParse(NodeSolco.Attributes["DimY"].Value, out _larg);
            short.TryParse(NodeSolco.Attributes["Interr"].Value, out _interrotto);
			double.TryParse(NodeSolco.Attributes["Corr"].Value, out _correz);
        }

        /////////////////////////////////////
        // Clono Solco
        internal Solco Clone()
        {
            return new Solco()
            {
                _interrotto = this._interrotto,
                _correz = this._correz,
                _larg = this._larg,
                _orient = this._orient,
                _prof = this._prof,
                _qBaseT = this._qBaseT,
                _qFin = this._qFin,
                _qInit = this._qInit,
                _tipoSolco = this._tipoSolco,
            };
        }

        //*********************************/
        // Formattazione 
        internal void FormattaSolcoVerticale(double DimXPiece, double DimYPiece)
        {
            // All four values are computed from the old fields before any is overwritten, because
            // each one reads a field that is reassigned below. For example, base 100, width 4,
            // start 200, end 500 and piece width 1000 give start 100, end 104, base 500 and width
            // 300.
            double dTemp1 = _qBaseT;
            double dTemp2 = _qBaseT + _larg;
            double dTemp3 = DimXPiece - _qFin;
            double dTemp4 = _qFin - _qInit;
            _qInit = dTemp1;
            _qFin = dTemp2;
            _qBaseT = dTemp3;
            _larg = dTemp4;
        }

        //**********************************/
        // Crea un Solco dalla finestra - ORIZZONTALE
        internal void SetSolcoOrizzontaleDaFinestra(TecnoLama TecLama, Finestra FinCurr)
        {
            // The horizontal window groove is interrupted and one lama thickness wide, and runs
            // along the window's base line. Each end is pulled inward by the window correction: a
            // window from 100 to 600 with correction 5 gives 105 to 595.
            this._interrotto = 1;
            this._larg = TecLama.Spessore;
            this._tipoSolco = 2;
            this._orient = 0;
            this._qBaseT = FinCurr.QuotaBaseTaglio;
            this._qInit = FinCurr.QuotaInit + FinCurr.Correzione;
            this._qFin = FinCurr.QuotaFin - FinCurr.Correzione;
        }

        //**********************************/
        // Crea un Solco dalla finestra - VERTICALE
        internal void SetSolcoVerticaleDaFinestra(
            TecnoLama TecLama, Finestra FinCurr, double DimXPiece)
        {
            this._interrotto = 1;
            this._larg = TecLama.Spessore;
            this._tipoSolco = 2;
            this._orient = 1;
            // The base is measured back from the piece's far X edge, and the groove runs up the
            // window height. Piece 1000, window end 700, base 50, height 300 and correction 5 give
            // base 300 and ends 55 to 345.
            this._qBaseT = DimXPiece - FinCurr.QuotaFin;
            this._qInit = FinCurr.QuotaBaseTaglio + FinCurr.Correzione;
            this._qFin = FinCurr.QuotaBaseTaglio + FinCurr.Altezza -
                FinCurr.Correzione;
        }

        //**********************************/
        // Imposta la larghezza
        internal void SetLarghezza(double Larghezza)
        {
            _larg = Larghezza;
        }

        //**********************************/
        // Imposta la quota del punto base
        internal void SetQuotaBase(double QuotaBaseTaglio)
        {
            _qBaseT = QuotaBaseTaglio;
        }

        //**********************************/
        // Calcola punti entrata e uscita solchi (se previsti)
        internal void CalcolaPuntiInOut(TecnoLama TecLama)
        {
            double dl_CompInOut = 0;

            //-----------------------------//
            // Se linea di taglio pneumatica
            if (TecLama.IsPneumatica)
            {
                // This is set before the checks below, so with a pneumatic lama every groove gets
                // depth 5, and one that had no depth then passes the depth test.
                _prof = 5;
            }

            // I solchi non interrotti non hanno punti in/out
            if (!IsInterrotto)
            {
                return;
            }
            // I solchi che non hanno profondità non hanno in/out
            if (Profondita <= 0)
            {
                return;
            }

            // Both ends move inward by the stored correction: 200 to 500 with correction 10
            // becomes 210 to 490. The window builders do not set _correz, so for a new window
            // groove it is 0 here.
            dl_CompInOut = _correz;
            _qInit += dl_CompInOut;
            _qFin -= dl_CompInOut;
        }

        //-----------------------------------------------/
        // Classe statica comparazione da usare nella Sort()
        internal class SortSolchi : IComparer<Solco>
        {
            int IComparer<Solco>.Compare(Solco a, Solco b)
            {
                int ret = 0;

                // Equals is not overridden, so only the same instance compares equal. Other
                // grooves sort ascending by base, and equal bases return 0.
                if (!a.Equals(b))
                {
                    if (a.QuotaBaseTaglio > b.QuotaBaseTaglio)
                    {
                        ret = 1;
                    }
                    else if (a.QuotaBaseTaglio < b.QuotaBaseTaglio)
                    {
                        ret = -1;
                    }
                }
                return ret;
            }
        }
    }
}
