/*
 * Angle conversions and the head solvers of the five-axis parts. All angles are in radians.
 * The versor of a head goes from the tool tip towards the spindle: (0, 0, 1) for a vertical tool.
 * - C/B head: C turns about Z, counterclockwise from +X seen from above; B tilts the tool from +Z
 *   towards the direction C points to: versor = (sin B cos C, sin B sin C, cos B).
 * - C/A prismatic head: the A axis lies in the XZ plane at the prism angle from +Z (at C = 0); A
 *   turns the vertical tool about it by the right-hand rule, then C turns the whole about Z.
 */
using System;

namespace RalneVo.PrinefenMath
{
    public static class Angle
    {
        private const double Tolerance = 1e-9;

        public static double DegreesToRadian(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double RadianToDegrees(double radian)
        {
            return radian * 180.0 / Math.PI;
        }

        public static Vector3D GetVersorFromCBAxis(double b, double c)
        {
            return new Vector3D(Math.Sin(b) * Math.Cos(c), Math.Sin(b) * Math.Sin(c), Math.Cos(b));
        }

        /// <summary>B from 0 to PI and C from -PI to PI; C is 0 where the tool is vertical.</summary>
        public static void GetCBAxisFromVector(Vector3D v, out double b, out double c)
        {
            Vector3D versor = v.GetVersor();
            b = Math.Acos(Math.Max(-1, Math.Min(1, versor.Z)));
            c = (Math.Abs(versor.X) < Tolerance && Math.Abs(versor.Y) < Tolerance) ? 0 : Math.Atan2(versor.Y, versor.X);
        }

        /// <summary>[0] = B, [1] = C.</summary>
        public static double[] GetCBAxisFromVector(Vector3D v)
        {
            double b, c;
            GetCBAxisFromVector(v, out b, out c);
            return new double[] { b, c };
        }

        public static Vector3D GetVersorFromCAAxisPrisma(double a, double c, double prism)
        {
            Vector3D t = VersorFromAAxisPrisma(a, prism);
            return new Vector3D(t.X * Math.Cos(c) - t.Y * Math.Sin(c), t.X * Math.Sin(c) + t.Y * Math.Cos(c), t.Z);
        }

        /// <summary>The solution with A from 0 to PI (see Get2SolCAAxisPrismaFromVector).</summary>
        public static void GetCAAxisPrismaFromVector(Vector3D v, double prism, out double a, out double c)
        {
            double a2, c2;
            Get2SolCAAxisPrismaFromVector(v, prism, out a, out c, out a2, out c2);
        }

        /// <summary>
        /// The two heads that point the tool along v: a1 from 0 to PI and a2 = -a1, each with its C
        /// from -PI to PI. A direction the head cannot reach gets the nearest tilt.
        /// </summary>
        public static void Get2SolCAAxisPrismaFromVector(Vector3D v, double prism, out double a1, out double c1, out double a2, out double c2)
        {
            Vector3D versor = v.GetVersor();
            double sin2 = Math.Sin(prism) * Math.Sin(prism);
            double cos2 = Math.Cos(prism) * Math.Cos(prism);
            double cosA = sin2 < Tolerance ? 1 : (versor.Z - cos2) / sin2;
            a1 = Math.Acos(Math.Max(-1, Math.Min(1, cosA)));
            a2 = -a1;
            c1 = CAxisForTilt(versor, a1, prism);
            c2 = CAxisForTilt(versor, a2, prism);
        }

        private static Vector3D VersorFromAAxisPrisma(double a, double prism)
        {
            // Rodrigues' rotation of (0, 0, 1) about u = (sin prism, 0, cos prism).
            double sp = Math.Sin(prism), cp = Math.Cos(prism);
            return new Vector3D(sp * cp * (1 - Math.Cos(a)), -sp * Math.Sin(a), Math.Cos(a) + cp * cp * (1 - Math.Cos(a)));
        }

        private static double CAxisForTilt(Vector3D versor, double a, double prism)
        {
            Vector3D t = VersorFromAAxisPrisma(a, prism);
            if ((Math.Abs(t.X) < Tolerance && Math.Abs(t.Y) < Tolerance) || (Math.Abs(versor.X) < Tolerance && Math.Abs(versor.Y) < Tolerance))
                return 0;
            double c = Math.Atan2(versor.Y, versor.X) - Math.Atan2(t.Y, t.X);
            if (c > Math.PI)
                c -= 2 * Math.PI;
            else if (c <= -Math.PI)
                c += 2 * Math.PI;
            return c;
        }
    }
}
