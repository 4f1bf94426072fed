/*
 * Arc geometry of the CAD parts: the swept angle, the direction of travel at a point and the
 * linearisation of an arc into a point table.
 */
using System;

namespace RalneVo.CadGeos.v2
{
    public static class CadGeo
    {
        /// <summary>The angle the arc sweeps (always positive, up to a full turn). Returns 0.</summary>
        public static short GeoAngleArc(CAD_ANGLE unit, CAD_ARC3D arc, ref double angle)
        {
            angle = ToUnit(unit, SweptAngle(arc));
            return 0;
        }

        /// <summary>The direction of travel along the arc at p, measured from +X. Returns 0.</summary>
        public static short GeoAngleArcPnt(CAD_ANGLE unit, CAD_ARC3D arc, CAD_PNT2D p, ref double angle)
        {
            double radial = Math.Atan2(p.y - arc.center.y, p.x - arc.center.x);
            double tangent = radial + (arc.dir == (short)ArcType.ARCO_C_ANTIORARIO ? Math.PI / 2 : -Math.PI / 2);
            if (tangent > Math.PI)
                tangent -= 2 * Math.PI;
            else if (tangent <= -Math.PI)
                tangent += 2 * Math.PI;
            angle = ToUnit(unit, tangent);
            return 0;
        }

        /// <summary>
        /// Splits the arc into chords whose distance from the arc stays within errorValue.
        /// points gets one row per point plus row 0, which holds the number of points in [0, 0]:
        /// row 1 is the start, the last row the end, columns x, y, z (z goes linearly from start
        /// to end). An arc shorter than tolerance gives start and end alone. Returns 0, or -1 for
        /// an error kind it does not know.
        /// </summary>
        public static short GeoLinearizeArc(CAD_ARC3D arc, short errorKind, double errorValue, double tolerance, ref double[,] points)
        {
            if (errorKind != (short)ESPERROR.ESP_ERRASSOLUTO)
                return -1;
            double radius = Math.Sqrt(Math.Pow(arc.start.x - arc.center.x, 2) + Math.Pow(arc.start.y - arc.center.y, 2));
            double sweep = SweptAngle(arc);
            int segments = 1;
            if (radius * sweep > tolerance && errorValue < radius)
            {
                double maxStep = 2 * Math.Acos(1 - errorValue / radius);
                segments = Math.Max(1, (int)Math.Ceiling(sweep / maxStep - 1e-9));
            }
            double startAngle = Math.Atan2(arc.start.y - arc.center.y, arc.start.x - arc.center.x);
            double sign = arc.dir == (short)ArcType.ARCO_C_ANTIORARIO ? 1 : -1;
            points = new double[segments + 2, 3];
            points[0, 0] = segments + 1;
            points[1, 0] = arc.start.x;
            points[1, 1] = arc.start.y;
            points[1, 2] = arc.start.z;
            for (int i = 1; i < segments; i++)
            {
                double angle = startAngle + sign * sweep * i / segments;
                points[i + 1, 0] = arc.center.x + radius * Math.Cos(angle);
                points[i + 1, 1] = arc.center.y + radius * Math.Sin(angle);
                points[i + 1, 2] = arc.start.z + (arc.end.z - arc.start.z) * i / segments;
            }
            points[segments + 1, 0] = arc.end.x;
            points[segments + 1, 1] = arc.end.y;
            points[segments + 1, 2] = arc.end.z;
            return 0;
        }

        private static double SweptAngle(CAD_ARC3D arc)
        {
            double startAngle = Math.Atan2(arc.start.y - arc.center.y, arc.start.x - arc.center.x);
            double endAngle = Math.Atan2(arc.end.y - arc.center.y, arc.end.x - arc.center.x);
            double sweep = arc.dir == (short)ArcType.ARCO_C_ANTIORARIO ? endAngle - startAngle : startAngle - endAngle;
            while (sweep <= 1e-9)
                sweep += 2 * Math.PI;
            return sweep;
        }

        private static double ToUnit(CAD_ANGLE unit, double radian)
        {
            return unit == CAD_ANGLE.CAD_ANGLE_GRAD ? radian * 180.0 / Math.PI : radian;
        }
    }
}
