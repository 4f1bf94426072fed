using System;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Length of a profile summed while its rows are compiled: a set-up point, then lines to the next
    /// points and arcs
    /// </summary>
    public static class ProfileLengthCalculation
    {
        private static double _x, _y, _z;
        private static double _total;

        public static double TotalProfileLength
        {
            get { return _total; }
        }

        public static void ResetCalc()
        {
            _x = _y = _z = 0.0;
            _total = 0.0;
        }

        public static void AddSetupPoint(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public static void AddLine(double x, double y, double z)
        {
            _total += Math.Sqrt((x - _x) * (x - _x) + (y - _y) * (y - _y) + (z - _z) * (z - _z));
            AddSetupPoint(x, y, z);
        }

        /// <summary>
        /// Adds an arc from its total angle in degrees and its radius
        /// </summary>
        public static void AddArc(double angle, double radius)
        {
            _total += Math.Abs(angle) * Math.PI / 180.0 * Math.Abs(radius);
        }
    }
}
