using System;
using System.Xml;

namespace RalneVo.DBConf.v2
{
	/// <summary>
	/// How an axis is moved by hand: ANALOGICO axes have the full axis window; any other
	/// type is moved by steps.
	/// </summary>
	public enum AxisTypeEnum
	{
		ANALOGICO = 0
	}

	/// <summary>
	/// Unit of measure of an axis: MM, else inch.
	/// </summary>
	public enum AxisUM
	{
		MM = 0
	}

	/// <summary>
	/// An axis of a machine, with its line in the IPC quote matrix and its place in the synoptic.
	/// </summary>
	public class Axis
	{
		private Machine _machine;
		private int _matrixLine;
		private int _synLine;
		private string _name;
		private AxisTypeEnum _type;
		private AxisUM _unitOfMeasure;
		private int _decimals;
		private bool _visible;

		internal Axis(Machine machine, XmlElement e)
		{
			_machine = machine;
			_matrixLine = Line.ReadInt(e, "MatrixLine", 0);
			_synLine = Line.ReadInt(e, "SynLine", 1);
			_name = e.GetAttribute("Name");
			_type = (AxisTypeEnum)Line.ReadInt(e, "Type", 0);
			_unitOfMeasure = (AxisUM)Line.ReadInt(e, "UnitOfMeasure", 0);
			_decimals = Line.ReadInt(e, "Decimals", 3);
			_visible = Line.ReadBool(e, "Visible", true);
		}

		public Machine Machine { get { return _machine; } }

		/// <summary>
		/// Line (1-based) of the axis in the quote matrix of its module.
		/// </summary>
		public int MatrixLine { get { return _matrixLine; } }

		/// <summary>
		/// Row (1-based) of the synoptic where the axis quote is shown.
		/// </summary>
		public int SynLine { get { return _synLine; } }

		public string Name { get { return _name; } }
		public AxisTypeEnum Type { get { return _type; } }
		public AxisUM UnitOfMeasure { get { return _unitOfMeasure; } }
		public int Decimals { get { return _decimals; } }
		public bool Visible { get { return _visible; } }
	}
}
