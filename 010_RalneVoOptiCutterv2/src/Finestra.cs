/*
 * Holds one window read from an XML node: start and end coordinates, cut base coordinate, height
 * and a correction. CaricaNodi fills the fields, and the read-only properties expose them. Solco
 * reads these values when it builds a groove from a window.
 */
namespace RalneVo.OptiCutter.v2
{
    using System.Xml;

    //
    // Classe che definisce una finestra da eseguire
    //
    internal class Finestra
    {
        /////////////////////////////
        private double _qInit;
        private double _qFin;
        private double _qBaseT;
        private double _alt;
        private double _correz;

        //************************
        // Getter/Setter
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
        internal double Altezza
        {
            get
            {
                return _alt;
            }
        }
        internal double Correzione
        {
            get
            {
                return _correz;
            }
        }

        /////////////////////////////////////
        // Caricamento parametri da nodi xml
        internal void CaricaNodi(XmlNode NodeFinestra)
        {
            // Each TryParse leaves its field at 0 when the text does not parse, and parsing
            // follows the current culture. A missing attribute makes the indexer return null, so
            // reading Value throws instead.
            double.TryParse(NodeFinestra.Attributes["QL"].Value, out _qInit);
            double.TryParse(NodeFinestra.Attributes["QR"].Value, out _qFin);
            double.TryParse(NodeFinestra.Attributes["QD"].Value, out _qBaseT);
            double.TryParse(NodeFinestra.Attributes["DimY"].Value, out _alt);
			double.TryParse(NodeFinestra.Attributes["Corr"].Value, out _correz);
        }
    }
}
