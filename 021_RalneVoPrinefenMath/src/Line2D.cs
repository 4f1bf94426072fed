/*
 * A segment in a plane from StartingPoint to EndingPoint. IntersectWithLine meets the two lines
 * that carry the segments; IsPointInternal tells whether a point of the line lies within the
 * segment.
 */
using System;

namespace RalneVo.PrinefenMath
{
    public class Line2D
    {
        private const double Tolerance = 1e-9;
        private Point2D _StartingPoint;
        private Point2D _EndingPoint;

        public Line2D(Point2D startingPoint, Point2D endingPoint)
        {
            _StartingPoint = startingPoint;
            _EndingPoint = endingPoint;
        }

        public Point2D StartingPoint
        {
            get { return _StartingPoint; }
        }

        public Point2D EndingPoint
        {
            get { return _EndingPoint; }
        }

        /// <summary>
        /// Meets the line through this segment with the line through l. False where the two are
        /// parallel (or either has no length); the point is then the starting point of this line.
        /// </summary>
        public bool IntersectWithLine(Line2D l, out Point2D intersection)
        {
            double dx1 = _EndingPoint.X - _StartingPoint.X, dy1 = _EndingPoint.Y - _StartingPoint.Y;
            double dx2 = l.EndingPoint.X - l.StartingPoint.X, dy2 = l.EndingPoint.Y - l.StartingPoint.Y;
            double det = dx1 * dy2 - dy1 * dx2;
            intersection = _StartingPoint;
            if (Math.Abs(det) < Tolerance)
                return false;
            double t = ((l.StartingPoint.X - _StartingPoint.X) * dy2 - (l.StartingPoint.Y - _StartingPoint.Y) * dx2) / det;
            intersection = new Point2D(_StartingPoint.X + t * dx1, _StartingPoint.Y + t * dy1);
            return true;
        }

        /// <summary>True where p lies on the segment, ends included.</summary>
        public bool IsPointInternal(Point2D p)
        {
            double length = Point2D.DistanceFromPoint(_StartingPoint, _EndingPoint);
            return Math.Abs(p.DistanceFromPoint(_StartingPoint) + p.DistanceFromPoint(_EndingPoint) - length) < 1e-6;
        }
    }
}
