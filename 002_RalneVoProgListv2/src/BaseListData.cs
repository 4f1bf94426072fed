/*
 * Holds the three dimension values Tl, Th and Ts.
 */
namespace RalneVo.ProgList.v2
{
	public class BaseListData
	{
		public double Tl;
		public double Th;
		public double Ts;
		
		public BaseListData(double tl, double th, double ts)
		{
			Tl=tl;
			Th=th;
			Ts=ts;
		}
		
		/// <summary>
		/// An array shorter than three leaves all three values at 0.
		/// </summary>
		public BaseListData(double[] dimensions)
		{
			if(dimensions.Length >= 3)
			{
				Tl=dimensions[0];
				Th=dimensions[1];
				Ts=dimensions[2];
			}
		}
	}
}
