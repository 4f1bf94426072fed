using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using RalneVo.ClassLibraries;

namespace RalneVo.DBConf.v2
{
	/// <summary>
	/// The configuration of the line: its machines with their axes and devices, read from
	/// the file dbconf.xml in the Wsc directory.
	/// </summary>
	public class Line
	{
		public const string CONF_FILE = "dbconf.xml";

		private TpaLanguage _lang;
		private SortedList<int, Machine> _machines = new SortedList<int, Machine>();
		private bool _digSynVerticalTab;
		private bool _useTabImage;

		public Line()
		{
		}

		/// <summary>
		/// A line whose texts with a message number (attribute Msg) are taken from lang.
		/// </summary>
		public Line(TpaLanguage lang)
		{
			_lang = lang;
		}

		/// <summary>
		/// The machines of the line by ID.
		/// </summary>
		public SortedList<int, Machine> Machines
		{
			get { return _machines; }
		}

		/// <summary>
		/// The tabs of the digital synoptic stand on its left side instead of its top.
		/// </summary>
		public bool DigSynVerticalTab
		{
			get { return _digSynVerticalTab; }
		}

		/// <summary>
		/// The tabs of the digital synoptic show an image.
		/// </summary>
		public bool UseTabImage
		{
			get { return _useTabImage; }
		}

		/// <summary>
		/// Reads the configuration file of the line from the Wsc directory.
		/// </summary>
		public void Load()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(TpaIni.GetDirWsc(), CONF_FILE));

			XmlElement root = doc.DocumentElement;
			_digSynVerticalTab = ReadBool(root, "DigSynVerticalTab", false);
			_useTabImage = ReadBool(root, "UseTabImage", false);

			_machines.Clear();
			foreach (XmlElement e in root.GetElementsByTagName("Machine"))
			{
				Machine m = new Machine(this, e);
				_machines.Add(m.ID, m);
			}
		}

		internal string GetText(XmlElement e, string name)
		{
			if (_lang != null && e.HasAttribute("Msg"))
			{
				string text = _lang.GetMessage(ReadInt(e, "Msg", 0));
				if (!string.IsNullOrEmpty(text))
					return text;
			}
			return e.GetAttribute(name);
		}

		internal static int ReadInt(XmlElement e, string name, int def)
		{
			return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : def;
		}

		internal static bool ReadBool(XmlElement e, string name, bool def)
		{
			return e.HasAttribute(name) ? e.GetAttribute(name) == "1" : def;
		}
	}
}
