using System;
using System.Drawing;
using Tao.OpenGl;

namespace RalneVo.OpenGL.v2
{
	/// <summary>
	/// Model units: the tolerances with which curves become polylines.
	/// </summary>
	public static class MU
	{
		/// <summary>
		/// Greatest distance between an arc and the chords that stand for it (mm)
		/// </summary>
		public static float ChordalError = 0.01f;
	}

	/// <summary>
	/// A drawable entity of a profile: a polyline in space, refined from its geometry.
	/// </summary>
	public abstract class OGLEntity
	{
		private const int GL_LINE_STRIP = 0x0003;

		protected Color _color;

		/// <summary>
		/// The points of the polyline, one row (x, y, z) each
		/// </summary>
		protected float[,] _vertices = new float[0, 3];

		protected OGLEntity(Color color)
		{
			_color = color;
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		public float[,] Vertices
		{
			get { return _vertices; }
		}

		/// <summary>
		/// Rebuilds the polyline so that no chord is farther than chordalError from the entity
		/// </summary>
		public abstract void UpdateRefinement(float chordalError);

		public abstract OGLEntity Duplicate();

		/// <summary>
		/// Widens the running box (min, max) so that it holds the entity
		/// </summary>
		public void BoundingBox(ref float minX, ref float minY, ref float minZ, ref float maxX, ref float maxY, ref float maxZ)
		{
			for (int i = 0; i < _vertices.GetLength(0); i++)
			{
				minX = Math.Min(minX, _vertices[i, 0]);
				minY = Math.Min(minY, _vertices[i, 1]);
				minZ = Math.Min(minZ, _vertices[i, 2]);
				maxX = Math.Max(maxX, _vertices[i, 0]);
				maxY = Math.Max(maxY, _vertices[i, 1]);
				maxZ = Math.Max(maxZ, _vertices[i, 2]);
			}
		}

		/// <summary>
		/// Draws the polyline in the current GL colour
		/// </summary>
		public void DrawWithoutColor()
		{
			Gl.glBegin(GL_LINE_STRIP);
			for (int i = 0; i < _vertices.GetLength(0); i++)
				Gl.glVertex3d(_vertices[i, 0], _vertices[i, 1], _vertices[i, 2]);
			Gl.glEnd();
		}
	}

	/// <summary>
	/// A segment from Vertex1 to Vertex2
	/// </summary>
	public class OGLLine : OGLEntity
	{
		private float[] _vertex1;
		private float[] _vertex2;

		public OGLLine(float x1, float y1, float z1, float x2, float y2, float z2, Color color)
			: base(color)
		{
			_vertex1 = new float[] { x1, y1, z1 };
			_vertex2 = new float[] { x2, y2, z2 };
			UpdateRefinement(MU.ChordalError);
		}

		public float[] Vertex1 { get { return _vertex1; } }
		public float[] Vertex2 { get { return _vertex2; } }

		public override void UpdateRefinement(float chordalError)
		{
			_vertices = new float[,] { { _vertex1[0], _vertex1[1], _vertex1[2] }, { _vertex2[0], _vertex2[1], _vertex2[2] } };
		}

		public override OGLEntity Duplicate()
		{
			return new OGLLine(_vertex1[0], _vertex1[1], _vertex1[2], _vertex2[0], _vertex2[1], _vertex2[2], _color);
		}
	}

	/// <summary>
	/// An arc about its centre, counter-clockwise from StartAngle to EndAngle (degrees) in the plane
	/// normal to Normal
	/// </summary>
	public class OGLArc : OGLEntity
	{
		private float _centerX, _centerY, _centerZ;
		private float _radius;
		private float _startAngle, _endAngle;
		private double[] _normal;

		public OGLArc(float centerX, float centerY, float centerZ, float radius, float startAngle, float endAngle, double[] normal, Color color)
			: base(color)
		{
			_centerX = centerX;
			_centerY = centerY;
			_centerZ = centerZ;
			_radius = radius;
			_startAngle = startAngle;
			_endAngle = endAngle;
			_normal = normal;
			UpdateRefinement(MU.ChordalError);
		}

		public float CenterX { get { return _centerX; } }
		public float CenterY { get { return _centerY; } }
		public float CenterZ { get { return _centerZ; } }
		public float Radius { get { return _radius; } }
		public float StartAngle { get { return _startAngle; } }
		public float EndAngle { get { return _endAngle; } }

		public override void UpdateRefinement(float chordalError)
		{
			double sweep = _endAngle - _startAngle;
			while (sweep <= 0)
				sweep += 360.0;
			// The chord of angle a lies r(1 - cos(a/2)) from the arc
			double step = 360.0;
			if (chordalError > 0 && chordalError < _radius)
				step = 2.0 * Math.Acos(1.0 - chordalError / _radius) * 180.0 / Math.PI;
			int n = Math.Max(1, (int)Math.Ceiling(sweep / step));
			// Clockwise seen from +Z when the normal points down
			double sign = (_normal != null && _normal.Length > 2 && _normal[2] < 0) ? -1.0 : 1.0;
			_vertices = new float[n + 1, 3];
			for (int i = 0; i <= n; i++)
			{
				double a = (_startAngle + sweep * i / n) * Math.PI / 180.0;
				_vertices[i, 0] = (float)(_centerX + sign * _radius * Math.Cos(a));
				_vertices[i, 1] = (float)(_centerY + _radius * Math.Sin(a));
				_vertices[i, 2] = _centerZ;
			}
		}

		public override OGLEntity Duplicate()
		{
			return new OGLArc(_centerX, _centerY, _centerZ, _radius, _startAngle, _endAngle, _normal == null ? null : (double[])_normal.Clone(), _color);
		}
	}
}
