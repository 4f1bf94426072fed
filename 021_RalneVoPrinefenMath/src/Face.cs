/*
 * A face of a piece: its origin P0 and its local system. The local X axis runs from P0 to P1, the
 * local Y axis lies in the plane of P0, P1, P2 towards P2; Z is X^Y, or Y^X for a left-handed (Sx) face.
 * The six main faces of a piece have their Z axis along +Z (1), -Z (2), -Y (3), +X (4), +Y (5), -X (6).
 */
namespace RalneVo.PrinefenMath
{
    public class Face
    {
        private const double Tolerance = 0.0001;

        private Point3D _p0;
        private LocalSystem _mxCosDir;
        private bool _sx;

        public Face(Point3D p0, Point3D p1, Point3D p2, bool sx)
        {
            _p0 = p0;
            _sx = sx;
            Vector3D x = new Vector3D(p0, p1).GetVersor();
            Vector3D y = new Vector3D(p0, p2);
            double k = y.ScalarProduct(x);
            y = new Vector3D(y.X - k * x.X, y.Y - k * x.Y, y.Z - k * x.Z).GetVersor();
            Vector3D z = sx ? y.VectorProduct(x) : x.VectorProduct(y);
            _mxCosDir = new LocalSystem(new double[,] { { x.X, x.Y, x.Z }, { y.X, y.Y, y.Z }, { z.X, z.Y, z.Z } });
        }

        public Face(Point3D p0, double[,] cosDir)
        {
            _p0 = p0;
            _mxCosDir = new LocalSystem(cosDir);
            Vector3D x = new Vector3D(cosDir[0, 0], cosDir[0, 1], cosDir[0, 2]);
            Vector3D y = new Vector3D(cosDir[1, 0], cosDir[1, 1], cosDir[1, 2]);
            Vector3D z = new Vector3D(cosDir[2, 0], cosDir[2, 1], cosDir[2, 2]);
            _sx = x.VectorProduct(y).ScalarProduct(z) < 0;
        }

        public Point3D P0
        {
            get { return _p0; }
        }

        public bool Sx
        {
            get { return _sx; }
        }

        public LocalSystem MxCosDir
        {
            get { return _mxCosDir; }
        }

        public Point3D LocalPointToAbsolutePoint(Point3D p)
        {
            return _mxCosDir.LocalToAbsolute(p) + _p0;
        }

        public Point3D AbsolutePointToLocalPoint(Point3D p)
        {
            return _mxCosDir.AbsoluteToLocal(p - _p0);
        }

        /// <summary>
        /// The main face (1..6) whose Z axis has the direction of this face's Z axis; 0 if none
        /// </summary>
        public short GetSimilParassialFace()
        {
            Vector3D z = _mxCosDir.ZAxeVersor;
            if (Same(z, 0, 0, 1)) return 1;
            if (Same(z, 0, 0, -1)) return 2;
            if (Same(z, 0, -1, 0)) return 3;
            if (Same(z, 1, 0, 0)) return 4;
            if (Same(z, 0, 1, 0)) return 5;
            if (Same(z, -1, 0, 0)) return 6;
            return 0;
        }

        /// <summary>
        /// True when the two faces lie in parallel planes
        /// </summary>
        public bool ParallelFace(Face f)
        {
            Vector3D z1 = _mxCosDir.ZAxeVersor;
            Vector3D z2 = f._mxCosDir.ZAxeVersor;
            return System.Math.Abs(System.Math.Abs(z1.ScalarProduct(z2)) - 1.0) < Tolerance;
        }

        /// <summary>
        /// The face mirrored on the plane X = 0
        /// </summary>
        public Face GetMirrorXFace()
        {
            return Mirror(0);
        }

        /// <summary>
        /// The face mirrored on the plane Y = 0
        /// </summary>
        public Face GetMirrorYFace()
        {
            return Mirror(1);
        }

        public Face Clone()
        {
            Face f = new Face(_p0, _mxCosDir.MxCosDir._M);
            f._sx = _sx;
            return f;
        }

        private Face Mirror(int component)
        {
            double[,] m = (double[,])_mxCosDir.MxCosDir._M.Clone();
            for (int i = 0; i < 3; i++)
                m[i, component] = -m[i, component];
            Point3D p0 = _p0;
            if (component == 0) p0.X = -p0.X; else p0.Y = -p0.Y;
            Face f = new Face(p0, m);
            return f;
        }

        private static bool Same(Vector3D v, double x, double y, double z)
        {
            return System.Math.Abs(v.X - x) < Tolerance && System.Math.Abs(v.Y - y) < Tolerance && System.Math.Abs(v.Z - z) < Tolerance;
        }
    }
}
