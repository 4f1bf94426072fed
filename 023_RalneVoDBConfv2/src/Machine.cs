/*
 * Builds one machine from a Machine element of the line configuration. It first reads the
 * element's attributes, using a default for each missing one, then walks the element's direct
 * children and sorts them: Axis elements into an array and each device kind into its own list. The
 * Line passed in is used only for the message and device-name texts; all state is set once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RalneVo.DBConf.v2
{
	/// <summary>
	/// A machine of the line: its IPC module, tool range, message rows, axes and devices.
	/// </summary>
	public class Machine
	{
		public enum MachineType
		{
			Portal,
			PortalPuntoPuntoMonotestaSingleEsterno,
			PILLAR_3rdEMERGENCE,
			Bratelix_Duplex,
			ctMachineMultiActivity,
			Assembly,
			four_AxisVertical
		}

		/// <summary>
		/// Line.Load uses this as the key of its SortedList, so a missing ID reads as 0 and two
		/// machines with the same ID make that Add throw.
		/// </summary>
		private int _id;
		private int _module;
		private string _name;
		private string _message;
		private bool _enabled;
		private int _toolMin;
		private int _toolMax;
		private int _numGroups;
		private int _messageRows;
		private int _errorRows;
		private int _flashingMessage;
		private int _flashingErrCyc;
		private Axis[] _axisArray;
		private List<Device> _inputs = new List<Device>();
		private List<Device> _outputs = new List<Device>();
		private List<Device> _flagBits = new List<Device>();
		private List<Device> _flagSwitches = new List<Device>();
		private List<Device> _selectors = new List<Device>();

		internal Machine(Line line, XmlElement e)
		{
			_id = Line.ReadInt(e, "ID", 0);
			_module = Line.ReadInt(e, "Module", 0);
			_name = e.GetAttribute("Name");
			// With a language set and a Msg attribute whose message is not empty, that message
			// replaces the Message attribute.
			_message = line.GetText(e, "Message");
			// ReadBool treats only the exact string "1" as true, so a value of "true" reads as
			// false; only a missing attribute gives true.
			_enabled = Line.ReadBool(e, "Enabled", true);
			_toolMin = Line.ReadInt(e, "ToolMin", 0);
			_toolMax = Line.ReadInt(e, "ToolMax", 0);
			// NumGroups, MessageRows and ErrorRows default to 1 when absent, and a non-numeric
			// value makes int.Parse throw.
			_numGroups = Line.ReadInt(e, "NumGroups", 1);
			_messageRows = Line.ReadInt(e, "MessageRows", 1);
			_errorRows = Line.ReadInt(e, "ErrorRows", 1);
			_flashingMessage = Line.ReadInt(e, "FlashingMessage", 0);
			_flashingErrCyc = Line.ReadInt(e, "FlashingErrCyc", 0);

			List<Axis> axes = new List<Axis>();
			// Only direct children count, unlike the document-wide search in Line.Load; the cast
			// skips comments and text nodes.
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement c = n as XmlElement;
				if (c == null)
					continue;
				// The match is case-sensitive, and elements with any other name are ignored.
				switch (c.Name)
				{
					case "Axis": axes.Add(new Axis(this, c)); break;
					case "Input": _inputs.Add(new Device(line, c, Device.DeviceKind.Input)); break;
					case "Output": _outputs.Add(new Device(line, c, Device.DeviceKind.Output)); break;
					case "FlagBit": _flagBits.Add(new Device(line, c, Device.DeviceKind.FlagBit)); break;
					case "FlagSwitch": _flagSwitches.Add(new Device(line, c, Device.DeviceKind.FlagSwitch)); break;
					case "Selector": _selectors.Add(new Device(line, c, Device.DeviceKind.Selector)); break;
				}
			}
			// The array keeps the axes in document order.
			_axisArray = axes.ToArray();
		}

		public int ID { get { return _id; } }
		public int Module { get { return _module; } }
		public string Name { get { return _name; } }
		public string Message { get { return _message; } }
		public bool Enabled { get { return _enabled; } }
		public int ToolMin { get { return _toolMin; } }
		public int ToolMax { get { return _toolMax; } }
		public int NumGroups { get { return _numGroups; } }
		public int MessageRows { get { return _messageRows; } }
		public int ErrorRows { get { return _errorRows; } }

		/// <summary>
		/// Blink period of the message rows in ms (0: no blinking).
		/// </summary>
		public int FlashingMessage { get { return _flashingMessage; } }

		/// <summary>
		/// Blink period of the cycle error rows in ms (0: no blinking).
		/// </summary>
		public int FlashingErrCyc { get { return _flashingErrCyc; } }

		/// <summary>
		/// The array and lists are returned as they are, so callers can change their contents.
		/// </summary>
		public Axis[] AxisArray { get { return _axisArray; } }
		public List<Device> Inputs { get { return _inputs; } }
		public List<Device> Outputs { get { return _outputs; } }
		public List<Device> FlagBits { get { return _flagBits; } }
		public List<Device> FlagSwitches { get { return _flagSwitches; } }
		public List<Device> Selectors { get { return _selectors; } }
	}
}
