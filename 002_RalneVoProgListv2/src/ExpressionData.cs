/*
 * Pairs an expression string with a double value. The parameterless constructor leaves Expression
 * empty rather than null, and Value at 0.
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
	#region ExpressionData Class
	public class ExpressionData
	{
		public string Expression="";
		public double Value;
		public ExpressionData()
		{
		}

		/// <summary>
		/// Stores both arguments as given, without evaluating the expression.
		/// </summary>
		public ExpressionData(string expression, double value)
		{
			Expression = expression;
			Value = value;
		}
	}
	#endregion
}
