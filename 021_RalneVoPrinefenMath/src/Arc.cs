/*
 * An arc in a plane from a starting to an ending point around a centre, counterclockwise or
 * clockwise; the same two points make a full turn.
 */
using System;

namespace RalneVo.PrinefenMath
{
    public class Arc
    {
        private Point2D _StartingPoint;
        private Point2D _EndingPoint;
        private Point2D _Center;
        private bool _CounterClockwise;

        public Arc(Point2D startingPoint, Point2D endingPoint, Point2D center, bool counterClockwise)
        {
            _StartingPoint = startingPoint;
            _EndingPoint = endingPoint;
            _Center = center;
            _CounterClockwise = counterClockwise;
        }

        public double Radius
        {
            get { return _Center.DistanceFromPoint(_StartingPoint); }
        }

        /// <summary>The angle the arc sweeps, in radians, from 0 (excluded) to 2 PI.</summary>
        public double TotalAngle
        {
            get
            {
                double startAngle = Math.Atan2(_StartingPoint.Y - _Center.Y, _StartingPoint.X - _Center.X);
                double endAngle = Math.Atan2(_EndingPoint.Y - _Center.Y, _EndingPoint.X - _Center.X);
                double angle = _CounterClockwise ? endAngle - startAngle : startAngle - endAngle;
                while (angle <= 1e-9)
                    angle += 2 * Math.PI;
                return angle;
            }
        }

        public double Length
        {
            get { return Radius * TotalAngle; }
        }
    }
}
