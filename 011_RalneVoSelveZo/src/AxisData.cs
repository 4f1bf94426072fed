/*
 * Holds an axis position as a double and a feed as a float. The constructor sets both, and the
 * properties can change either one later.
 */
namespace RalneVo.SelveZo
{
	public class AxisData
	{
		#region Private data

		private double _position;
		private float _feed;

		#endregion

		#region Public properties

		public double Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public float Feed
		{
			get { return _feed; }
			set { _feed = value; }
		}

		#endregion

        #region Public methods

        public AxisData(double position, float feed)
		{
			_position = position;
			_feed = feed;
		}

		#endregion
	}
}
