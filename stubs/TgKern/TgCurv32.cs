/*
 * Stand-in for the native curve kernel TGCURV32.DLL (Windows only), which 015's FunzioniApi calls:
 * a curve through n points and the point at a given abscissa. The interpolation is handed on to
 * MathNet.Numerics (one spline per coordinate over the same parameter).
 */
using System;
using MathNet.Numerics.Interpolation;

namespace TgKern
{
    /// <summary>An open curve: one interpolation per coordinate over a common parameter.</summary>
    internal class Curve
    {
        internal IInterpolation[] Coordinates;
        internal double FirstParameter;
        internal double LastParameter;
    }

    public static class TgCurv32
    {
        /// <summary>
        /// Makes an open curve (pl_flag 0) through the n rows of pts (one column a coordinate) of
        /// degree deg: 1 a polyline, 3 a natural cubic spline (n of 3 or more). pk_flag chooses the
        /// parameter of the points: 0 their index, 1 the cumulated chord length over the first three
        /// columns, so that the parameter is the curvilinear abscissa of the polyline. par and kts,
        /// where given, receive the n parameters (the knots of an interpolating spline). pntCurve is a
        /// handle of tg_create_curve, or 0 for a new one. Returns 0, or a negative error: -1 bad input,
        /// -2 two points with the same parameter, -3 bad handle.
        /// </summary>
        public static int tg_curve_thru_npoints(double[,] pts, int n, int deg, int pk_flag, double[] par, double[] kts, int pl_flag, ref int pntCurve)
        {
            if (pts == null || n < 2 || n > pts.GetLength(0) || pl_flag != 0 || (pk_flag != 0 && pk_flag != 1) || (deg != 1 && deg != 3) || (deg == 3 && n < 3))
                return -1;
            int dimension = pts.GetLength(1);
            double[] t = new double[n];
            for (int i = 1; i < n; i++)
            {
                double step = 1;
                if (pk_flag == 1)
                {
                    step = 0;
                    for (int k = 0; k < Math.Min(3, dimension); k++)
                        step += (pts[i, k] - pts[i - 1, k]) * (pts[i, k] - pts[i - 1, k]);
                    step = Math.Sqrt(step);
                }
                if (step < 1e-12)
                    return -2;
                t[i] = t[i - 1] + step;
            }
            Curve curve = new Curve();
            curve.Coordinates = new IInterpolation[dimension];
            for (int k = 0; k < dimension; k++)
            {
                double[] values = new double[n];
                for (int i = 0; i < n; i++)
                    values[i] = pts[i, k];
                curve.Coordinates[k] = deg == 1 ? (IInterpolation)LinearSpline.InterpolateSorted(t, values) : CubicSpline.InterpolateNaturalSorted(t, values);
            }
            curve.FirstParameter = t[0];
            curve.LastParameter = t[n - 1];
            if (par != null)
                Array.Copy(t, par, Math.Min(n, par.Length));
            if (kts != null)
                Array.Copy(t, kts, Math.Min(n, kts.Length));
            lock (TgKern32.Curves)
            {
                if (pntCurve == 0)
                    pntCurve = TgKern32.tg_create_curve();
                if (!TgKern32.Curves.ContainsKey(pntCurve))
                    return -3;
                TgKern32.Curves[pntCurve] = curve;
            }
            return 0;
        }

        /// <summary>
        /// Writes into punto the point of the curve at the parameter ascissaCurvilinea (one value a
        /// coordinate). Returns 0, 1 where the abscissa lies outside the curve (the point is then its
        /// nearest end), or -3 for a handle without a curve.
        /// </summary>
        public static int tg_eval_pointoncurve(int pntCurve, double ascissaCurvilinea, double[] punto)
        {
            Curve curve;
            lock (TgKern32.Curves)
            {
                if (!TgKern32.Curves.TryGetValue(pntCurve, out curve) || curve.Coordinates == null)
                    return -3;
            }
            double t = Math.Max(curve.FirstParameter, Math.Min(curve.LastParameter, ascissaCurvilinea));
            for (int k = 0; k < curve.Coordinates.Length && k < punto.Length; k++)
                punto[k] = curve.Coordinates[k].Interpolate(t);
            return t == ascissaCurvilinea ? 0 : 1;
        }
    }
}
