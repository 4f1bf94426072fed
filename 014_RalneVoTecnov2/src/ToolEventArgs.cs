/*
 * Event data carrying a single Tool, set once by the constructor and exposed read-only through the
 * Tool property.
 */
using System;
using System.Windows.Forms;

using RalneVo.ClassLibraries;

using RalneVo.OpenGL.v2;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Summary description for ToolEventArgs.
	/// </summary>
	public class ToolEventArgs : EventArgs 
	{
		private Tool	t;

		public ToolEventArgs(Tool t)
			: base()
		{
			this.t = t;
		}

		public Tool Tool
		{
			get	{ return t; }
		}
	}
}
