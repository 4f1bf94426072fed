/*
 * A point in space with public X, Y and Z, as the elaborator parts read it: a value type, so that
 * a point can be an out argument and its fields written on a default instance.
 */
using System;

namespace RalneVo.PrinefenMath
{
    public struct Point3D
    {
        public double X;
        public double Y;
        public double Z;

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Point3D copyFrom)
        {
            X = copyFrom.X;
            Y = copyFrom.Y;
            Z = copyFrom.Z;
        }

        public static Point3D operator +(Point3D p1, Point3D p2)
        {
            return new Point3D(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);
        }

        public static Point3D operator -(Point3D p1, Point3D p2)
        {
            return new Point3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        public static double DistanceFromPoint(Point3D p1, Point3D p2)
        {
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.Z - p1.Z) * (p2.Z - p1.Z));
        }

        public double DistanceFromPoint(Point3D p)
        {
            return DistanceFromPoint(this, p);
        }

        public Point3D AddPoint(Point3D p)
        {
            X += p.X;
            Y += p.Y;
            Z += p.Z;
            return this;
        }

        public override string ToString()
        {
            return "X=" + X + ";Y=" + Y + ";Z=" + Z;
        }
    }
}
