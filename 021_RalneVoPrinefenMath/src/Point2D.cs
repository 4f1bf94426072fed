/*
 * A point in a plane with public X and Y.
 */
using System;

namespace RalneVo.PrinefenMath
{
    /// <summary>
    /// A value type, so each assignment or argument passes its own copy of X and Y.
    /// </summary>
    public struct Point2D
    {
        public double X;
        public double Y;

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Euclidean distance, the same in either order: from (0, 0) to (3, 4) it is sqrt(9 + 16) =
        /// 5.
        /// </summary>
        public static double DistanceFromPoint(Point2D p1, Point2D p2)
        {
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
        }

        public double DistanceFromPoint(Point2D p)
        {
            return DistanceFromPoint(this, p);
        }
    }
}
