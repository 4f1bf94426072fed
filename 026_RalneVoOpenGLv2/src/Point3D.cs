namespace RalneVo.OpenGL.v2
{
	/// <summary>
	/// A point of the drawing space, as the views take it (corners of the box to show).
	/// </summary>
	public struct Point3D
	{
		public float X;
		public float Y;
		public float Z;

		public Point3D(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}
}
