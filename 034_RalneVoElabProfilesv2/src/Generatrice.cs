using System;
using System.Collections.Generic;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabProfiles.v2
{
    /// <summary>
    /// Results of building a generatrix: ok, or why it cannot be one
    /// </summary>
    public enum ErrorsGeneratrice
    {
        ok = 0,
        errTooFewPoints = -1,
        errNotMonotonic = -2
    }

    /// <summary>
    /// The section of a shaped piece, drawn on a side face: the height H of the surface over each
    /// position U across the piece (the profile's X), raised by Reference. A profile on the top
    /// face is wrapped on it or projected on it.
    /// </summary>
    public class Generatrice
    {
        private readonly List<double> _u = new List<double>();
        private readonly List<double> _h = new List<double>();
        private readonly List<double> _s = new List<double>();

        public double Reference;

        public ErrorsGeneratrice Create(Profile3D profile)
        {
            _u.Clear();
            _h.Clear();
            _s.Clear();
            foreach (Point3D p in profile.Points)
            {
                if (_u.Count > 0 && Math.Abs(p.X - _u[_u.Count - 1]) < 1e-6 && Math.Abs(p.Y - _h[_h.Count - 1]) < 1e-6)
                    continue;
                if (_u.Count > 0 && p.X <= _u[_u.Count - 1])
                    return ErrorsGeneratrice.errNotMonotonic;
                _s.Add(_u.Count == 0 ? 0.0 : _s[_s.Count - 1] + Math.Sqrt(Math.Pow(p.X - _u[_u.Count - 1], 2) + Math.Pow(p.Y - _h[_h.Count - 1], 2)));
                _u.Add(p.X);
                _h.Add(p.Y);
            }
            if (_u.Count < 2)
                return ErrorsGeneratrice.errTooFewPoints;
            return ErrorsGeneratrice.ok;
        }

        internal double MinU { get { return _u[0]; } }
        internal double MaxU { get { return _u[_u.Count - 1]; } }
        internal double Length { get { return _s[_s.Count - 1]; } }

        /// <summary>
        /// Height and slope of the surface at U; false outside the generatrix
        /// </summary>
        internal bool AtPosition(double u, out double h, out double slope)
        {
            h = slope = 0.0;
            if (_u.Count < 2 || u < MinU - 1e-6 || u > MaxU + 1e-6)
                return false;
            int i = 0;
            while (i < _u.Count - 2 && u > _u[i + 1])
                i++;
            slope = (_h[i + 1] - _h[i]) / (_u[i + 1] - _u[i]);
            h = _h[i] + slope * (u - _u[i]) + Reference;
            return true;
        }

        /// <summary>
        /// The position U reached going along the surface a length s from its start; false past its end
        /// </summary>
        internal bool AtLength(double s, out double u)
        {
            u = 0.0;
            if (_u.Count < 2 || s < -1e-6 || s > Length + 1e-6)
                return false;
            int i = 0;
            while (i < _s.Count - 2 && s > _s[i + 1])
                i++;
            double k = (_s[i + 1] - _s[i]) > 0 ? (s - _s[i]) / (_s[i + 1] - _s[i]) : 0.0;
            u = _u[i] + k * (_u[i + 1] - _u[i]);
            return true;
        }
    }
}
