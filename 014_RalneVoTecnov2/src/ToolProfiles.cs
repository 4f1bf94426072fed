/*
 * Stores tool profile geometry per spindle as OpenGL arc and line entities and moves it to and
 * from XML. ToolProfiles keeps six ToolProfile slots indexed by zero-based spindle; its Read and
 * Write walk "Profile" elements and hand each to ToolProfile, which handles the nested "Entity"
 * elements. Spindles are stored one-based in XML and colours as "R;G;B" text. Entity X and Y
 * extents come from bounding boxes after refinement with MU.ChordalError and drive sorting and the
 * origin check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using RalneVo.ClassLibraries;

using RalneVo.OpenGL.v2;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Summary description for ToolProfile.
	/// </summary>
	public class ToolProfile
	{
		private ArrayList _entities = new ArrayList();
		private int _spindle;
		private Color _color;

		public ToolProfile(int spindle, Color color)
		{
			_spindle = spindle;
			_color = color;
		}

		public ArrayList Entities { get { return _entities; } }
		public Color ProfileColor { get { return _color; } set { _color = value; } }

		/// <summary>
		/// Exchange sort by descending top Y: for each pair i&lt;j the bounds are recomputed and
		/// the pair swapped when i's top is lower, so tops 5 then 10 become 10 then 5. On equal
		/// tops, i is swapped behind j unless i is flat (min Y equals max Y), so flat entities end
		/// up ahead of sloped ones at a tie.
		/// </summary>
		public void SortEntities()
		{
			float yMn, yMx, yMnAux, yMxAux;
			int i, j;
			object aux;

			yMn = yMx = yMnAux = yMxAux = 0.0f;

			for (i=0; i<_entities.Count-1; i++)
				for (j=i+1; j<_entities.Count; j++)
				{
					GetYIng((OGLEntity)_entities[i], ref yMx, ref yMn);
					GetYIng((OGLEntity)_entities[j], ref yMxAux, ref yMnAux);
					if (yMx < yMxAux)
					{
						aux = _entities[i];
						_entities[i] = _entities[j];
						_entities[j] = aux;
					}
					else
						if ((yMx == yMxAux) && (yMn != yMx))
					{
						aux = _entities[i];
						_entities[i] = _entities[j];
						_entities[j] = aux;
					}

				}
		}

		/// <summary>
		/// Each entity goes through Duplicate rather than being shared by reference; spindle and
		/// colour carry over.
		/// </summary>
		public ToolProfile Clone()
		{
			ToolProfile tp;
			tp = new ToolProfile(_spindle, _color);
			foreach (OGLEntity e in _entities)
				tp._entities.Add(e.Duplicate());
			return (tp);
		}

		public bool IsEmpty()
		{
			return (_entities.Count == 0);
		}

		/// <summary>
		/// Consumes consecutive Entity elements after the Profile start tag and stops at the first
		/// node that is not an Entity element. Unknown or missing entityType values are skipped.
		/// Arcs get a fixed normal of (0,0,1), as no normal is stored, and every entity takes the
		/// profile colour.
		/// </summary>
		public bool Read(System.Xml.XmlReader reader)
		{
			string entityType;
			double[] normal;
			OGLLine ol;
			OGLArc oArc;
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element) && 
				(reader.Name == "Entity"))
			{
				entityType = reader.GetAttribute("entityType");
				switch (entityType)
				{
					case "ARC":
						normal = new double[3];
						normal[2] = 1;
						oArc = new OGLArc(Conversion.StringToFloat(reader.GetAttribute("xCenter")), 
							Conversion.StringToFloat(reader.GetAttribute("yCenter")),
							Conversion.StringToFloat(reader.GetAttribute("zCenter")),
							Conversion.StringToFloat(reader.GetAttribute("radius")),
							Conversion.StringToFloat(reader.GetAttribute("startAngle")),
							Conversion.StringToFloat(reader.GetAttribute("endAngle")), 
							normal, 
							_color);
						_entities.Add(oArc);
						break;
					case "LINE":
						ol = new OGLLine(Conversion.StringToFloat(reader.GetAttribute("x1")),
							Conversion.StringToFloat(reader.GetAttribute("y1")),
							Conversion.StringToFloat(reader.GetAttribute("z1")),
							Conversion.StringToFloat(reader.GetAttribute("x2")),
							Conversion.StringToFloat(reader.GetAttribute("y2")),
							Conversion.StringToFloat(reader.GetAttribute("z2")),
							_color);
						_entities.Add(ol);
						break;
				}
			}
			return(true);
		}

		/// <summary>
		/// An empty profile writes nothing. Spindle index 0 is written as "1". On an exception the
		/// message is shown and false returned, with elements already emitted left in the writer.
		/// </summary>
		public bool Write(System.Xml.XmlWriter writer)
		{
			OGLArc oArc;
			OGLLine oLine;
			try
			{
				if (!IsEmpty())
				{
					writer.WriteStartElement("Profile");
					writer.WriteAttributeString("spindle", (_spindle+1).ToString());
					writer.WriteAttributeString("color", ColorToString(_color));
					foreach (OGLEntity e in _entities)
					{
						writer.WriteStartElement("Entity");// Write the start tag of item element.	
						// Matched by class name; any other entity type gets an attribute-less
						// Entity element, which Read skips.
						if (e.GetType().Name == "OGLArc")
						{
							oArc = (OGLArc)e;
							writer.WriteAttributeString("entityType", "ARC");
							writer.WriteAttributeString("xCenter", Conversion.FloatToString(oArc.CenterX));
							writer.WriteAttributeString("yCenter", Conversion.FloatToString(oArc.CenterY));
							writer.WriteAttributeString("zCenter", Conversion.FloatToString(oArc.CenterZ));
							writer.WriteAttributeString("radius", Conversion.FloatToString(oArc.Radius));
							writer.WriteAttributeString("startAngle", Conversion.FloatToString(oArc.StartAngle));
							writer.WriteAttributeString("endAngle", Conversion.FloatToString(oArc.EndAngle));
						}
						else if (e.GetType().Name == "OGLLine")
						{
							oLine = (OGLLine)e;
							writer.WriteAttributeString("entityType", "LINE");
							writer.WriteAttributeString("x1", Conversion.FloatToString(oLine.Vertex1[0]));
							writer.WriteAttributeString("y1", Conversion.FloatToString(oLine.Vertex1[1]));
							writer.WriteAttributeString("z1", Conversion.FloatToString(oLine.Vertex1[2]));
							writer.WriteAttributeString("x2", Conversion.FloatToString(oLine.Vertex2[0]));
							writer.WriteAttributeString("y2", Conversion.FloatToString(oLine.Vertex2[1]));
							writer.WriteAttributeString("z2", Conversion.FloatToString(oLine.Vertex2[2]));
						}
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return(false);
			}
			return (true);
		}

		/// <summary>
		/// "255;0;0" gives opaque red; fewer than three parts or non-numeric text throws.
		/// </summary>
		public static Color StringToColor(string s)
		{
			string[] a;

			a = s.Split(new char[] {';'}, 3);
			return (Color.FromArgb(Int32.Parse(a[0]), Int32.Parse(a[1]), Int32.Parse(a[2])));            
		}

		/// <summary>
		/// Alpha is dropped, so a round trip through StringToColor yields an opaque colour.
		/// </summary>
		public static string ColorToString(Color c)
		{
			return (c.R.ToString() + ";" + c.G.ToString() + ";" + c.B.ToString());
		}

		/// <summary>
		/// True when the last entity's bounding-box minimum X and Y lie within 0.0001 of zero, e.g.
		/// XMin 0.00005 and YMin -0.00002 pass. It tests the box corner, not a vertex, and needs at
		/// least one entity, since an empty list indexes -1.
		/// </summary>
		public bool EndPointOrigin()
		{
			float YMax = 0, YMin = 0, XMax = 0, XMin = 0;
			float errouCorr = (float)0.0001;
			int lc = _entities.Count - 1;

			GetYIng((OGLEntity)_entities[lc], ref YMax, ref YMin);
			GetXIng((OGLEntity)_entities[lc], ref XMax, ref XMin);
			return ((XMin > -errouCorr) && (XMin < errouCorr) && (YMin > -errouCorr) && (YMin < 0.0001));
		}

		/// <summary>
		/// Bounds are seeded with an inverted range before BoundingBox fills them; its second and
		/// fifth slots carry the Y minimum and maximum.
		/// </summary>
		private void GetYIng(OGLEntity entity, ref float yMax, ref float yMin)
		{
			float a = 0, b = 0, c = 0;
			float d = 0;

			entity.UpdateRefinement(MU.ChordalError);
			yMin = float.MaxValue;
			yMax = float.MinValue;

			entity.BoundingBox(ref a, ref yMin, ref c, ref d, ref yMax, ref b);
		}

		private void GetXIng(OGLEntity entity, ref float xMax, ref float xMin)
		{
			float a = 0, b = 0, c = 0;
			float d = 0;

			entity.UpdateRefinement(MU.ChordalError);

			xMin = float.MaxValue;
			xMax = float.MinValue;
			entity.BoundingBox(ref xMin, ref a, ref c, ref xMax, ref d, ref b);
		}
	}

	/// <summary>
	/// Summary description for ToolProfiles.
	/// </summary>
	public class ToolProfiles
	{
		internal const int MAX_PROFILES = 6;
		private ToolProfile[] _profiles = new ToolProfile[MAX_PROFILES];

		public ToolProfiles()
		{
		}

		/// <summary>
		/// Reads outside 0..5 return null and writes there are ignored; unset slots are also null.
		/// </summary>
		public ToolProfile this[int profile]
		{
			get 
			{
				return ((profile >= 0) && (profile < MAX_PROFILES))?_profiles[profile]:null;
			}
			set
			{
				if ((profile >= 0) && (profile < MAX_PROFILES))
					_profiles[profile] = value;   
			}
		}

		public ToolProfiles Clone()
		{
			ToolProfiles tps;
			tps = new ToolProfiles();
			for (int i=0; i < _profiles.Length; i++)
			{
				ToolProfile tp = _profiles[i];
				if (tp != null)
					if (!tp.IsEmpty())
						tps[i] = tp.Clone();
			}
			return (tps);
		}

		public bool IsEmpty()
		{
			foreach (ToolProfile tp in _profiles)
				if (tp != null)
					if (!tp.IsEmpty())
						return (false);
			return (true);
		}

		/// <summary>
		/// The one-based spindle attribute picks the slot, so "3" fills index 2, replacing any
		/// profile there; a value outside 1..6 throws, as nothing here catches it. The loop ends at
		/// the first node that is not a Profile element.
		/// </summary>
		public bool Read(System.Xml.XmlReader reader)
		{
			int spindle;
			Color color;
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element) && 
				(reader.Name == "Profile"))
			{
				spindle = Int32.Parse(reader.GetAttribute("spindle")) - 1;
				color = ToolProfile.StringToColor(reader.GetAttribute("color"));
				_profiles[spindle] = new ToolProfile(spindle, color);
				_profiles[spindle].Read(reader);
			}
			return(true);
		}

		public bool Write(XmlWriter writer)
		{
			if (!IsEmpty())
			{
				try
				{
					writer.WriteStartElement("Profiles");
					foreach (ToolProfile tp in _profiles)
						if (tp !=null)
							if (!tp.IsEmpty())
								tp.Write(writer);
					writer.WriteEndElement();
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message);
					return(false);
				}
			}
			return (true);
		}
	}
}
