/*
 * Plain holder that pairs a grid column's width with its x position, index and header text. The
 * fields are public and are read and written directly. The shorter constructors set only the
 * width, or the width and header, leaving xPos and index at 0 and header null.
 */
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Security.Cryptography;
using System.Security.Permissions;

using RalneVo.WorkBed.v2;

using System.Security.Principal;
using RalneVo.ClassLibraries;
using System.Security.AccessControl;
using System.Xml.Schema;
using Infragistics.Win.UltraWinTabControl;

namespace RalneVo.ProgList.v2
{
	#region ColumnWidthInfo Class
	public class ColumnWidthInfo
	{
		public int width;
		public int xPos;
		public int index;
		public string header;

		public ColumnWidthInfo(int width, int xPos,string header, int index)
		{
			this.width = width;
			this.xPos = xPos;
			this.header = header;
			this.index = index;
		}
		public ColumnWidthInfo(int width)
		{
			this.width = width;
		}
		public ColumnWidthInfo(int width, string header)
		{
			this.width = width;
			this.header = header;
		}
	}
	#endregion
}
