/*
 * Declares three enums that can only be used within the assembly.
 */
namespace RalneVo.SelveZo
{
	enum EnableMask
	{
		ABI_COLLISION = 0,
		ABI_STEP,
		ABI_LOOP,
		ABI_LST,
		ABI_TMR,
		ABI_LOADTOOLS,
		ABI_HIGHLIGHTCOLL,
		ABI_MEMORY,
		ABI_SPEED
	}

	enum PodRotationMode
	{
		/// <summary>
		/// Negative value; RotationNone, at zero, is the default.
		/// </summary>
		RotationStep90 = -1,
		RotationNone = 0,
		RotationFree = 1
	}

	enum EnumUnit
	{
		TTS = 0,
		ALBATROS,
	}
}
