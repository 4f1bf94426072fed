/*
 * Stores five 64-bit masks. The constructor sets all five at once, and each can be read or
 * replaced on its own. Nothing checks their bits.
 */
namespace RalneVo.SelveZo
{
	public class DrillsData
	{
		private long _mask32;
		private long _mask64;
		private long _mask96;
		private long _mask128;
		private long _mask160;

		public long Mask32
		{
			get { return _mask32; }
			set { _mask32 = value; }
		}

		public long Mask64
		{
			get { return _mask64; }
			set { _mask64 = value; }
		}

		public long Mask96
		{
			get { return _mask96; }
			set { _mask96 = value; }
		}

		public long Mask128
		{
			get { return _mask128; }
			set { _mask128 = value; }
		}

		public long Mask160
		{
			get { return _mask160; }
			set { _mask160 = value; }
		}

		/// <summary>
		/// The parameter names give each mask a 32-wide range, from 1-32 up to 129-160, but each
		/// value is stored as given in a 64-bit long.
		/// </summary>
		public DrillsData(long mask1_32, long mask33_64, long mask65_96, long mask97_128, long mask129_160)
		{
			_mask32 = mask1_32;
			_mask64 = mask33_64;
			_mask96 = mask65_96;
			_mask128 = mask97_128;
			_mask160 = mask129_160;
		}
	}
}
