/*
 * Applies the axes' acceleration ramps to the table of GestSpline (after the fulcrum points are
 * computed) and samples it again in time: one row every RealTime ms. The axes' data are turned into
 * steps (DatiAssiRT): ds = most travel in a step (MaxVel in m/min, or 1000 degrees/min for A and
 * B), dds = most change of ds in a step (Acc in mm/s2 or degrees/s2); an axis whose value is 0 sets
 * no limit. The path stops (speed 0) at every point that is not a Raccordo; between two stops it
 * speeds up, holds the lowest of the feed and the axes' limits, and slows down. A move into an
 * Iniziale or an Isolato point is a rapid and uses the rapid limits.
 */
using System;
using System.Collections;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabSpline.v2
{
    internal class GestioneRampe
    {
        private const double _cLunghezzaNulla = 1e-6;
        private short _RealTime;
        private DatiAssiRT _Assi;
        private bool _InDebug;
        private string _PathReport;

        public GestioneRampe(short realTime, DatiAssi datiAssi)
        {
            _RealTime = realTime;
            _Assi = new DatiAssiRT();
            _Assi.AsseX = AsseInPassi(datiAssi.AsseX);
            _Assi.AsseY = AsseInPassi(datiAssi.AsseY);
            _Assi.AsseZ = AsseInPassi(datiAssi.AsseZ);
            _Assi.AsseA = AsseInPassi(datiAssi.AsseA);
            _Assi.AsseB = AsseInPassi(datiAssi.AsseB);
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

        private DatiAsseRT AsseInPassi(DatiAsse asse)
        {
            double secondiPerPasso = _RealTime / 1000.0;
            DatiAsseRT asseRT = new DatiAsseRT();
            asseRT.dsInt = asse.MaxVelInterp * 1000.0 / 60.0 * secondiPerPasso;
            asseRT.dsRap = asse.MaxVelRapid * 1000.0 / 60.0 * secondiPerPasso;
            asseRT.ddsInt = asse.AccInterp * secondiPerPasso * secondiPerPasso;
            asseRT.ddsRap = asse.AccRapid * secondiPerPasso * secondiPerPasso;
            return asseRT;
        }

        public bool ApplicaRampe(ref ArrayList punti, ref ArrayList datiPunti)
        {
            int numPunti = punti.Count;
            if (numPunti == 0 || numPunti != datiPunti.Count || _RealTime <= 0)
                return false;
            // Length, speed and acceleration of each segment (into point k), in mm and steps.
            double[] lunghezza = new double[numPunti];
            double[] velMax = new double[numPunti];
            double[] acc = new double[numPunti];
            double[] vel = new double[numPunti];
            for (int k = 1; k < numPunti; k++)
            {
                Punto5Assi p0 = (Punto5Assi)punti[k - 1];
                Punto5Assi p1 = (Punto5Assi)punti[k];
                DatiAggiuntiviPunto5Assi dati = (DatiAggiuntiviPunto5Assi)datiPunti[k];
                bool rapido = dati.TipoPunto == EnumTipoPoint.Iniziale || dati.TipoPunto == EnumTipoPoint.Isolato;
                double[] delta = { p1.PointXYZ.X - p0.PointXYZ.X, p1.PointXYZ.Y - p0.PointXYZ.Y, p1.PointXYZ.Z - p0.PointXYZ.Z, p1.A - p0.A, p1.B - p0.B };
                DatiAsseRT[] assi = { _Assi.AsseX, _Assi.AsseY, _Assi.AsseZ, _Assi.AsseA, _Assi.AsseB };
                lunghezza[k] = p1.PointXYZ.DistanceFromPoint(p0.PointXYZ);
                velMax[k] = dati.Vel / 60.0 * _RealTime;
                if (lunghezza[k] < _cLunghezzaNulla)
                {
                    // A turn on the spot: its length is the largest rotation, its feed read in 1000 degrees/min.
                    lunghezza[k] = Math.Max(Math.Abs(delta[3]), Math.Abs(delta[4]));
                }
                acc[k] = double.MaxValue;
                for (int asse = 0; asse < assi.Length && lunghezza[k] > 0; asse++)
                {
                    double quota = Math.Abs(delta[asse]) / lunghezza[k];
                    double ds = rapido ? assi[asse].dsRap : assi[asse].dsInt;
                    double dds = rapido ? assi[asse].ddsRap : assi[asse].ddsInt;
                    if (quota > 0 && ds > 0)
                        velMax[k] = Math.Min(velMax[k], ds / quota);
                    if (quota > 0 && dds > 0)
                        acc[k] = Math.Min(acc[k], dds / quota);
                }
                if (lunghezza[k] > 0 && velMax[k] <= 0)
                    return false;
            }
            // Speed at each point: 0 at the stops, then what the ramps allow both ways.
            for (int k = 0; k < numPunti; k++)
            {
                bool arresto = k == 0 || k == numPunti - 1 || ((DatiAggiuntiviPunto5Assi)datiPunti[k]).TipoPunto != EnumTipoPoint.Raccordo;
                vel[k] = arresto ? 0 : Math.Min(velMax[k], velMax[k + 1]);
            }
            for (int k = 1; k < numPunti; k++)
                vel[k] = Math.Min(vel[k], VelocitaRaggiungibile(vel[k - 1], acc[k], lunghezza[k]));
            for (int k = numPunti - 2; k >= 0; k--)
                vel[k] = Math.Min(vel[k], VelocitaRaggiungibile(vel[k + 1], acc[k + 1], lunghezza[k + 1]));

            // One row a step, the time counted again from each stop, which is kept as it is.
            ArrayList tabella = new ArrayList();
            ArrayList datiTabella = new ArrayList();
            tabella.Add(punti[0]);
            datiTabella.Add(datiPunti[0]);
            double tempo = 1;
            for (int k = 1; k < numPunti; k++)
            {
                double durata = lunghezza[k] > 0 ? DurataSegmento(vel[k - 1], vel[k], velMax[k], acc[k], lunghezza[k]) : 0;
                for (; tempo < durata - 1e-9; tempo += 1)
                {
                    double velocita, accelerazione;
                    double spazio = SpazioAlTempo(vel[k - 1], vel[k], velMax[k], acc[k], lunghezza[k], tempo, out velocita, out accelerazione);
                    Punto5Assi p0 = (Punto5Assi)punti[k - 1];
                    Punto5Assi p1 = (Punto5Assi)punti[k];
                    double rapporto = spazio / lunghezza[k];
                    Punto5Assi nuovo = new Punto5Assi();
                    nuovo.PointXYZ = new Point3D(p0.PointXYZ.X + (p1.PointXYZ.X - p0.PointXYZ.X) * rapporto,
                                                 p0.PointXYZ.Y + (p1.PointXYZ.Y - p0.PointXYZ.Y) * rapporto,
                                                 p0.PointXYZ.Z + (p1.PointXYZ.Z - p0.PointXYZ.Z) * rapporto);
                    nuovo.A = p0.A + (p1.A - p0.A) * rapporto;
                    nuovo.B = p0.B + (p1.B - p0.B) * rapporto;
                    nuovo.PosOrig = p1.PosOrig;
                    DatiAggiuntiviPunto5Assi dati = new DatiAggiuntiviPunto5Assi((DatiAggiuntiviPunto5Assi)datiPunti[k]);
                    dati.TipoPunto = EnumTipoPoint.Raccordo;
                    dati.Vel = (float)(velocita * 60.0 / _RealTime);
                    dati.Ac = accelerazione * 1e6 / (_RealTime * (double)_RealTime);
                    tabella.Add(nuovo);
                    datiTabella.Add(dati);
                }
                tempo -= durata;
                if (vel[k] == 0)
                {
                    // A stop: the point itself is a row, and the time starts again from it.
                    tabella.Add(punti[k]);
                    DatiAggiuntiviPunto5Assi dati = (DatiAggiuntiviPunto5Assi)datiPunti[k];
                    dati.Ac = 0;
                    datiTabella.Add(dati);
                    tempo = 1;
                }
            }
            if (_InDebug)
                DebugInfo5Assi.CreaFileDebugMatriceSpline(tabella, datiTabella, System.IO.Path.Combine(_PathReport, "rampe.csv"), _RealTime);
            punti = tabella;
            datiPunti = datiTabella;
            return true;
        }

        private static double VelocitaRaggiungibile(double velIniziale, double acc, double lunghezza)
        {
            if (acc == double.MaxValue)
                return double.MaxValue;
            return Math.Sqrt(velIniziale * velIniziale + 2 * acc * lunghezza);
        }

        /// <summary>The top speed of the segment: it speeds up from v0 and slows down to v1 within its length.</summary>
        private static double VelocitaDiPicco(double v0, double v1, double velMax, double acc, double lunghezza)
        {
            if (acc == double.MaxValue)
                return velMax;
            return Math.Min(velMax, Math.Sqrt((2 * acc * lunghezza + v0 * v0 + v1 * v1) / 2));
        }

        private static double DurataSegmento(double v0, double v1, double velMax, double acc, double lunghezza)
        {
            double vp = VelocitaDiPicco(v0, v1, velMax, acc, lunghezza);
            if (acc == double.MaxValue)
                return lunghezza / vp;
            double s1 = (vp * vp - v0 * v0) / (2 * acc);
            double s3 = (vp * vp - v1 * v1) / (2 * acc);
            return (vp - v0) / acc + Math.Max(0, lunghezza - s1 - s3) / vp + (vp - v1) / acc;
        }

        /// <summary>Distance covered in the segment after tempo steps, with the speed and acceleration then.</summary>
        private static double SpazioAlTempo(double v0, double v1, double velMax, double acc, double lunghezza, double tempo, out double velocita, out double accelerazione)
        {
            double vp = VelocitaDiPicco(v0, v1, velMax, acc, lunghezza);
            accelerazione = 0;
            velocita = vp;
            if (acc == double.MaxValue)
                return Math.Min(lunghezza, vp * tempo);
            double t1 = (vp - v0) / acc;
            double s1 = (vp * vp - v0 * v0) / (2 * acc);
            double s3 = (vp * vp - v1 * v1) / (2 * acc);
            double t2 = Math.Max(0, lunghezza - s1 - s3) / vp;
            if (tempo <= t1)
            {
                accelerazione = acc;
                velocita = v0 + acc * tempo;
                return v0 * tempo + acc * tempo * tempo / 2;
            }
            if (tempo <= t1 + t2)
                return s1 + vp * (tempo - t1);
            double t = tempo - t1 - t2;
            accelerazione = -acc;
            velocita = Math.Max(0, vp - acc * t);
            return Math.Min(lunghezza, s1 + vp * t2 + vp * t - acc * t * t / 2);
        }
    }
}
