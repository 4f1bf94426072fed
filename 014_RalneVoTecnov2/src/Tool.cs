/*
 * Holds one tool record: a name-keyed set of fields, a set of profiles, a unit name and an
 * optional photo. It reads the record from XML or binary, writes it back as a ToolData element,
 * clones it and rescales its length and speed values. Static methods build separate XML files
 * describing the tool's shape. One is a parametric revolution object traced from a profile's lines
 * and arcs, or a plain cylinder, each with a fixed appearance block. Others are "structures" files
 * of stacked boxes or cylinders, which GestChildrenBox derives from the same profile segments.
 * WriteRPMInfo emits the RPM limits as complemented integers to a binary stream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Runtime.InteropServices;
using RalneVo.OpenGL.v2;

namespace RalneVo.Tecno.v2
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class Tool
	{
		public const string DESCRIPTION = "description";
		public const string IMAGE = "codBmp";
		/// <summary>
		/// Its value matches the field name that WriteRPMInfo looks for when it picks the tool
		/// number.
		/// </summary>
		public const string ID = "toolID";
		/// <summary>
		/// Kept so Clone can ask it for a fresh Tool that has the same set of fields.
		/// </summary>
		ToolDefinition _definition;
		/// <summary>
		/// Lookups through ContainsField, the indexer and XML Read use the invariant lowercase name
		/// as key, so a field is found only if its key is stored in lowercase.
		/// </summary>
		Dictionary<string, ToolField> _fields;
		ToolProfiles _profiles;
		string _unitName;
		/// <summary>
		/// Null or zero-length means Write emits no ToolPhoto element.
		/// </summary>
		byte[] _toolPhoto;

		/// <summary>
		/// The dictionary reference is stored as given, so the caller and this tool share the same
		/// field objects.
		/// </summary>
		internal Tool(ToolDefinition definition, Dictionary<string, ToolField> fields)
		{
			_definition = definition;
			_fields = fields;
			_profiles = new ToolProfiles();
			_unitName = "";
			_toolPhoto = null;
		}

		public ToolProfiles Profiles
		{
			get{return _profiles;}
			set{_profiles = value;}
		}

		public string UnitName
		{
			get{return _unitName;}
			set{_unitName = value;}
		}

		public Byte[] ToolPhoto
		{
			get{return _toolPhoto;}
			set{_toolPhoto = value;}
		}
		
		/// <summary>
		/// Returns false rather than throwing, so callers can test a name before using the indexer.
		/// </summary>
		public bool ContainsField(string fieldName)
		{
			return _fields.ContainsKey(fieldName.ToLower(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Throws NotSupportedException for an unknown name instead of returning null.
		/// </summary>
		public ToolField this[string fieldName]
		{
			get
			{
				if (_fields.ContainsKey(fieldName.ToLower(CultureInfo.InvariantCulture)) == false)
					throw new NotSupportedException("The field [" + fieldName + "] not exist in record definition");
			
				return _fields[fieldName.ToLower(CultureInfo.InvariantCulture)];
			}
		}

		/// <summary>
		/// Same as the two-argument Read, but any ToolImage that is read is discarded.
		/// </summary>
		public bool Read(XmlReader reader)
		{
			ToolImage images = null;
			return Read(reader, out images);
		}

		/// <summary>
		/// Expects the reader on the tool's own element. It takes UnitName from the attributes and
		/// then scans the following nodes for ToolField, Profiles, ToolPhoto and ToolImage
		/// elements. The first node of any other kind, such as an end tag, ends the scan with true.
		/// A false from any child reader ends it with false. images is the last ToolImage read, or
		/// null if there was none.
		/// </summary>
		public bool Read(XmlReader reader, out ToolImage images)
		{
			images = null;

			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
					switch(reader.Name)
					{
						case "UnitName":
							_unitName = reader.Value;
							break;
					}
				// Moves back from the attributes to the element, so the following Read calls step
				// into its content.
				reader.MoveToElement();
			}
			
			while (reader.Read())
			{
				// A name missing from _fields makes the dictionary indexer throw
				// KeyNotFoundException rather than return false. Each ToolField parses its own
				// text using the type attribute.
				if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "ToolField"))
				{
					//Read property
					if (_fields[reader.GetAttribute("name").ToLower(CultureInfo.InvariantCulture)].Read(reader.GetAttribute("type"), reader.ReadString()) == false) 
						return false;
				}
				// Leemos Profiles correspondientes a la herramientas
				else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Profiles"))
				{
					if (_profiles.Read(reader) == false) 
						return false;
				}
				// Leemos ToolPhoto correspondiente a la herramienta
				else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "ToolPhoto"))
				{
					try
					{
						// ReadString takes the element's text, and the decoded bytes replace any
						// earlier photo.
						_toolPhoto = System.Convert.FromBase64String(reader.ReadString());
					}
					catch (System.ArgumentNullException)
					{
						Console.WriteLine("Base 64 string is null.");
						return false;
					}
					catch (System.FormatException)
					{
						Console.WriteLine("Base 64 string length is not 4 or is not an even multiple of 4.");									
						return false;
					}
				}
				// Leemos ToolImage correspondiente a la herramienta
				else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "ToolImage"))
				{
					// A new ToolImage is created for each ToolImage element, so a later one
					// replaces an earlier one in the out value.
					images = new ToolImage();
					if (images.Read(reader) == false)
						return false;

				}
				else
					return true;
			}
			return true;
		}

		/// <summary>
		/// Reads the fields in the dictionary's enumeration order, so the stream must have been
		/// written in that same order. On an exception the message is shown and false is returned.
		/// Fields read before the failure keep their new values.
		/// </summary>
		public bool Read(BinaryReader br)
		{
			try
			{
				foreach(ToolField field in _fields.Values)
					field.Read(br);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			return true;
		}

		public bool Write(XmlWriter writer)
		{
			return Write(writer, null);
		}
	
		/// <summary>
		/// Writes a ToolData element containing the UnitName attribute (only when it is not empty),
		/// the fields, the profiles, a base64 photo and an optional image, in that order. Any
		/// exception is shown in a message box and turns into false.
		/// </summary>
		public bool Write(XmlWriter writer, ToolImage toolImage)
		{
			try
			{
				writer.WriteStartElement("ToolData");
				// Añadimos la Unit del valor de los datos
				if (_unitName != "")
					writer.WriteAttributeString("UnitName", _unitName);
				foreach(ToolField field in _fields.Values)
				{
					// Compares the exact name, not a lowercased one, so only a field named exactly
					// "notUsed" is left out.
					if(field.Name != "notUsed")
						field.Write(writer);
				}
				_profiles.Write(writer);

				if (_toolPhoto != null && _toolPhoto.Length > 0)
				{
					 writer.WriteStartElement("ToolPhoto");
					 writer.WriteBase64(_toolPhoto, 0, _toolPhoto.Length);
					 writer.WriteEndElement();
				}

				if (toolImage != null)
					toolImage.Write(writer);
			
				writer.WriteEndElement();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);	
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a parametric-object with a revolution-object traced from the profile's entities,
		/// followed by a fixed appearance block, and saves it to fileName. There is no try block,
		/// so exceptions from Save or from the entity casts reach the caller. When no exception
		/// occurs the result is true.
		/// </summary>
		public static bool WriteToTTSXml(string fileName, ToolProfile profile)
		{
			// Se añade un XmlDocument ...
			XmlDocument XmlDoc = new XmlDocument();
			// Se pone la declaración de versión Xml...
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null)); 
			// Se crea el elemento principal
			XmlElement MainChild = XmlDoc.CreateElement("parametric-object");
			XmlDoc.AppendChild(MainChild);
			// Se crea un elemento ...
			XmlElement SecondChild = XmlDoc.CreateElement("revolution-object");	
			// Only the first entity adds an extra leading linear element of height 0. It starts
			// the trace at the top end of that entity.
			bool isFirst = true;
			float height = 0;
			// Carries over between entities, because a horizontal line picks its new width by
			// comparing with the previous one.
			float width = 0;
			float radius = 0;
			// Cada entidad del perfil se añade como un tramo lineal o redondeado
			foreach(OGLEntity entity in profile.Entities)
			{
				// Entities are told apart by runtime type name. Any other entity type adds nothing
				// but still clears isFirst below.
				if(entity.GetType().Name == "OGLLine")
				{
					OGLLine line = (OGLLine)entity;
					if(isFirst)
					{
						XmlElement FirstElement = XmlDoc.CreateElement("linear");
						height = 0;
						// The starting width is the x of the endpoint with the greater y. For a
						// line (5,10)-(3,0) it is 5.
						width = line.Vertex1[1] > line.Vertex2[1] ? line.Vertex1[0] : line.Vertex2[0];
						FirstElement.SetAttribute("height", height.ToString("0.###", CultureInfo.InvariantCulture));
						FirstElement.SetAttribute("width", width.ToString("0.###", CultureInfo.InvariantCulture));
						SecondChild.AppendChild(FirstElement);
					}
					XmlElement LinearElement = XmlDoc.CreateElement("linear");
					// Height is the vertical extent. For a sloped line the width is the x of the
					// lower endpoint, so (5,10)-(3,0) gives height 10 and width 3.
					height = Math.Abs(line.Vertex1[1] - line.Vertex2[1]);
					// A horizontal line has height 0, and its width switches to the endpoint that
					// differs from the previous width. With previous width 3, the line (3,0)-(0,0)
					// gives width 0.
					if(line.Vertex1[1] == line.Vertex2[1])
						width = width == line.Vertex1[0] ? line.Vertex2[0] : line.Vertex1[0];
					else
						width = line.Vertex1[1] < line.Vertex2[1] ? line.Vertex1[0] : line.Vertex2[0];
					LinearElement.SetAttribute("height", height.ToString("0.###", CultureInfo.InvariantCulture));
					LinearElement.SetAttribute("width", width.ToString("0.###", CultureInfo.InvariantCulture));
					SecondChild.AppendChild(LinearElement);
				}
				else if(entity.GetType().Name == "OGLArc")
				{
					OGLArc arc = (OGLArc)entity;
					// Runs before Vertices is read, so the rows used here come from refinement at
					// MU.ChordalError. Only the first and the last rows are used.
					arc.UpdateRefinement(MU.ChordalError);
					int last = arc.Vertices.GetLength(0) - 1;
					if(isFirst)
					{
						XmlElement FirstElement = XmlDoc.CreateElement("linear");
						height = 0;
						width = arc.Vertices[last, 1] > arc.Vertices[0, 1] ? arc.Vertices[last, 0] : arc.Vertices[0, 0];
						FirstElement.SetAttribute("height", height.ToString("0.###", CultureInfo.InvariantCulture));
						FirstElement.SetAttribute("width", width.ToString("0.###", CultureInfo.InvariantCulture));
						SecondChild.AppendChild(FirstElement);
					}
					XmlElement RoundElement = XmlDoc.CreateElement("round");
					// Height and width follow the same rule as for lines, using the first and last
					// vertex rows. The radius is negated when the last row lies below the first.
					// For example, first (2,0) and last (4,3) give height 3, width 2 and a
					// positive radius.
					height = Math.Abs(arc.Vertices[last, 1] - arc.Vertices[0, 1]);
					width = arc.Vertices[last, 1] < arc.Vertices[0, 1] ? arc.Vertices[last, 0] : arc.Vertices[0, 0];
					radius = arc.Radius;
					if(arc.Vertices[last, 1] < arc.Vertices[0, 1])
						radius = -radius;
					RoundElement.SetAttribute("height", height.ToString("0.###", CultureInfo.InvariantCulture));
					RoundElement.SetAttribute("width", width.ToString("0.###", CultureInfo.InvariantCulture));
					RoundElement.SetAttribute("radius", radius.ToString("0.###", CultureInfo.InvariantCulture));
					SecondChild.AppendChild(RoundElement);
				}
				isFirst = false;
			}
			MainChild.AppendChild(SecondChild);
			// Se crea un elemento ...
			XmlElement ThirdChild = XmlDoc.CreateElement("appearance");
			MainChild.AppendChild(ThirdChild);
			//Se crea
			XmlElement FourthChild = XmlDoc.CreateElement("ambientIntensity");
			FourthChild.SetAttribute("value", "0");
			ThirdChild.AppendChild(FourthChild);
			//Se crea
			XmlElement FifthChild = XmlDoc.CreateElement("diffuseColor");
			// Colour bytes are scaled to 0..1 with up to three decimals, so R=128 becomes "0.502"
			// and R=255 becomes "1".
			FifthChild.SetAttribute("r", (profile.ProfileColor.R / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			FifthChild.SetAttribute("g", (profile.ProfileColor.G / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			FifthChild.SetAttribute("b", (profile.ProfileColor.B / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			ThirdChild.AppendChild(FifthChild);
			//Se crea
			XmlElement SixthChild = XmlDoc.CreateElement("emissiveColor");
			SixthChild.SetAttribute("r", "0");
			SixthChild.SetAttribute("g", "0");
			SixthChild.SetAttribute("b", "0");
			ThirdChild.AppendChild(SixthChild);
			//Se crea
			XmlElement SevenChild = XmlDoc.CreateElement("shininess");
			SevenChild.SetAttribute("value", "0.12");
			ThirdChild.AppendChild(SevenChild);
			//Se crea
			XmlElement EightChild = XmlDoc.CreateElement("specularColor");
			EightChild.SetAttribute("r", "0.78");
			EightChild.SetAttribute("g", "0.69");
			EightChild.SetAttribute("b", "0.4");
			ThirdChild.AppendChild(EightChild);
			//Se crea
			XmlElement NinthChild = XmlDoc.CreateElement("transparency");
			NinthChild.SetAttribute("value", "0");
			ThirdChild.AppendChild(NinthChild);

			// Save creates or overwrites the file.
			XmlDoc.Save(fileName);
			return true;
		}

		/// <summary>
		/// Writes a cylinder with the full length as height and half the diameter as radius. Length
		/// 50 and diameter 10 give height 50 and radius 5. The appearance block matches the profile
		/// overload.
		/// </summary>
		public static bool WriteToTTSXml(string fileName, double length, double diameter, Color toolColor)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null)); 
			XmlElement MainChild = XmlDoc.CreateElement("parametric-object");
			XmlDoc.AppendChild(MainChild);
			XmlElement SecondChild = XmlDoc.CreateElement("cylinder");
			SecondChild.SetAttribute("height", length.ToString("0.###", CultureInfo.InvariantCulture));
			SecondChild.SetAttribute("radius", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			MainChild.AppendChild(SecondChild);
			// Se crea un elemento ...
			XmlElement ThirdChild = XmlDoc.CreateElement("appearance");
			MainChild.AppendChild(ThirdChild);
			//Se crea
			XmlElement FourthChild = XmlDoc.CreateElement("ambientIntensity");
			FourthChild.SetAttribute("value", "0");
			ThirdChild.AppendChild(FourthChild);
			//Se crea
			XmlElement FifthChild = XmlDoc.CreateElement("diffuseColor");
			FifthChild.SetAttribute("r", (toolColor.R / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			FifthChild.SetAttribute("g", (toolColor.G / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			FifthChild.SetAttribute("b", (toolColor.B / 255f).ToString("0.###", CultureInfo.InvariantCulture));
			ThirdChild.AppendChild(FifthChild);
			//Se crea
			XmlElement SixthChild = XmlDoc.CreateElement("emissiveColor");
			SixthChild.SetAttribute("r", "0");
			SixthChild.SetAttribute("g", "0");
			SixthChild.SetAttribute("b", "0");
			ThirdChild.AppendChild(SixthChild);
			//Se crea
			XmlElement SevenChild = XmlDoc.CreateElement("shininess");
			SevenChild.SetAttribute("value", "0.12");
			ThirdChild.AppendChild(SevenChild);
			//Se crea
			XmlElement EightChild = XmlDoc.CreateElement("specularColor");
			EightChild.SetAttribute("r", "0.78");
			EightChild.SetAttribute("g", "0.69");
			EightChild.SetAttribute("b", "0.4");
			ThirdChild.AppendChild(EightChild);
			//Se crea
			XmlElement NinthChild = XmlDoc.CreateElement("transparency");
			NinthChild.SetAttribute("value", "0");
			ThirdChild.AppendChild(NinthChild);
			XmlDoc.Save(fileName);			
			return true;
		}

		/// <summary>
		/// Writes a "structures" document with one box whose x and y are half the diameter and
		/// whose z is half the length. Length 50 and diameter 10 give 5, 5 and 25. The transform's
		/// last number is also length/2, here 25, and its other eleven numbers are fixed.
		/// </summary>
		[ComVisible(false)]
		public static bool WriteBOXToTTSCsx(string csxName, string idName, double length, double diameter, ToolProfile profile)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes")); 
			XmlElement MainElement = XmlDoc.CreateElement("structures");
			XmlDoc.AppendChild(MainElement);
			XmlElement BoxElement = XmlDoc.CreateElement("box");
			BoxElement.SetAttribute("x", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("y", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("z", (length / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("id", idName);
			MainElement.AppendChild(BoxElement);
			XmlElement TranformElement = XmlDoc.CreateElement("transform");
			TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (length / 2).ToString("0.###", CultureInfo.InvariantCulture);
			BoxElement.AppendChild(TranformElement);
			// Child shapes are added only for a non-null, non-empty profile. false asks
			// GestChildrenBox for boxes.
			if(profile != null && !profile.IsEmpty())
			{
				XmlElement ChildrenElement = XmlDoc.CreateElement("children");
				BoxElement.AppendChild(ChildrenElement);
				GestChildrenBox(profile, XmlDoc, ChildrenElement, length, idName, false);
			}
			XmlDoc.Save(csxName);
			return true;
		}

		/// <summary>
		/// Same document as the profile overload, but it never has a children element.
		/// </summary>
		public static bool WriteBOXToTTSCsx(string csxName, string idName, double length, double diameter)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes")); 
			XmlElement MainElement = XmlDoc.CreateElement("structures");
			XmlDoc.AppendChild(MainElement);
			XmlElement BoxElement = XmlDoc.CreateElement("box");
			BoxElement.SetAttribute("x", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("y", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("z", (length / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("id", idName);
			MainElement.AppendChild(BoxElement);
			XmlElement TranformElement = XmlDoc.CreateElement("transform");
			TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (length / 2).ToString("0.###", CultureInfo.InvariantCulture);
			BoxElement.AppendChild(TranformElement);
			XmlDoc.Save(csxName);
			return true;
		}

		/// <summary>
		/// Like the box writer, but the root shape is a cylinder. Its radius is diameter/2 and its
		/// height is length/2, not the full length as in WriteToTTSXml.
		/// </summary>
		[ComVisible(false)]
		public static bool WriteCylinderToTTSCsx(string csxName, string idName, double length, double diameter, ToolProfile profile)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes")); 
			XmlElement MainElement = XmlDoc.CreateElement("structures");
			XmlDoc.AppendChild(MainElement);
			XmlElement BoxElement = XmlDoc.CreateElement("cylinder");
			BoxElement.SetAttribute("radius", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("height", (length / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("id", idName);
			MainElement.AppendChild(BoxElement);
			XmlElement TranformElement = XmlDoc.CreateElement("transform");
			TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (length / 2).ToString("0.###", CultureInfo.InvariantCulture);
			BoxElement.AppendChild(TranformElement);
			if(profile != null && !profile.IsEmpty())
			{
				XmlElement ChildrenElement = XmlDoc.CreateElement("children");
				BoxElement.AppendChild(ChildrenElement);
				// true asks GestChildrenBox for cylinder children.
				GestChildrenBox(profile, XmlDoc, ChildrenElement, length, idName, true);
			}
			XmlDoc.Save(csxName);
			return true;
		}

		/// <summary>
		/// Same as the profile overload, without children.
		/// </summary>
		public static bool WriteCylinderToTTSCsx(string csxName, string idName, double length, double diameter)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes")); 
			XmlElement MainElement = XmlDoc.CreateElement("structures");
			XmlDoc.AppendChild(MainElement);
			XmlElement BoxElement = XmlDoc.CreateElement("cylinder");
			BoxElement.SetAttribute("radius", (diameter / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("height", (length / 2).ToString("0.###", CultureInfo.InvariantCulture));
			BoxElement.SetAttribute("id", idName);
			MainElement.AppendChild(BoxElement);
			XmlElement TranformElement = XmlDoc.CreateElement("transform");
			TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (length / 2).ToString("0.###", CultureInfo.InvariantCulture);
			BoxElement.AppendChild(TranformElement);
			XmlDoc.Save(csxName);
			return true;
		}

		/// <summary>
		/// Gets a fresh tool from the definition and copies each field into it. For array fields,
		/// the elements are copied into the new tool's own array, up to that array's length. Other
		/// values are assigned directly, so reference-type values end up shared. Profiles are
		/// cloned through their own Clone, and the photo gets a new byte array.
		/// </summary>
		public Tool Clone()
		{
			Tool newTool = _definition.NewTool();
			foreach (ToolField field in _fields.Values)
			{
				if (field.Type.IsArray == true)
					for (int i = 0; i < ((Array)newTool[field.Name].Value).Length; i++)
						((Array)newTool[field.Name].Value).SetValue(((Array)this[field.Name].Value).GetValue(i), i);
				else 
					newTool[field.Name].Value = this[field.Name].Value;
			}
			newTool._profiles = this._profiles.Clone();
			newTool._unitName = this._unitName;
			newTool._toolPhoto = this._toolPhoto == null ? null : (byte[])this._toolPhoto.Clone();
			return newTool;
		}
		/// <summary>
		/// With Write set, values of length-meaning fields are multiplied by Globals.ConvVal;
		/// otherwise they are divided. Speed-meaning fields use a multiply-by-0.06 pair and its
		/// inverse. Only double, double[], float and float[] values are changed; other types are
		/// left as they are. Arrays are changed in place.
		/// </summary>
		internal void ConvertMeasureUnit(bool Write)
		{
			Type valueType;
			foreach (ToolField field in _fields.Values)
			{
				valueType = field.Value.GetType();
				// Tiene un campo o parámetro con unidades de longitud...
				if (field.Meaning.Equals(Const.MEAN_L)) 
				{
					// Tiene un valor Double...
					switch(valueType.FullName) 
					{
						case "System.Double":
							// With ConvVal 2, a length of 10 becomes 20 when writing and 5 when
							// reading. The result is rounded to Const.DEC_FOR_ROUND_LEN decimals.
							field.Value = Write ? Math.Round((double)field.Value * Globals.ConvVal, Const.DEC_FOR_ROUND_LEN) : Math.Round((double)field.Value / Globals.ConvVal, Const.DEC_FOR_ROUND_LEN);
							break;
						case "System.Double[]":
							double [] doubleValue =	(double [])field.Value;
							for (int i = 0; i <= doubleValue.GetUpperBound(0); i++)
							{
								doubleValue[i] = Write ? Math.Round(doubleValue[i] * Globals.ConvVal, Const.DEC_FOR_ROUND_LEN) : Math.Round(doubleValue[i] / Globals.ConvVal, Const.DEC_FOR_ROUND_LEN);
								((double[])field.Value)[i] = doubleValue[i];
							}
							break;
						case "System.Single":
							field.Value = (Single)(Write ? Math.Round((Double)(Single)field.Value * Globals.ConvVal, Const.DEC_FOR_ROUND_LEN) : Math.Round((Double)(Single)field.Value / Globals.ConvVal, Const.DEC_FOR_ROUND_LEN));
							break;
						case "System.Single[]":
							Single [] singleValue =	(Single [])field.Value;
							for (int i = 0; i <= singleValue.GetUpperBound(0); i++)
							{
								singleValue[i] = 
									(Write ? 
									(Single)Math.Round((Double)(singleValue[i] * (Single)Globals.ConvVal), Const.DEC_FOR_ROUND_LEN) :
									(Single)Math.Round((Double)(singleValue[i] / (Single)Globals.ConvVal), Const.DEC_FOR_ROUND_LEN));
								((Single[])field.Value)[i] = singleValue[i];
							}
							break;
					}
				}
				else if (field.Meaning.Equals(Const.MEAN_S))
				{
					// Unlike length fields, speed fields are left untouched when ConvVal equals
					// Const.NO_CONV.
					if (Globals.ConvVal != Const.NO_CONV) // Si es diferente convertimos a mm y si es 1 no hay que aplicar conversión...
					{
						// Tiene un valor Double...
						switch(valueType.FullName) 
						{
							case "System.Double":
								// The two directions are inverses because 0.06 equals 60/1000.
								// With ConvVal 2, 100 becomes 12 when writing, and 12 becomes
								// 12*1000/120 = 100 when reading.
								field.Value = Write ? Math.Round((double)field.Value * Globals.ConvVal * 0.06, Const.DEC_FOR_ROUND_VEL) : Math.Round((double)field.Value * (1000 / (60 * Globals.ConvVal)), Const.DEC_FOR_ROUND_VEL);
								break;
							case "System.Double[]":
								double [] doubleValue =	(double [])field.Value;
								for (int i = 0; i <= doubleValue.GetUpperBound(0); i++)
								{
									doubleValue[i] = Write ? Math.Round(doubleValue[i] * Globals.ConvVal * 0.06, Const.DEC_FOR_ROUND_VEL) : Math.Round(doubleValue[i] * (1000 / (60 * Globals.ConvVal)), Const.DEC_FOR_ROUND_VEL);
									((double[])field.Value)[i] = doubleValue[i];
								}
								break;
							case "System.Single":
								field.Value = (Single)(Write ? Math.Round((Double)((Single)field.Value * (Single)Globals.ConvVal * 0.06f), Const.DEC_FOR_ROUND_VEL) : Math.Round((Double)((Single)field.Value * (1000 / (60 * (Single)Globals.ConvVal))), Const.DEC_FOR_ROUND_VEL));
								break;
							case "System.Single[]":
								Single [] singleValue =	(Single [])field.Value;
								for (int i = 0; i <= singleValue.GetUpperBound(0); i++)
								{
									singleValue[i] = 
										(Write ? 
										(Single)Math.Round((Double)(singleValue[i] * (Single)Globals.ConvVal * 0.06f), Const.DEC_FOR_ROUND_VEL) :
										(Single)Math.Round((Double)(singleValue[i] * (1000 / (60 * (Single)Globals.ConvVal))), Const.DEC_FOR_ROUND_VEL));
									((Single[])field.Value)[i] = singleValue[i];
								}
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Only Int32 fields with the exact names minRPM, maxRPM, defaultRPM and toolID are used.
		/// If toolID is missing or zero, nothing is written. Otherwise the record is 32 bytes: four
		/// complemented ints, two zero ints and two zero doubles.
		/// </summary>
		internal void WriteRPMInfo(System.IO.BinaryWriter bw)
		{
			double zero = 0;
			int nullInt = 0;
			int tool = 0;
			int maxRPMvalue = 0;
			int minRPMvalue = 0;
			int defaultRPMvalue = 0;
			
			foreach(ToolField field in _fields.Values)
				if (field.Type.FullName == "System.Int32") // Sólo se admiten valores enteros...
					switch(field.Name)
					{
						case "minRPM" : 
							minRPMvalue = (int)field.Value;
							break;
						case "maxRPM" : 
							maxRPMvalue = (int)field.Value;
							break;
						case "defaultRPM" : 
							defaultRPMvalue = (int)field.Value;
							break;
						case "toolID" : 
							tool = (int)field.Value;
							break;
					}
			if (tool == 0)
				return;
			
			// Bitwise complement stores ~x = -x-1, so tool 7 is written as -8 and 0 as -1.
			bw.Write(~tool);
            bw.Write(~minRPMvalue);
			bw.Write(~maxRPMvalue);
			bw.Write(~defaultRPMvalue);

			bw.Write(nullInt); // nullInt 
			bw.Write(nullInt); // nullInt
			bw.Write(zero);	// zero
			bw.Write(zero);	// zero
		}

		/// <summary>
		/// Turns each profile line, and each pair of neighbouring arc vertex rows, into a segment
		/// holding twice its larger x and its vertical extent. The segments are then emitted from
		/// last to first as stacked boxes or cylinders. Each is centred at lTool minus the heights
		/// already passed minus half its own height. With lTool 50 and a last segment of height 10,
		/// the centre is 45. A next segment of height 4 is centred at 50-10-2 = 38.
		/// </summary>
		private static void GestChildrenBox(ToolProfile Profile, XmlDocument XmlDoc, XmlElement Children, double lTool, string idName, bool UseCylinderShape)
		{
			float initY = 0;
			float initX = 0;
			float finY = 0;
			float finX = 0;
			double modX, modY, totalH = 0;
			// Always equals Ldr.Count - 1 after each Add, and is used to index the list just
			// added.
			int nLdr = -1;
			List<List<double>> Ldr = new List<List<double>>();
			foreach(OGLEntity entity in Profile.Entities)
			{
				if(entity.GetType().Name == "OGLLine")
				{
					OGLLine line = (OGLLine)entity;
					initX = line.Vertex1[0];
					initY = line.Vertex1[1];
					finX = line.Vertex2[0];
					finY = line.Vertex2[1];
					// For the line (3,0)-(5,10), modX is 10 and modY is 10. Halved later, that
					// gives a child of radius or half-width 5 and half-height 5.
					modX = initX >= finX ? (initX * 2) : (finX * 2);
					modY = Math.Abs(finY - initY);
					Ldr.Add(new List<double>());
					nLdr++;
					Ldr[nLdr].Add(modX);
					Ldr[nLdr].Add(modY);

					
				}
				else if(entity.GetType().Name == "OGLArc")
				{
					OGLArc arc = (OGLArc)entity;
					// An arc with n vertex rows gives n-1 segments. Unlike WriteToTTSXml, no
					// refinement update happens here, so the current Vertices are used.
					for(int j = 0; j <= arc.Vertices.GetUpperBound(0) - 1;j++)
					{
						initX = arc.Vertices[j, 0];
						initY = arc.Vertices[j, 1];
						finX = arc.Vertices[j + 1, 0];
						finY = arc.Vertices[j + 1, 1];
						modX = initX >= finX ? (initX * 2) : (finX * 2);
						modY = Math.Abs(finY - initY);
						Ldr.Add(new List<double>());
						nLdr++;
						Ldr[nLdr].Add(modX);
						Ldr[nLdr].Add(modY);
					}
				}
			}
			if (UseCylinderShape)
			{
				for(int i = Ldr.Count - 1; i >= 0;i--)
				{
					// Segments with zero width or zero height produce no element, but their height
					// is still added to totalH below, so the later positions stay aligned.
					if (Ldr[i][0] > 0 && Ldr[i][1]> 0)
					{
						XmlElement ChildElement = XmlDoc.CreateElement("cylinder");
						// As in the root cylinder, radius and height are half of the stored
						// values.
						ChildElement.SetAttribute("radius", (Ldr[i][0] / 2).ToString("0.###", CultureInfo.InvariantCulture));
						ChildElement.SetAttribute("height", (Ldr[i][1] / 2).ToString("0.###", CultureInfo.InvariantCulture));
						ChildElement.SetAttribute("id", idName);
						Children.AppendChild(ChildElement);
						XmlElement TranformElement = XmlDoc.CreateElement("transform");
						TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (lTool - totalH - Ldr[i][1] / 2).ToString("0.###", CultureInfo.InvariantCulture);
						ChildElement.AppendChild(TranformElement);
					}
					totalH += Ldr[i][1];
				}
			}
			else
			{
				for(int i = Ldr.Count - 1; i >= 0;i--)
				{
					if (Ldr[i][0] > 0 && Ldr[i][1]> 0)
					{
						XmlElement ChildElement = XmlDoc.CreateElement("box");
						// Box children use the same halving: x and y are half of modX, and z is
						// half of modY.
						ChildElement.SetAttribute("x", (Ldr[i][0] / 2).ToString("0.###", CultureInfo.InvariantCulture));
						ChildElement.SetAttribute("y", (Ldr[i][0] / 2).ToString("0.###", CultureInfo.InvariantCulture));
						ChildElement.SetAttribute("z", (Ldr[i][1] / 2).ToString("0.###", CultureInfo.InvariantCulture));
						ChildElement.SetAttribute("id", idName);
						Children.AppendChild(ChildElement);
						XmlElement TranformElement = XmlDoc.CreateElement("transform");
						TranformElement.InnerText = "1.0 0.0 0.0 0.0 0.0 1.0 0.0 0.0 0.0 0.0 1.0 " + (lTool - totalH - Ldr[i][1] / 2).ToString("0.###", CultureInfo.InvariantCulture);
						ChildElement.AppendChild(TranformElement);
					}
					totalH += Ldr[i][1];
				}
			}
		}
	}
}
