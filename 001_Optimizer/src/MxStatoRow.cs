/*
 * Plain holder for one status row: three integers and two doubles in public fields, read and
 * written directly by callers, with an empty constructor and no logic.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using RalneVo.OptiCutter.v2;

namespace Optimizer
{
	#region MxStatoRow
	//================================================================================
	internal class MxStatoRow
	{
		public int int1;
		public int int2;
		public double doub1;
		public int int3;
		public double doub2;

		//================================================================================
		internal MxStatoRow()
		{
		}
	}
	#endregion
}
