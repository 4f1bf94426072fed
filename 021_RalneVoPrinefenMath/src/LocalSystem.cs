/*
 * A local reference system: the matrix of its direction cosines, one row per local axis (X, Y, Z)
 * written in absolute coordinates, as the elaborator reads and edits it (MxCosDir._M[axis, component]).
 */
namespace RalneVo.PrinefenMath
{
    /// <summary>
    /// A 3x3 matrix of direction cosines
    /// </summary>
    public class Matrix
    {
        public double[,] _M = new double[3, 3];

        public Matrix Clone()
        {
            Matrix m = new Matrix();
            m._M = (double[,])_M.Clone();
            return m;
        }
    }

    /// <summary>
    /// A local reference system given by the direction cosines of its axes
    /// </summary>
    public class LocalSystem
    {
        private Matrix _mxCosDir = new Matrix();

        public LocalSystem()
        {
            _mxCosDir._M[0, 0] = 1;
            _mxCosDir._M[1, 1] = 1;
            _mxCosDir._M[2, 2] = 1;
        }

        public LocalSystem(double[,] cosDir)
        {
            _mxCosDir._M = (double[,])cosDir.Clone();
        }

        public Matrix MxCosDir
        {
            get { return _mxCosDir; }
        }

        /// <summary>
        /// Versor of the local Z axis in absolute coordinates
        /// </summary>
        public Vector3D ZAxeVersor
        {
            get { return new Vector3D(_mxCosDir._M[2, 0], _mxCosDir._M[2, 1], _mxCosDir._M[2, 2]); }
        }

        /// <summary>
        /// Turns a point (or vector) of the local system into absolute directions, with no translation
        /// </summary>
        public Point3D LocalToAbsolute(Point3D p)
        {
            double[,] m = _mxCosDir._M;
            return new Point3D(p.X * m[0, 0] + p.Y * m[1, 0] + p.Z * m[2, 0],
                               p.X * m[0, 1] + p.Y * m[1, 1] + p.Z * m[2, 1],
                               p.X * m[0, 2] + p.Y * m[1, 2] + p.Z * m[2, 2]);
        }

        public Vector3D LocalToAbsolute(Vector3D v)
        {
            Point3D p = LocalToAbsolute(new Point3D(v.X, v.Y, v.Z));
            return new Vector3D(p.X, p.Y, p.Z);
        }

        /// <summary>
        /// Turns an absolute point (or vector) into the directions of the local system, with no translation
        /// </summary>
        public Point3D AbsoluteToLocal(Point3D p)
        {
            double[,] m = _mxCosDir._M;
            return new Point3D(p.X * m[0, 0] + p.Y * m[0, 1] + p.Z * m[0, 2],
                               p.X * m[1, 0] + p.Y * m[1, 1] + p.Z * m[1, 2],
                               p.X * m[2, 0] + p.Y * m[2, 1] + p.Z * m[2, 2]);
        }

        public LocalSystem Clone()
        {
            return new LocalSystem(_mxCosDir._M);
        }
    }
}
