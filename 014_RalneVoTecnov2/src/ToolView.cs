/*
 * A Windows Forms control for editing one tool record in a property grid whose layout comes from
 * an XML description. Init loads the XML, the two message tables and the image collection, unless
 * they were supplied first, and builds the lookup tables from the XML. ShowTool uses the tool's
 * key fields to pick a matching tool node and turns that node's items and groups into properties,
 * recording which tool field each property ID edits. GetToolData writes those properties, fixed
 * assignments, image key, profiles, photo and unit back into a Tool. ValidateData runs before
 * ClickOk is raised, and it needs a successful ShowTool first because it reads toolNode and
 * fieldAssignments.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using RalneVo.Controls;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Summary description for ToolView.
	/// </summary>
	public class ToolView : System.Windows.Forms.UserControl
	{
		#region Private structures
		/// <summary>
		/// Holds the raw min and max attribute strings of one item, stored in limits under the
		/// property ID; either one stays null when its attribute is absent.
		/// </summary>
		private struct MaxMin
		{
			public object min;
			public object max;
		}
		/// <summary>
		/// Links a property-list ID to a Tool field and, for array fields, the element index;
		/// arrayIndex is -1 for plain fields.
		/// </summary>
		private struct FieldIdAssign
		{
			public int id;
			public string fieldName;
			public int arrayIndex;
		}
		/// <summary>
		/// Read and write password levels parsed from an item node; used only inside
		/// AssignProperties.
		/// </summary>
		private struct FieldPswLevel
		{
			public int writePswLevel;
			public int readPswLevel;
		}
		/// <summary>
		/// A value that GetToolData writes into a tool field as it stands, taken from a key field's
		/// current value or from an assign node.
		/// </summary>
		private struct DefaultFieldAssign
		{
			public string fieldName;
			public string defaultValue;
		}
		#endregion

		#region Constant private fields
		/// <summary>
		/// Appended straight to the temp directory string, so the leading backslash supplies the
		/// separator.
		/// </summary>
		private const string IMG_FILE_TMP = @"\NewFormatImmage.jpg";
		private const string TOOLVIEW_FILENAME = "ToolTecno.xml";
		private const string TOOLS_LANG_FILENAME = "ToolTecno.xmlng";
		private const string LANG_FILENAME = "Tecno";
		private const int ID_TOOL_LENGTH = 2;
		private const int ID_TOOL_COLLDIAM = 4;
		#endregion

		#region Private fields
		/// <summary>
		/// Can be supplied through XmlTecno before Init; otherwise Init loads ToolTecno.xml from
		/// the Tecno directory.
		/// </summary>
		private XmlDocument xdoc;
		/// <summary>
		/// Tool node chosen by the last ShowTool; ValidateData reads its key children.
		/// </summary>
		private XmlNode toolNode;	
		private System.Windows.Forms.PictureBox imgHelp;
		private System.Windows.Forms.Button btnCanc;
		private System.Windows.Forms.Button btnOk;
		private RalneVo.Controls.PropertyList propList;
		private System.Windows.Forms.GroupBox grpToolImage;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button btnChangeImage;
		private System.Windows.Forms.PictureBox imgTool;
		/// <summary>
		/// Field name mapped to a table from raw value to symbolic name, built from fielddef
		/// children and used by SubstituteString.
		/// </summary>
		private Hashtable	definitions;
		/// <summary>
		/// Message name mapped to the numeric ID that toolsLang.GetMessage expects.
		/// </summary>
		private Hashtable	messages;
		/// <summary>
		/// Property ID mapped to MaxMin; cleared on every ShowTool.
		/// </summary>
		private Hashtable	limits;
		private System.ComponentModel.Container components = null;
		private RalneVo.ClassLibraries.PrinefenLanguage lang;
		private RalneVo.ClassLibraries.PrinefenLanguage toolsLang;
		private DBTools		tools;
		private ToolImageCollection images;
		private string		imgKey;
		/// <summary>
		/// Set only when the profile dialog closes with OK; GetToolData copies _changedProfiles
		/// into the tool only when this is true.
		/// </summary>
		private bool		_changeProfile;
		private ToolProfiles _changedProfiles;
		private Button btnToolProfile;
		private Button btnToolUnit;
        /// <summary>
        /// Encoded image bytes of the photo being shown; _changeToolPhoto decides whether
        /// GetToolData writes them back.
        /// </summary>
        private byte[]      _toolPhoto;
		private bool		_changeToolPhoto;
		private int			_passwordLevel;
		private PictureBox picTool;
		private Button btnChangePhoto;
		private OpenFileDialog openDlg;
		private Tool		showingTool;
		/// <summary>
		/// Copied from the tool in ShowTool, replaced by the unit dialog, and always written back
		/// by GetToolData.
		/// </summary>
		string _unitName="";
		
		// rpm safety info backup
		private bool _bRpmSafety = false;
		private DBTools.ToolRpmInfo _rpmInfoBackupped;
		public DBTools.ToolRpmInfo RpmInfoBackupped
		{
			get { return _rpmInfoBackupped; }
			set { _rpmInfoBackupped = value; }
		}
		#endregion

		#region Private Collection Variables
		/// <summary>
		/// Fields whose fielddef has key="1"; their values choose the tool node and the help image.
		/// </summary>
		private StringCollection	keys;
		/// <summary>
		/// One FieldIdAssign per created property, in creation order.
		/// </summary>
		private ArrayList			fieldAssignments;
		private ArrayList			defaultAssignments;
		#endregion

		#region Events
		public delegate void ClickOkHandler(object sender, System.EventArgs e);
		public delegate void ClickCancelHandler(object sender, System.EventArgs e);
		public delegate void ClickChangeImageHandler(object sender, System.EventArgs e);
		#endregion

		public ToolView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The license check runs only at design time.
			if (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime)
				PrinefenLicense.Validate("RalneVo.Tecno.v2");

			definitions = new Hashtable();
			messages = new Hashtable();
			limits = new Hashtable();
			keys = new StringCollection();
			fieldAssignments = new ArrayList();
			defaultAssignments = new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Has to be set before ShowTool for the RPM values to be captured.
		/// </summary>
		public bool IsRpmSafety
		{
			set { _bRpmSafety = value; }
			get { return _bRpmSafety; }
		}

		#region Browsable(false) properties
		[Browsable(false)]
		public XmlDocument XmlTecno
		{
			set { xdoc = value; }
			get { return xdoc; }
		}
		[Browsable(false)]
		public int PasswordLevel
		{
			set { _passwordLevel = value; }
			get { return _passwordLevel; }
		}
		[Browsable(false)]
		public RalneVo.ClassLibraries.PrinefenLanguage Language
		{
			set { toolsLang = value; }
		}
		[Browsable(false)]
		public DBTools Tools
		{
			set { tools = value; }
			get { return tools; }
		}
		[Browsable(false)]
		public ToolImageCollection ToolImages
		{
			set { images = value; }
			get { return images; }
		}
		[Browsable(false)]
		public string ImageKey
		{
			// The icon changes only when the key exists in images; an unknown key leaves the
			// previous icon shown.
			set
			{
				imgKey = value;
				if (images != null && images.Contains(imgKey))
				{
					imgTool.Image = (Image)images[imgKey].Icon;
				}
			}
			get
			{
				return imgKey;
			}
		}
        [Browsable(false)]
        public byte[] ToolPhoto
		{
			// Decodes the bytes and stretches them when either side is larger than picTool: a
			// 300x200 image in the 270x270 box stretches, a 200x200 one is shown at normal size.
			// Null or empty clears the picture. Every assignment sets the changed flag, so callers
			// that only load a photo reset it afterwards.
			set
			{
				_toolPhoto = value;
				if (_toolPhoto != null && _toolPhoto.Length > 0)
				{
					Image tmp = Image.FromStream(new MemoryStream(_toolPhoto));
					if (tmp.Size.Width > picTool.Size.Width || tmp.Size.Height > picTool.Size.Height)
						picTool.SizeMode = PictureBoxSizeMode.StretchImage;
					else
						picTool.SizeMode = PictureBoxSizeMode.Normal;
					picTool.Image = tmp;
				}
				else
				{
					picTool.Image = null;
				}
				_changeToolPhoto = true;
			}
            get { return _toolPhoto; }
		}
		#endregion

		/// <summary>
		/// Switches only the buttons, the photo box and property editing rather than the whole
		/// control. Nothing happens when the value equals btnOk's current state, and the getter
		/// returns that state. An editable list gets a beige background and its first item
		/// selected.
		/// </summary>
		public bool Enabled
		{
			set
			{
				if (btnOk.Enabled != value)
				{
					btnOk.Enabled = value;
					btnCanc.Enabled = value;
					btnChangeImage.Enabled = value;
					btnChangePhoto.Enabled = value;
					btnToolProfile.Enabled = value;
					btnToolUnit.Enabled = value;
					picTool.Enabled = value;
					propList.BeginUpdate();
					propList.Editable = value;
					if (value)
					{
						if (propList.FirstItem != null)
							propList.FirstItem.Selected = true;
						propList.BackColor = Color.Beige;
						propList.PropertyBackColor = Color.Beige;
					}
					else
					{
						propList.ResetBackColor();
						propList.ResetPropertyBackColor();
					}
					propList.EndUpdate();
				}
			}
			get { return btnOk.Enabled; }
		}

		/// <summary>
		/// Initializes the propertylist and all hashtables.
		/// </summary>
		public void Init()
		{
			// Each resource is created only when it was not supplied beforehand, so setters such
			// as XmlTecno, Language and ToolImages have to run before Init to take effect.
			if (xdoc == null)
			{
				xdoc = new XmlDocument();
				xdoc.Load(PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLVIEW_FILENAME);
			}

			if (toolsLang == null)
			{
				toolsLang = new PrinefenLanguage();
				toolsLang.OpenRead(PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLS_LANG_FILENAME);
				Language = toolsLang;
			}

			if (lang == null)
			{
				lang = new PrinefenLanguage();
				lang.OpenRead(LANG_FILENAME);

				// Applied only when lang is first created here.
				lang.ApplyMessagesToControl(this);
			}
			
			if (images == null)
			{
				images = new ToolImageCollection();
				images.DBTool = tools;
				images.LoadFile();
			}

			// Hashtable.Add throws on a duplicate key, so message names and fielddef field names
			// must be unique in the XML.
			messages.Clear();
			foreach(XmlNode n in xdoc.SelectNodes("/tecno/msgdef/message"))
				messages.Add(n.Attributes["name"].Value, int.Parse(n.Attributes["id"].Value));
			definitions.Clear();
			// Only child nodes that have attributes become value-to-name pairs. Every fielddef
			// needs field and key attributes.
			foreach(XmlNode n in xdoc.SelectNodes("/tecno/tooldef/fielddef"))
			{
				Hashtable h = new Hashtable();
				foreach(XmlNode c in n.ChildNodes)
					if (c.Attributes != null)
						h.Add(c.Attributes["value"].Value,
							c.Attributes["name"].Value);
				definitions.Add(n.Attributes["field"].Value, h);
				if (n.Attributes["key"].Value == "1")
					keys.Add(n.Attributes["field"].Value);
			}
		}

		/// <summary>
		/// Shows the tool without applying defValue attributes.
		/// </summary>
		public bool ShowTool(Tool t)
		{
			return ShowTool(t,false);
		}
		/// <summary>
		/// Returns false only when no tool node matches the tool's keys. A null tool clears the
		/// view and returns true.
		/// </summary>
		public bool ShowTool(Tool t,bool LoadDefault)
		{
			showingTool = t;
			fieldAssignments.Clear();
			defaultAssignments.Clear();
			limits.Clear();
			// Set on the field, not through ImageKey, so no icon lookup happens while resetting.
			imgKey = "";

			imgTool.Image = null;
			imgHelp.Image = null;
			picTool.Image = null;
			_toolPhoto = null;
			_changeToolPhoto = false;

			// A fresh backup on every call, so values from the previously shown tool never carry
			// over.
			_rpmInfoBackupped = new DBTools.ToolRpmInfo();
			
			if (t != null)
			{
				_changedProfiles = t.Profiles;
				_changeProfile = false;

				_unitName = t.UnitName;

				// Goes through the property setter so the photo gets decoded and shown; the flag
				// is cleared after it because loading is not a user change.
				ToolPhoto = t.ToolPhoto;
				_changeToolPhoto = false;

				string condition = "";
				string imageName = "\\UTE\\UTE";
				// For key fields A=1 and B=3, where definitions map A's 1 to "mill", this yields
				// the condition "@A='mill' and @B='3' and " and the image name \UTE\UTE_1_3. Each
				// key value is also kept as a default assignment, so GetToolData writes it back
				// unchanged.
				foreach(string s in keys)
				{
					DefaultFieldAssign a;
					a.fieldName = s;
					a.defaultValue = t[s].Value.ToString();
					defaultAssignments.Add(a);

					condition += "@" + s + "='" + SubstituteString(s, t[s].Value.ToString()) + "' and ";
					imageName +=  "_" + t[s].Value.ToString();
				}
				// Leggo il nome dell'immagine d'aiuto
				imageName +=  ".JPG";
				// prima provo a caricarla dalla collection quò
				Image img = Utility.GetTecnoImage(imageName);
				// When the image is not found, a bitmap with the expected path drawn in red is
				// shown in its place.
				if (img != null)
				{
					imgHelp.Image = img;
				}
				else
				{
					// -- non ho riscontrato l'immagine nella collection vado di FilesystemMode
					Bitmap bitmap = new Bitmap(imgHelp.Width, imgHelp.Height);
					Graphics g;
					g = System.Drawing.Graphics.FromImage(bitmap);
					g.Clear(imgHelp.BackColor);
					imageName = PrinefenIni.GetDirSystem() + @"\tecno\img" + imageName;
					// This handles a missing image file
					using (SolidBrush brush = new SolidBrush(Color.Red))
						g.DrawString("Image not found:\n" + imageName, this.Font, brush, 10, 10);
					g.Dispose();
					imgHelp.Image = (Image)bitmap;				
				}
				// The tool's codBmp value, trimmed, becomes the image key even when the collection
				// lacks it.
				if (images != null)
				{
					imgKey = t["codBmp"].Value.ToString().Trim();
					if (images.Contains(imgKey))
					{
						imgTool.Image = (Image)images[imgKey].Icon;
					}
				}
				// Cuts the trailing "and " (four characters). At least one key field is needed:
				// with none, the condition is empty and Substring throws.
				condition = condition.Substring(0, condition.Length - 4);
				toolNode = xdoc.SelectSingleNode("/tecno/toolview/tool[" + condition + "]");
				if (toolNode != null)
				{
					propList.BeginUpdate();
					propList.Clear();
					propList.PasswordLevel = _passwordLevel;
					
					// One counter serves top-level and grouped items, so IDs are unique across the
					// list and match fieldAssignments.
					int id = 0;
					foreach(XmlNode n in toolNode.ChildNodes)
					{
						string name;
						RalneVo.Controls.PropertyType type;
						RalneVo.Controls.PropertyEdit edit;
						object val;
						FieldIdAssign fieldId;

						if (n.Name == "item")
						{
							BuildItem(n, t, out name, out type, out edit, out val, out fieldId);
							
							// BuildItem leaves id at 0; the real ID is set here.
							fieldId.id = id;
							Property prop = propList.CreateProperty(id++, name, type, edit);
							prop.Value = val;
							// Runs after Value is set because the combo conversion reads p.Value
							// and a defValue replaces it.
							AssignProperties(n, prop, LoadDefault);
							fieldAssignments.Add(fieldId);

							// Backup Safety RPM Info
							if(_bRpmSafety)
								BackUpSafetyInfo(fieldId, val, name);
						}
						else if (n.Name == "group")
						{
							BuildGroup(n, out name);
							Category cat = propList.CreateCategory(name);

							// Every child of a group is built as an item.
							foreach(XmlNode n2 in n.ChildNodes)
							{
								BuildItem(n2, t, out name, out type, out edit, out val, out fieldId);

								fieldId.id = id;
								Property prop = cat.CreateProperty(id++, name, type, edit);
								prop.Value = val;
								AssignProperties(n2, prop, LoadDefault);
								fieldAssignments.Add(fieldId);

								// Backup Safety RPM Info
								if(_bRpmSafety)
									BackUpSafetyInfo(fieldId, val, name);
							}
						}
						else if (n.Name == "assign")
						{
							DefaultFieldAssign a;
							a.fieldName = n.Attributes["field"].Value;
							a.defaultValue = n.Attributes["value"].Value;
							defaultAssignments.Add(a);
						}
					}
					propList.EndUpdate();
					return true;
				}
				else
				{
					// No matching layout: the view is cleared, and the false result lets the
					// caller react.
					imgHelp.Image = null;
					imgTool.Image = null;
					propList.Clear();
					return false;
				}
			}
			else
			{
				imgHelp.Image = null;
				imgTool.Image = null;
				propList.Clear();
			}
			propList.Refresh();
			return true;
		}


		/// <summary>
		/// Edited values are written first and default assignments after them, so a key value or
		/// assign node overrides an edited property for the same field. codBmp and the unit name
		/// are always written; profiles and photo only when changed.
		/// </summary>
		public void GetToolData(Tool t)
		{
			object newVal;

			foreach(FieldIdAssign a in fieldAssignments)
			{
				if (t[a.fieldName].Type.IsArray)
				{
					// For array fields the target type comes from the existing element's runtime
					// type, so that element must be non-null.
					SetObjectValue(((Array)t[a.fieldName].Value).GetValue(a.arrayIndex).GetType(), out newVal, propList.GetItemByID(a.id).Value);
					((Array)t[a.fieldName].Value).SetValue(newVal, a.arrayIndex);
				}
				else
				{
					SetObjectValue(t[a.fieldName].Type, out newVal, propList.GetItemByID(a.id).Value);
					t[a.fieldName].Value = newVal;
				}
			}
			foreach(DefaultFieldAssign a in defaultAssignments)
			{
				SetObjectValue(t[a.fieldName].Type, out newVal, a.defaultValue);
				t[a.fieldName].Value = newVal;
			}
			t["codBmp"].Value = imgKey;
			if (_changeProfile)
				t.Profiles = _changedProfiles;
            if (_changeToolPhoto)
                t.ToolPhoto = _toolPhoto == null ? null : (byte[])_toolPhoto.Clone();
			t.UnitName = _unitName;
		}
		/// <summary>
		/// Casts straight to int, so these fields must hold Int32 values. Other field names are
		/// ignored.
		/// </summary>
		private void BackUpSafetyInfo(FieldIdAssign fieldId, object propValue, string name)
		{
			switch(fieldId.fieldName)
			{				
				case "toolID":
					_rpmInfoBackupped.idTool = (int)propValue;
					break;
				case "minRPM":
					_rpmInfoBackupped.rpmMin = (int)propValue;
					_rpmInfoBackupped.rpmMinDescr = name;
					break;
				case "maxRPM":
					_rpmInfoBackupped.rpmMax = (int)propValue;
					_rpmInfoBackupped.rpmMaxDescr = name;
					break;
				case "defaultRPM":
					_rpmInfoBackupped.rpmDef = (int)propValue;
					_rpmInfoBackupped.rpmDefDescr = name;
					break;				
			}				
		}
		/// <summary>
		/// Returns the symbolic name from the field's fielddef when one exists for the value,
		/// otherwise the value unchanged.
		/// </summary>
		private string SubstituteString(string field, string val)
		{
			if (definitions.ContainsKey(field))
			{
				Hashtable h = (Hashtable)definitions[field];
				if (h.ContainsKey(val))
					val = (string)h[val];
			}
			return val;
		}

		#region XML parsing backing methods
		/// <summary>
		/// Label = optional prefix + message text (or the raw messageId if it is not a known
		/// message name) + optional suffix. messageId is required.
		/// </summary>
		private void BuildGroup(XmlNode n, out string name)
		{
			name = "";
			if (n.Attributes["prefix"] != null)
				name += n.Attributes["prefix"].Value + " ";
			if (messages.ContainsKey(n.Attributes["messageId"].Value))
				name += toolsLang.GetMessage((int)messages[n.Attributes["messageId"].Value]);
			else
				name += n.Attributes["messageId"].Value;
			if (n.Attributes["suffix"] != null)
				name += " " + n.Attributes["suffix"].Value;
		}

		/// <summary>
		/// Builds the label the same way as BuildGroup, then splits a field such as "depth[2]" into
		/// fieldName "depth" and arrayIndex 2.
		/// </summary>
		private void BuildItem(XmlNode n, Tool t, out string name, out RalneVo.Controls.PropertyType type, out RalneVo.Controls.PropertyEdit edit, out object val, out FieldIdAssign fieldId)
		{
			name = "";
			if (n.Attributes["prefix"] != null)
				name += n.Attributes["prefix"].Value + " ";
			if (messages.ContainsKey(n.Attributes["messageId"].Value))
				name += toolsLang.GetMessage((int)messages[n.Attributes["messageId"].Value]);
			else
				name += n.Attributes["messageId"].Value;
			if (n.Attributes["suffix"] != null)
				name += " " + n.Attributes["suffix"].Value;

			string fieldName;
			int arrayIndex = -1;
			bool isArray = false;
			if (n.Attributes["field"].Value.EndsWith("]"))
			{
				int ob = n.Attributes["field"].Value.LastIndexOf("[");
				int cb = n.Attributes["field"].Value.LastIndexOf("]");
				fieldName = n.Attributes["field"].Value.Substring(0, ob);
				arrayIndex = Int32.Parse(n.Attributes["field"].Value.Substring(ob+1, cb-ob-1));
				isArray = true;
			}
			else
				fieldName = n.Attributes["field"].Value;

			// Array fields use the element's property type; unrecognised types fall back to
			// String.
			if (t.ContainsField(fieldName))
			{
				// questo è un grande schifo e andrebbe sistemato da un'altra parte.. inutile dirlo che il programma
				// così com'è non può gestire campi arrays con enums ecc.
				switch(t[fieldName].Type.ToString())
				{
					case "System.Byte":
					case "System.Byte[]":
						type = PropertyType.Char;
						break;
					case "System.Int16":
					case "System.Int16[]":
						type = PropertyType.Short;
						break;
					case "System.Int32":
					case "System.Int32[]":
						type = PropertyType.Int;
						break;
					case "System.Single":
					case "System.Single[]":
						type = PropertyType.Float;
						break;
					case "System.Double":
					case "System.Double[]":
						type = PropertyType.Double;
						break;
					case "System.String":
					default:
						type = PropertyType.String;
						break;
				}
				if (isArray)
					val = ((System.Array)t[fieldName].Value).GetValue(arrayIndex);
				else
					val = t[fieldName].Value;
			}
			else
			{
				type = PropertyType.String;
				val = null;
			}
			// A values attribute turns the item into an integer combo, parsed from the current
			// value; that value must be non-null here.
			if (n.Attributes["values"] != null)
			{
				edit = PropertyEdit.Combo;
				type = PropertyType.Int;
				val = int.Parse(val.ToString());
			}
			else
				edit = PropertyEdit.Edit;

			fieldId.id = 0;
			fieldId.fieldName = fieldName;
			fieldId.arrayIndex = arrayIndex;
		}

		/// <summary>
		/// Stores limits as strings, fills combo items, applies password levels, and with
		/// loadDefault replaces the value with defValue. Example: values="a%b%c" gives three combo
		/// items, each translated when it is a known message name.
		/// </summary>
		private void AssignProperties(XmlNode n, Property p, bool loadDefault)
		{
			if (n.Attributes["min"] != null || n.Attributes["max"] != null)
			{
				MaxMin mm = new MaxMin();
				if (n.Attributes["min"] != null)
					mm.min = n.Attributes["min"].Value;
				if (n.Attributes["max"] != null)
					mm.max = n.Attributes["max"].Value;
				limits.Add(p.ID, mm);
			}
			if (n.Attributes["values"] != null)
			{
				string[] values = n.Attributes["values"].Value.Split('%');
				for(int i = 0; i < values.Length; i++)
				{
					if (messages.ContainsKey(values[i]))
						values[i] = toolsLang.GetMessage((int)messages[values[i]]);
				}
				p.SetComboItems(values);
				p.Value = int.Parse(p.Value.ToString());
			}
			if (n.Attributes["readPswLevel"] != null
				|| n.Attributes["writePswLevel"] != null)
			{
				FieldPswLevel fl = new FieldPswLevel();
				if (n.Attributes["readPswLevel"] != null)
				{
 					fl.readPswLevel = int.Parse(n.Attributes["readPswLevel"].Value);
					p.ReadPswLevel = fl.readPswLevel;
				}
				if (n.Attributes["writePswLevel"] != null)
				{
					fl.writePswLevel = int.Parse(n.Attributes["writePswLevel"].Value);
					p.WritePswLevel = fl.writePswLevel;
				}					
			}
			// defValue is parsed according to the property type with the current culture; a type
			// outside the listed ones throws ArgumentException.
			if (loadDefault && n.Attributes["defValue"] != null)
			{
				object val;
				string s = n.Attributes["defValue"].Value;
				switch(p.Type)
				{
					case PropertyType.String:
						val = s;
						break;
					case PropertyType.Char:
						val = byte.Parse(s);
						break;
					case PropertyType.Short:
						val = Int16.Parse(s);
						break;
					case PropertyType.Int:
						val = Int32.Parse(s);
						break;
					case PropertyType.Float:
						val = Single.Parse(s);
						break;
					case PropertyType.Double:
						val = double.Parse(s);
						break;
					default:
						throw new ArgumentException();
				}
				p.Value = val;
			}
		}

		/// <summary>
		/// Null or an empty string yields null for every type. Otherwise the text is parsed by type
		/// name with the current culture, and unrecognised types stay as strings.
		/// </summary>
		private void SetObjectValue(Type type, out object dest, object newValue)
		{
			if (newValue == null || newValue.ToString() == "")
			{
				dest = null;
				return;
			}
			switch(type.ToString())
			{
				case "System.Byte":
					dest = byte.Parse(newValue.ToString());
					break;
				case "System.Int16":
					dest = Int16.Parse(newValue.ToString());
					break;
				case "System.Int32":
					dest = Int32.Parse(newValue.ToString());
					break;
				case "System.Single":
					dest = Single.Parse(newValue.ToString());
					break;
				case "System.Double":
					dest = double.Parse(newValue.ToString());
					break;
				case "System.String":
				default:
					dest = newValue.ToString();
					break;
			}
		}
		#endregion

		/// <summary>
		/// For each edited field: description must be non-blank and toolID must not be "0" (names
		/// compared case-insensitively). The image key must be set. If tools is set, no other tool
		/// may share a key value, compared case-insensitively. The first failure shows a message
		/// and returns false. With no field assignments the loop never runs and the result is true.
		/// </summary>
		private bool ValidateData()
		{
			try
			{
				foreach(FieldIdAssign a in fieldAssignments)
				{
					Property p = propList.GetItemByID(a.id);
					if ((a.fieldName.ToLower(CultureInfo.InvariantCulture) == "description"
						&& p.Value.ToString().Trim() == "")
						|| (a.fieldName.ToLower(CultureInfo.InvariantCulture) == "toolid"
						&& p.Value.ToString().Trim() == "0"))
					{
						MessageBox.Show(this, lang.GetMessage(1001) + " '" + p.Name + "'"
							, "ToolView", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}

					if (ImageKey == "" || ImageKey == null)
					{
						MessageBox.Show(this, lang.GetMessage(1002), "ToolView"
							, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}
			
					// se tools è attivato
					// prendo il tool e gli faccio il GetToolData
					// l'oggetto temp mi serve per poggiare le tabelle il tooImage non si mette
					// mentro i valori chiave dall' oggetto temp me prendo solo il tool id
					// poi scorro tutti i tools
					// con ogni tool che trovo confronto il tool id e uno che ho non trovo doppioni nel caso in cui ne trovi

					if (tools != null)
					{
						Tool temp;
						temp = tools.NewTool();
						// Reads the edits into a throwaway tool so the shown tool stays unchanged
						// until the owner handles ClickOk.
						GetToolData(temp);

						string msg;
						string key;

						// now verifico se esistono doppioni nei valori chiave
						foreach(XmlNode keyn in toolNode.SelectNodes("key"))
						{
							key = keyn.Attributes["field"].Value;
							msg ="";
							if (keyn.Attributes["messageId"] != null)
								msg = keyn.Attributes["messageId"].Value;
							if (messages.ContainsKey(msg))
								msg = toolsLang.GetMessage((int)messages[msg]);
							else
								msg = key;
							// scorro tutti i tools
							foreach(Tool tmp in tools.Tools)
							{
								// confronto il tool id degli utensili successivamente ad avre cliccato DONE
								// parce che altrimenti scarterebbe anche il medesimo utensile
								if (showingTool != tmp)
								{
									if (tmp[key].Value.ToString().ToUpper(CultureInfo.InvariantCulture) == temp[key].Value.ToString().ToUpper(CultureInfo.InvariantCulture))
									{
										MessageBox.Show(this, lang.GetMessage(1003) + " '" + msg + "'"
											, "ToolView", MessageBoxButtons.OK, MessageBoxIcon.Stop);
										return false;
									}
								}
							}

						}
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message
					, "ToolView", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			return true;
		}

		private bool ProfileOk(ToolProfiles toolProfiles)
		{
			return true;
		}

		#region Events handling
		private void propList_DoubleClick(object sender, System.EventArgs e)
		{
			OnDoubleClick(e);
		}

		#region btnToolProfile - ProfileSettings control form call
		/// <summary>
		/// The dialog starts from the pending profiles, so repeated edits build on each other
		/// before OK.
		/// </summary>
		private void btnToolProfile_Click(object sender, System.EventArgs e)
		{
			ProfileSettings dlg = new ProfileSettings(lang,showingTool, _changedProfiles);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				_changeProfile = true;
				_changedProfiles = dlg.Profiles;
			}
		}
		#endregion

		#region btnToolUnit - ToolUnit control form call
		private void btnToolUnit_Click(object sender, System.EventArgs e)
		{
			ToolUnit dlg = new ToolUnit(lang, showingTool, _unitName);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				_unitName = dlg.UnitName; 
			}
		}
		#endregion

		/// <summary>
		/// Limits are compared by the value's runtime type: Single and Double through the
		/// Conversion helpers, anything else parsed as long. Example: max "100" and value 150
		/// cancels the edit with the message suffix "(&lt;=100)". The max check runs after the min
		/// check, so its message wins when both fail.
		/// </summary>
		private void propList_PropertyValueValidate(object sender, RalneVo.Controls.PropertyValueValidateEventArgs e)
		{
			if (limits.ContainsKey(e.ID))
			{
				MaxMin mm = (MaxMin)limits[e.ID];
				if (mm.min != null)
				{
					switch(e.Value.GetType().Name)
					{
						case "Single":				// float
							if ((float)e.Value < Conversion.StringToFloat(mm.min.ToString()))
							{
								e.Message = lang.GetMessage(1004) +" (>=" + mm.min.ToString() + ")";
								e.Cancel = true;
							}
							break;
						case "Double":
							if (((double)e.Value ) < Conversion.StringToDouble(mm.min.ToString()))
							{
								e.Message =  lang.GetMessage(1004)+" (>=" + mm.min.ToString() + ")";
								e.Cancel = true;
							}
							break;
						default:
							if (long.Parse(e.Value.ToString()) < long.Parse(mm.min.ToString()))
							{
								e.Message =  lang.GetMessage(1004)+" (>=" + mm.min.ToString() + ")";
								e.Cancel = true;
							}
							break;
					}
				}
				if (mm.max != null)
				{
					switch(e.Value.GetType().Name)
					{
						case "Single":				// float
							if ((float)e.Value > Conversion.StringToFloat(mm.max.ToString()))
							{
								e.Message =  lang.GetMessage(1004)+" (<=" + mm.max.ToString() + ")";
								e.Cancel = true;
							}
							break;
						case "Double":
							if (((double)e.Value ) > Conversion.StringToDouble(mm.max.ToString()))
							{
								e.Message =  lang.GetMessage(1004)+" (<=" + mm.max.ToString() + ")";
								e.Cancel = true;
							}
							break;
						default:
							if (long.Parse(e.Value.ToString()) > long.Parse(mm.max.ToString()))
							{
								e.Message =  lang.GetMessage(1004)+" (<=" + mm.max.ToString() + ")";
								e.Cancel = true;
							}
							break;
					}
				}
			}
		}
		/// <summary>
		/// Keeps the property list's split position fitted to the new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			propList.AutoSizeSplit();
		}

		#region btnOk
		[Category("Action")]
		public event ClickOkHandler ClickOk;
		/// <summary>
		/// AcceptChanges commits the pending edit before validation. ClickOk fires only if both
		/// succeed and a handler is attached, and the static copy flags are reset only in that
		/// case.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (propList.AcceptChanges() && ValidateData() && ClickOk != null)
			{
				ClickOk(sender, e);
				RalneVo.Tecno.v2.ToolImageCollEdit.ImgCopyProcedure = false;
				ToolImageCollEdit.ToolCopyProcedure = false;
				
			}
		}
		#endregion

		#region btnCancel
		[Category("Action")]
		public event ClickCancelHandler ClickCancel;
		/// <summary>
		/// The static copy flags are reset only when a handler is attached.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (ClickCancel != null)
			{
				ClickCancel(sender, e);
				ToolImageCollEdit.ImgCopyProcedure = false;
				ToolImageCollEdit.ToolCopyProcedure = false;
			}
		}
		#endregion

		#region btnChangeImage
		[Category("Action")]
		public event ClickChangeImageHandler ClickChangeImage;
		private void btnChangeImage_Click(object sender, System.EventArgs e)
		{
			if (ClickChangeImage != null)
			{
				ClickChangeImage(sender, e);
			}
		}
		#endregion
		#endregion

		#region btn change photo
		/// <summary>
		/// Scales the chosen image to picTool's size, saves it to the temp file (replacing any
		/// earlier one), reads those bytes back and assigns them through ToolPhoto, which marks the
		/// photo as changed. The size check keeps the file length within int range.
		/// </summary>
		private void btnChangePhoto_Click(object sender, System.EventArgs e)
		{
			openDlg.Filter = lang.GetMessage("!53All image files|*.bmp;*.jpg;*.ico");
			openDlg.Multiselect = false;
			if (openDlg.ShowDialog() == DialogResult.OK && openDlg.FileName != "")
			{
				FileInfo file = new FileInfo(openDlg.FileName);
				if (file.Length > Int32.MaxValue)
				{
					MessageBox.Show("Too large file");
					return;
				}
				Bitmap src = new Bitmap(openDlg.FileName);
				Bitmap bmp = ImageProcessing.StretchImage(src, picTool.Size.Width, picTool.Size.Height);
				if (File.Exists(PrinefenIni.GetDirTmp()+IMG_FILE_TMP))
					File.Delete(PrinefenIni.GetDirTmp()+IMG_FILE_TMP);
				bmp.Save(PrinefenIni.GetDirTmp()+IMG_FILE_TMP);
				bmp.Dispose();
				src.Dispose();
				FileStream fs = new FileStream(PrinefenIni.GetDirTmp()+IMG_FILE_TMP, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
				BinaryReader br = new BinaryReader(fs);
				byte[] photo = br.ReadBytes((int)fs.Length);
				br.Close();
				ToolPhoto = photo;
			}
		}

		/// <summary>
		/// Commits any pending grid edit first. Confirming sets ToolPhoto to null, which marks the
		/// photo changed so GetToolData clears the tool's photo.
		/// </summary>
		private void picTool_Click(object sender, System.EventArgs e)
		{
			if (propList.AcceptChanges()) 
			{
				if (picTool.Image != null)
				{
					if (MessageBox.Show(lang.GetMessage("!58 Elimina?"), "TecnoManager", 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
						ToolPhoto = null;
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.imgHelp = new System.Windows.Forms.PictureBox();
			this.btnCanc = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpToolImage = new System.Windows.Forms.GroupBox();
			this.btnChangePhoto = new System.Windows.Forms.Button();
			this.btnToolUnit = new System.Windows.Forms.Button();
			this.btnToolProfile = new System.Windows.Forms.Button();
			this.btnChangeImage = new System.Windows.Forms.Button();
			this.imgTool = new System.Windows.Forms.PictureBox();
			this.propList = new RalneVo.Controls.PropertyList();
			this.panel = new System.Windows.Forms.Panel();
			this.picTool = new System.Windows.Forms.PictureBox();
			this.openDlg = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.imgHelp)).BeginInit();
			this.grpToolImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgTool)).BeginInit();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picTool)).BeginInit();
			this.SuspendLayout();
			// 
			// imgHelp
			// 
			this.imgHelp.BackColor = System.Drawing.SystemColors.Window;
			this.imgHelp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imgHelp.Location = new System.Drawing.Point(8, 0);
			this.imgHelp.Name = "imgHelp";
			this.imgHelp.Size = new System.Drawing.Size(260, 260);
			this.imgHelp.TabIndex = 1;
			this.imgHelp.TabStop = false;
			// 
			// btnCanc
			// 
			this.btnCanc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCanc.Location = new System.Drawing.Point(189, 341);
			this.btnCanc.Name = "btnCanc";
			this.btnCanc.Size = new System.Drawing.Size(88, 24);
			this.btnCanc.TabIndex = 1;
			this.btnCanc.Text = "!2Cancel";
			this.btnCanc.UseVisualStyleBackColor = true;
			this.btnCanc.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(95, 341);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 24);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "!1OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// grpToolImage
			// 
			this.grpToolImage.Controls.Add(this.btnChangePhoto);
			this.grpToolImage.Controls.Add(this.btnToolUnit);
			this.grpToolImage.Controls.Add(this.btnToolProfile);
			this.grpToolImage.Controls.Add(this.btnChangeImage);
			this.grpToolImage.Controls.Add(this.imgTool);
			this.grpToolImage.Location = new System.Drawing.Point(0, 264);
			this.grpToolImage.Name = "grpToolImage";
			this.grpToolImage.Size = new System.Drawing.Size(277, 71);
			this.grpToolImage.TabIndex = 3;
			this.grpToolImage.TabStop = false;
			// 
			// btnChangePhoto
			// 
			this.btnChangePhoto.Location = new System.Drawing.Point(50, 41);
			this.btnChangePhoto.Name = "btnChangePhoto";
			this.btnChangePhoto.Size = new System.Drawing.Size(110, 24);
			this.btnChangePhoto.TabIndex = 3;
			this.btnChangePhoto.Text = "!52Change Photo...";
			this.btnChangePhoto.UseVisualStyleBackColor = true;
			this.btnChangePhoto.Click += new System.EventHandler(this.btnChangePhoto_Click);
			// 
			// btnToolUnit
			// 
			this.btnToolUnit.Location = new System.Drawing.Point(168, 43);
			this.btnToolUnit.Name = "btnToolUnit";
			this.btnToolUnit.Size = new System.Drawing.Size(103, 24);
			this.btnToolUnit.TabIndex = 2;
			this.btnToolUnit.Text = "!51Tool Unit...";
			this.btnToolUnit.UseVisualStyleBackColor = true;
			this.btnToolUnit.Click += new System.EventHandler(this.btnToolUnit_Click);
			// 
			// btnToolProfile
			// 
			this.btnToolProfile.Location = new System.Drawing.Point(168, 13);
			this.btnToolProfile.Name = "btnToolProfile";
			this.btnToolProfile.Size = new System.Drawing.Size(103, 24);
			this.btnToolProfile.TabIndex = 1;
			this.btnToolProfile.Text = "!46Tool Profile...";
			this.btnToolProfile.UseVisualStyleBackColor = true;
			this.btnToolProfile.Click += new System.EventHandler(this.btnToolProfile_Click);
			// 
			// btnChangeImage
			// 
			this.btnChangeImage.Location = new System.Drawing.Point(52, 13);
			this.btnChangeImage.Name = "btnChangeImage";
			this.btnChangeImage.Size = new System.Drawing.Size(110, 24);
			this.btnChangeImage.TabIndex = 0;
			this.btnChangeImage.Text = "!3ChangeImage...";
			this.btnChangeImage.UseVisualStyleBackColor = true;
			this.btnChangeImage.Click += new System.EventHandler(this.btnChangeImage_Click);
			// 
			// imgTool
			// 
			this.imgTool.BackColor = System.Drawing.SystemColors.Window;
			this.imgTool.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imgTool.Location = new System.Drawing.Point(8, 13);
			this.imgTool.Name = "imgTool";
			this.imgTool.Size = new System.Drawing.Size(36, 36);
			this.imgTool.TabIndex = 0;
			this.imgTool.TabStop = false;
			// 
			// propList
			// 
			this.propList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.propList.CategoryBackColor = System.Drawing.SystemColors.ControlLight;
			this.propList.CategoryTextColor = System.Drawing.SystemColors.ControlText;
			this.propList.GridColor = System.Drawing.SystemColors.ControlDark;
			this.propList.HelpVisible = false;
			this.propList.Location = new System.Drawing.Point(283, 0);
			this.propList.Name = "propList";
			this.propList.PasswordLevel = 0;
			this.propList.ShowCategoryGrid = true;
			this.propList.Size = new System.Drawing.Size(301, 644);
			this.propList.TabIndex = 2;
			this.propList.ToolbarVisible = false;
			this.propList.VerticalSplitEnable = false;
			this.propList.VerticalSplitPosition = 119;
			this.propList.VerticalSplitWidth = 1;
			this.propList.DoubleClick += new System.EventHandler(this.propList_DoubleClick);
			this.propList.PropertyValueValidate += new RalneVo.Controls.PropertyValueValidateEventHandler(this.propList_PropertyValueValidate);
			// 
			// panel
			// 
			this.panel.Controls.Add(this.picTool);
			this.panel.Controls.Add(this.btnCanc);
			this.panel.Controls.Add(this.imgHelp);
			this.panel.Controls.Add(this.grpToolImage);
			this.panel.Controls.Add(this.btnOk);
			this.panel.Controls.Add(this.propList);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(584, 644);
			this.panel.TabIndex = 4;
			// 
			// picTool
			// 
			this.picTool.Location = new System.Drawing.Point(5, 371);
			this.picTool.Name = "picTool";
			this.picTool.Size = new System.Drawing.Size(270, 270);
			this.picTool.TabIndex = 4;
			this.picTool.TabStop = false;
			this.picTool.Click += new System.EventHandler(this.picTool_Click);
			// 
			// ToolView
			// 
			this.Controls.Add(this.panel);
			this.Name = "ToolView";
			this.Size = new System.Drawing.Size(584, 644);
			((System.ComponentModel.ISupportInitialize)(this.imgHelp)).EndInit();
			this.grpToolImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imgTool)).EndInit();
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picTool)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


	}
}
