/*
 * Faces given by three points (CAD_FACE3D): building one, turning one about an axis, comparing two.
 * The CAD geometry library works for a program that has set its licence key (CadPnt.LicenseKey); the
 * product ships no key (RegistrationKey.cad_licencekey is empty), so without one every call refuses.
 */
using System;

namespace RalneVo.CadGeos.v2
{
    /// <summary>The licence key of the CAD geometry library, set by the program before it calls it.</summary>
    public static class CadPnt
    {
        public static string LicenseKey;

        internal static bool Licensed
        {
            get { return !string.IsNullOrEmpty(LicenseKey); }
        }
    }

    /// <summary>The registration key that the program holds for the CAD geometry library: none.</summary>
    public static class RegistrationKey
    {
        public static readonly string cad_licencekey = string.Empty;
    }

    public static class CadFace
    {
        /// <summary>Error returned when the library has no licence key.</summary>
        public const short CAD_ERR_LICENSE = -1;

        /// <summary>Fills a face from its orientation (1 left-handed) and three points. Returns 0.</summary>
        public static short FaceSet(short orientation, CAD_PNT3D p1, CAD_PNT3D p2, CAD_PNT3D p3, ref CAD_FACE3D face)
        {
            if (!CadPnt.Licensed)
                return CAD_ERR_LICENSE;
            face = new CAD_FACE3D(orientation != 0 ? (short)1 : (short)0, p1, p2, p3);
            return 0;
        }

        /// <summary>
        /// Turns the points of a face by angle (degrees, counterclockwise seen from the positive axis)
        /// about the axis 0 = X, 1 = Y, 2 = Z through the origin. Returns 0.
        /// </summary>
        public static short FaceRotate(CAD_ANGLE mode, short reference, double angle, short axis, CAD_FACE3D face, ref CAD_FACE3D rotated)
        {
            if (!CadPnt.Licensed)
                return CAD_ERR_LICENSE;
            double a = angle * Math.PI / 180.0;
            rotated = new CAD_FACE3D(face.sx, Rotate(face.p1, a, axis), Rotate(face.p2, a, axis), Rotate(face.p3, a, axis));
            return 0;
        }

        /// <summary>True when the two faces have the same plane and the same directions, within tolerance.</summary>
        public static bool FaceSimilFace(CAD_FACE3D f1, CAD_FACE3D f2, double tolerance)
        {
            if (!CadPnt.Licensed)
                return false;
            double[] n1 = Normal(f1), n2 = Normal(f2);
            double[] x1 = Versor(f1.p1, f1.p2), x2 = Versor(f2.p1, f2.p2);
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(n1[i] - n2[i]) > tolerance || Math.Abs(x1[i] - x2[i]) > tolerance)
                    return false;
            }
            return true;
        }

        private static CAD_PNT3D Rotate(CAD_PNT3D p, double a, short axis)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            switch (axis)
            {
                case 0: return new CAD_PNT3D(p.x, p.y * c - p.z * s, p.y * s + p.z * c);
                case 1: return new CAD_PNT3D(p.x * c + p.z * s, p.y, -p.x * s + p.z * c);
                default: return new CAD_PNT3D(p.x * c - p.y * s, p.x * s + p.y * c, p.z);
            }
        }

        private static double[] Versor(CAD_PNT3D a, CAD_PNT3D b)
        {
            double[] v = { b.x - a.x, b.y - a.y, b.z - a.z };
            double m = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            if (m > 0)
                for (int i = 0; i < 3; i++) v[i] /= m;
            return v;
        }

        private static double[] Normal(CAD_FACE3D f)
        {
            double[] x = Versor(f.p1, f.p2), y = Versor(f.p1, f.p3);
            double[] n = { x[1] * y[2] - x[2] * y[1], x[2] * y[0] - x[0] * y[2], x[0] * y[1] - x[1] * y[0] };
            double m = Math.Sqrt(n[0] * n[0] + n[1] * n[1] + n[2] * n[2]);
            double sign = f.sx != 0 ? -1.0 : 1.0;
            for (int i = 0; i < 3; i++) n[i] = m > 0 ? sign * n[i] / m : 0;
            return n;
        }
    }
}
