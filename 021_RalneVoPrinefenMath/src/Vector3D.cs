/*
 * A free vector with public X, Y and Z: module, versor, scalar and vector product and the angle
 * between two vectors (radians).
 */
using System;

namespace RalneVo.PrinefenMath
{
    public struct Vector3D
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3D(Vector3D copyFrom)
        {
            X = copyFrom.X;
            Y = copyFrom.Y;
            Z = copyFrom.Z;
        }

        /// <summary>The vector that goes from "from" to "to".</summary>
        public Vector3D(Point3D from, Point3D to)
        {
            X = to.X - from.X;
            Y = to.Y - from.Y;
            Z = to.Z - from.Z;
        }

        public double Module
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        /// <summary>Scales this vector to module 1; a null vector stays null.</summary>
        public void Normalize()
        {
            double module = Module;
            if (module > 0)
            {
                X /= module;
                Y /= module;
                Z /= module;
            }
        }

        public Vector3D GetVersor()
        {
            Vector3D versor = new Vector3D(this);
            versor.Normalize();
            return versor;
        }

        public double ScalarProduct(Vector3D v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        public Vector3D VectorProduct(Vector3D v)
        {
            return new Vector3D(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        /// <summary>Angle between this vector and v, in radians from 0 to PI.</summary>
        public double TwoVectorAngle(Vector3D v)
        {
            double modules = Module * v.Module;
            if (modules <= 0)
                return 0;
            double cos = ScalarProduct(v) / modules;
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        public static Vector3D operator +(Vector3D v1, Vector3D v2)
        {
            return new Vector3D(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
        }

        public static Vector3D operator -(Vector3D v1, Vector3D v2)
        {
            return new Vector3D(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }

        /// <summary>Scalar product.</summary>
        /// <summary>Vector product</summary>
        public static Vector3D operator ^(Vector3D v1, Vector3D v2)
        {
            return v1.VectorProduct(v2);
        }

        public static double operator *(Vector3D v1, Vector3D v2)
        {
            return v1.ScalarProduct(v2);
        }

        public override string ToString()
        {
            return "X=" + X + ";Y=" + Y + ";Z=" + Z;
        }
    }
}
