using System;
using System.Xml;

namespace RalneVo.DBConf.v2
{
	/// <summary>
	/// A device of a machine (input, output, flag or selector) with its line in the IPC
	/// device matrix of its module.
	/// </summary>
	public class Device
	{
		public enum DeviceKind
		{
			Input,
			Output,
			FlagBit,
			FlagSwitch,
			Selector
		}

		private DeviceKind _kind;
		private int _matrixLine;
		private string _name;
		private bool _notificable;
		private int _passLevel;
		private bool _visible;
		private bool _saveInList;
		private string _page;
		private int _max;

		internal Device(Line line, XmlElement e, DeviceKind kind)
		{
			_kind = kind;
			_matrixLine = Line.ReadInt(e, "MatrixLine", 0);
			_name = line.GetText(e, "Name");
			_notificable = Line.ReadBool(e, "Notificable", false);
			_passLevel = Line.ReadInt(e, "PassLevel", 0);
			_visible = Line.ReadBool(e, "Visible", true);
			_saveInList = Line.ReadBool(e, "SaveInList", false);
			_page = e.GetAttribute("Page");
			_max = Line.ReadInt(e, "Max", 1);
		}

		public DeviceKind Kind { get { return _kind; } }

		/// <summary>
		/// Line (1-based) of the device in the device matrix of its module.
		/// </summary>
		public int MatrixLine { get { return _matrixLine; } }

		public string Name { get { return _name; } }

		/// <summary>
		/// The operator may change the device from the synoptic.
		/// </summary>
		public bool Notificable { get { return _notificable; } }

		/// <summary>
		/// Password level needed to change the device.
		/// </summary>
		public int PassLevel { get { return _passLevel; } }

		public bool Visible { get { return _visible; } }

		/// <summary>
		/// The value of the device is saved with the program lists.
		/// </summary>
		public bool SaveInList { get { return _saveInList; } }

		/// <summary>
		/// Page of the digital synoptic that shows the device: synopt, diagn, arm, banco,
		/// or empty for the devices page.
		/// </summary>
		public string Page { get { return _page; } }

		/// <summary>
		/// Highest value of a selector.
		/// </summary>
		public int Max { get { return _max; } }
	}
}
