using System;
using System.Collections.Generic;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabProfiles.v2
{
    /// <summary>
    /// Why a profile cannot be wrapped on or projected on a generatrix
    /// </summary>
    public enum EnTpaCodErrWrap
    {
        errNone = 0,
        errNotOverCad = 1,
        errNormalNotFound = 2
    }

    /// <summary>
    /// A point of a wrapped or projected profile: position, tool direction as the C (A) and B angles in
    /// degrees of a C/B head, feed, and whether the tool stops there to turn
    /// </summary>
    public class PointOut
    {
        public Point3D PuntoXYZ;
        public double A;
        public double B;
        public double Vel;
        public bool bStop;
    }

    /// <summary>
    /// A profile on the top face of a piece: its points with feed and stop flag, arcs made into lines
    /// </summary>
    public class Profile3D
    {
        private const double ArcStepDegrees = 5.0;

        private readonly List<Point3D> _points = new List<Point3D>();
        private readonly List<double> _feeds = new List<double>();
        private readonly List<bool> _stops = new List<bool>();

        public List<Point3D> Points
        {
            get { return _points; }
        }

        public void StartPointOfProfile(Point3D p)
        {
            _points.Clear();
            _feeds.Clear();
            _stops.Clear();
            Add(p, 0.0, true);
        }

        public void AddLinear(Point3D p)
        {
            AddLinear(p, 0.0, false);
        }

        public void AddLinear(Point3D p, double feed, bool stop)
        {
            Add(p, feed, stop);
        }

        public void AddArc(Point3D end, Point2D center, bool counterClockwise)
        {
            AddArc(end, center, counterClockwise, 0.0, false);
        }

        public void AddArc(Point3D end, Point2D center, bool counterClockwise, double feed, bool stop)
        {
            Point3D start = _points[_points.Count - 1];
            Arc arc = new Arc(new Point2D(start.X, start.Y), new Point2D(end.X, end.Y), center, counterClockwise);
            double total = arc.TotalAngle;
            int steps = Math.Max(1, (int)Math.Ceiling(Angle.RadianToDegrees(total) / ArcStepDegrees));
            double a0 = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double r = arc.Radius;
            for (int i = 1; i < steps; i++)
            {
                double a = a0 + (counterClockwise ? 1 : -1) * total * i / steps;
                Add(new Point3D(center.X + r * Math.Cos(a), center.Y + r * Math.Sin(a), start.Z + (end.Z - start.Z) * i / steps), feed, false);
            }
            Add(end, feed, stop);
        }

        /// <summary>
        /// Wraps the profile on the surface: the profile's U (Y when the generatrix is in X, else X) is
        /// the length run along the surface; Z is the depth under it (plus zLayer)
        /// </summary>
        public bool WrapProfile(bool genInX, bool overStationaryHead, double zLayer, Generatrice gen, out List<PointOut> result, ref EnTpaCodErrWrap error)
        {
            return Map(genInX, zLayer, gen, true, out result, ref error);
        }

        /// <summary>
        /// Projects the profile on the surface along Z: the point keeps X and Y and goes on the surface
        /// </summary>
        public bool ProjectProfile(bool genInX, bool overStationaryHead, double zLayer, Generatrice gen, out List<PointOut> result, ref EnTpaCodErrWrap error)
        {
            return Map(genInX, zLayer, gen, false, out result, ref error);
        }

        private bool Map(bool genInX, double zLayer, Generatrice gen, bool wrap, out List<PointOut> result, ref EnTpaCodErrWrap error)
        {
            result = new List<PointOut>();
            for (int i = 0; i < _points.Count; i++)
            {
                Point3D p = _points[i];
                double u = genInX ? p.Y : p.X;
                if (wrap && !gen.AtLength(u - gen.MinU, out u))
                {
                    error = EnTpaCodErrWrap.errNotOverCad;
                    return false;
                }
                double h, slope;
                if (!gen.AtPosition(u, out h, out slope))
                {
                    error = EnTpaCodErrWrap.errNotOverCad;
                    return false;
                }
                if (double.IsNaN(slope) || double.IsInfinity(slope))
                {
                    error = EnTpaCodErrWrap.errNormalNotFound;
                    return false;
                }
                // the tool along the surface normal, (-slope, 1) in the U,Z plane
                double norm = Math.Sqrt(1.0 + slope * slope);
                double depth = p.Z + zLayer;
                PointOut o = new PointOut();
                double du = -slope / norm * depth;
                o.PuntoXYZ = genInX ? new Point3D(p.X, u + du, h + depth / norm) : new Point3D(u + du, p.Y, h + depth / norm);
                o.B = Angle.RadianToDegrees(Math.Atan(Math.Abs(slope)));
                o.A = genInX ? (slope > 0 ? 270.0 : 90.0) : (slope > 0 ? 180.0 : 0.0);
                o.Vel = _feeds[i];
                o.bStop = _stops[i];
                result.Add(o);
            }
            error = EnTpaCodErrWrap.errNone;
            return true;
        }

        private void Add(Point3D p, double feed, bool stop)
        {
            _points.Add(p);
            _feeds.Add(feed);
            _stops.Add(stop);
        }
    }
}
