using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace RalneVo.OpenGL.v2
{
	/// <summary>
	/// Reads the LINE and ARC entities of one layer of an ASCII DXF file.
	/// </summary>
	public class Dxf
	{
		private string _layer;

		/// <param name="layer">the layer whose entities are read ("0" is the default layer of DXF)</param>
		public Dxf(string layer)
		{
			_layer = layer;
		}

		/// <summary>
		/// Adds to entities an OGLLine for each LINE and an OGLArc for each ARC of the ENTITIES section on the layer.
		/// </summary>
		/// <returns>false when the file cannot be read or holds no such entity</returns>
		public bool ReadDXF(string fileName, ArrayList entities)
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(fileName);
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}

			int read = 0;
			bool inEntities = false;
			string entity = null;
			Hashtable codes = new Hashtable();
			for (int i = 0; i + 1 < lines.Length; i += 2)
			{
				int code;
				if (!int.TryParse(lines[i].Trim(), out code))
					return false;
				string value = lines[i + 1].Trim();
				if (code != 0)
				{
					if (entity != null && !codes.ContainsKey(code))
						codes[code] = value;
					continue;
				}
				// Group code 0 ends the entity being read and starts the next one
				if (entity != null && AddEntity(entity, codes, entities))
					read++;
				entity = null;
				codes.Clear();
				if (value == "SECTION" && i + 3 < lines.Length && lines[i + 3].Trim() == "ENTITIES")
					inEntities = true;
				else if (value == "ENDSEC")
					inEntities = false;
				else if (inEntities)
					entity = value;
			}
			return read > 0;
		}

		private bool AddEntity(string entity, Hashtable codes, ArrayList entities)
		{
			string layer = codes.ContainsKey(8) ? (string)codes[8] : "0";
			if (string.Compare(layer, _layer, StringComparison.OrdinalIgnoreCase) != 0)
				return false;
			// Extrusion direction: an arc drawn with its normal down has its centre's x mirrored (lines are in world axes)
			bool down = Number(codes, 230, 1) < 0;
			float mirror = down ? -1f : 1f;
			switch (entity)
			{
				case "LINE":
					entities.Add(new OGLLine(Number(codes, 10, 0), Number(codes, 20, 0), Number(codes, 30, 0),
						Number(codes, 11, 0), Number(codes, 21, 0), Number(codes, 31, 0), Color.Black));
					return true;
				case "ARC":
					double[] normal = new double[] { 0, 0, down ? -1 : 1 };
					entities.Add(new OGLArc(mirror * Number(codes, 10, 0), Number(codes, 20, 0), Number(codes, 30, 0),
						Number(codes, 40, 0), Number(codes, 50, 0), Number(codes, 51, 0), normal, Color.Black));
					return true;
			}
			return false;
		}

		private static float Number(Hashtable codes, int code, float def)
		{
			float f;
			if (codes.ContainsKey(code) && float.TryParse((string)codes[code], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				return f;
			return def;
		}
	}
}
