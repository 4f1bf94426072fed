/*
 * Turns the tool-centre profile (Punto5Assi with their DatiAggiuntiviPunto5Assi) into a table of
 * points one real-time step apart: a curve through the points between two stops is made by the
 * curve kernel (FunzioniApi), and walked at the feed of each point, so that one step covers
 * Vel / 60 * RealTime mm (Vel in m/min, RealTime in ms). A step turns A and B by no more than
 * GradiPerPasso degrees. Stops (Iniziale, Angoloso, AngolosoForzato, ArrestoPerFinale, Finale,
 * Isolato) are kept as they are; a point between a Finale and the next Iniziale is reached in
 * rapid and is not walked. A rotary table's A is the table's C: it is walked like a head's axis.
 */
using System;
using System.Collections;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabSpline.v2
{
    internal class GestSpline
    {
        private const double _cLunghezzaNulla = 1e-6;
        private float _GradiPerPasso;
        private bool _InDebug;
        private string _PathReport;
        private short _RealTime;
        private bool _RotantiFermi;
        private bool _TavolaRotante;

        public float GradiPerPasso
        {
            get { return _GradiPerPasso; }
            set { _GradiPerPasso = value; }
        }
        public bool InDebug
        {
            get { return _InDebug; }
            set { _InDebug = value; }
        }
        public string PathReport
        {
            get { return _PathReport; }
            set { _PathReport = value; }
        }
        public short RealTime
        {
            get { return _RealTime; }
            set { _RealTime = value; }
        }
        public bool RotantiFermi
        {
            get { return _RotantiFermi; }
            set { _RotantiFermi = value; }
        }
        public bool TavolaRotante
        {
            get { return _TavolaRotante; }
            set { _TavolaRotante = value; }
        }

        public bool DaProfiloATabella(ref ArrayList punti, ref ArrayList datiPunti)
        {
            if (punti.Count == 0 || punti.Count != datiPunti.Count || _RealTime <= 0)
                return false;
            ArrayList tabella = new ArrayList();
            ArrayList datiTabella = new ArrayList();
            tabella.Add(punti[0]);
            datiTabella.Add(datiPunti[0]);
            int inizio = 0;
            while (inizio < punti.Count - 1)
            {
                EnumTipoPoint tipo = ((DatiAggiuntiviPunto5Assi)datiPunti[inizio]).TipoPunto;
                if (tipo == EnumTipoPoint.Finale || tipo == EnumTipoPoint.Isolato)
                {
                    // The next point is reached in rapid.
                    inizio++;
                    tabella.Add(punti[inizio]);
                    datiTabella.Add(datiPunti[inizio]);
                    continue;
                }
                int fine = FineTratto(punti, datiPunti, inizio);
                if (!PercorriTratto(punti, datiPunti, inizio, fine, tabella, datiTabella))
                {
                    if (_InDebug)
                        DebugInfo5Assi.CreaFileDebugMatricePrimaDiSpline(punti.GetRange(inizio, fine - inizio + 1), datiPunti.GetRange(inizio, fine - inizio + 1), System.IO.Path.Combine(_PathReport, "erroreSpline.csv"));
                    return false;
                }
                inizio = fine;
            }
            punti = tabella;
            datiPunti = datiTabella;
            return true;
        }

        private static bool IsArresto(EnumTipoPoint tipo)
        {
            return tipo != EnumTipoPoint.Raccordo;
        }

        private static double Lunghezza(ArrayList punti, int indice)
        {
            return ((Punto5Assi)punti[indice - 1]).PointXYZ.DistanceFromPoint(((Punto5Assi)punti[indice]).PointXYZ);
        }

        /// <summary>The last point of the stretch that starts at inizio: the next stop, or the point before a turn on the spot.</summary>
        private static int FineTratto(ArrayList punti, ArrayList datiPunti, int inizio)
        {
            for (int indice = inizio + 1; indice < punti.Count; indice++)
            {
                if (Lunghezza(punti, indice) < _cLunghezzaNulla)
                    return indice - 1 > inizio ? indice - 1 : indice;
                if (IsArresto(((DatiAggiuntiviPunto5Assi)datiPunti[indice]).TipoPunto))
                    return indice;
            }
            return punti.Count - 1;
        }

        /// <summary>Adds the steps from inizio (excluded) to fine (included, as it is).</summary>
        private bool PercorriTratto(ArrayList punti, ArrayList datiPunti, int inizio, int fine, ArrayList tabella, ArrayList datiTabella)
        {
            int numPunti = fine - inizio + 1;
            double[] ascisse = new double[numPunti];
            Punto5Assi primo = (Punto5Assi)punti[inizio];
            int curva = 0;
            if (Lunghezza(punti, fine) >= _cLunghezzaNulla || numPunti > 2)
            {
                double[,] pts = new double[numPunti, 3];
                for (int i = 0; i < numPunti; i++)
                {
                    Punto5Assi punto = (Punto5Assi)punti[inizio + i];
                    pts[i, 0] = punto.PointXYZ.X;
                    pts[i, 1] = punto.PointXYZ.Y;
                    pts[i, 2] = punto.PointXYZ.Z;
                }
                curva = FunzioniApi.tg_create_curve();
                if (FunzioniApi.tg_curve_thru_npoints(pts, numPunti, numPunti >= 3 ? 3 : 1, 1, ascisse, new double[numPunti], 0, ref curva) != 0)
                {
                    FunzioniApi.tg_purge_curve(curva);
                    return false;
                }
            }
            try
            {
                double[] punto3D = new double[3];
                double ascissa = 0;
                int segmento = 1;
                while (true)
                {
                    // The stretch without length turns A and B on the spot: the steps follow the rotation alone.
                    Punto5Assi p0 = (Punto5Assi)punti[inizio + segmento - 1];
                    Punto5Assi p1 = (Punto5Assi)punti[inizio + segmento];
                    DatiAggiuntiviPunto5Assi dati = (DatiAggiuntiviPunto5Assi)datiPunti[inizio + segmento];
                    double lunghezzaSegmento = curva == 0 ? 1 : ascisse[segmento] - ascisse[segmento - 1];
                    double passo = curva == 0 ? 1 : dati.Vel / 60.0 * _RealTime;
                    double rotazione = Math.Max(Math.Abs(p1.A - p0.A), Math.Abs(p1.B - p0.B));
                    if (!_RotantiFermi && _GradiPerPasso > 0 && rotazione > 0)
                        passo = Math.Min(passo, _GradiPerPasso * lunghezzaSegmento / rotazione);
                    if (passo <= 0)
                        return false;
                    ascissa += passo;
                    while (segmento < numPunti - 1 && ascissa > ascisse[segmento] + (curva == 0 ? 1 : 0))
                        segmento++;
                    double fineTratto = curva == 0 ? 1 : ascisse[numPunti - 1];
                    if (ascissa >= fineTratto - _cLunghezzaNulla)
                        break;
                    Punto5Assi nuovo = new Punto5Assi();
                    if (curva != 0)
                    {
                        FunzioniApi.tg_eval_pointoncurve(curva, ascissa, punto3D);
                        nuovo.PointXYZ = new Point3D(punto3D[0], punto3D[1], punto3D[2]);
                    }
                    else
                        nuovo.PointXYZ = new Point3D(primo.PointXYZ);
                    p0 = (Punto5Assi)punti[inizio + segmento - 1];
                    p1 = (Punto5Assi)punti[inizio + segmento];
                    double rapporto = curva == 0 ? ascissa : (ascissa - ascisse[segmento - 1]) / (ascisse[segmento] - ascisse[segmento - 1]);
                    nuovo.A = p0.A + (p1.A - p0.A) * rapporto;
                    nuovo.B = p0.B + (p1.B - p0.B) * rapporto;
                    nuovo.PosOrig = p1.PosOrig;
                    DatiAggiuntiviPunto5Assi datiNuovo = new DatiAggiuntiviPunto5Assi((DatiAggiuntiviPunto5Assi)datiPunti[inizio + segmento]);
                    datiNuovo.TipoPunto = EnumTipoPoint.Raccordo;
                    datiNuovo.Ac = 0;
                    tabella.Add(nuovo);
                    datiTabella.Add(datiNuovo);
                }
                tabella.Add(punti[fine]);
                datiTabella.Add(datiPunti[fine]);
                return true;
            }
            finally
            {
                if (curva != 0)
                    FunzioniApi.tg_purge_curve(curva);
            }
        }
    }
}
