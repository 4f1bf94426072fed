/*
 * Masks with 1 shifted left by the bit index to read or set one bit.
 */
using System;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Single bits of masks (bit 0 is the lowest)
    /// </summary>
    public static class BitUtils
    {
        public static bool IsBitSetInt32(int value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }

        public static int SetBitInt32(int value, int bit)
        {
            return value | (1 << bit);
        }

        public static bool IsBitSetUInt16(UInt16 value, int bit)
        {
            // The ushort widens to int, so bits 16 to 31 always test clear.
            return (value & (1 << bit)) != 0;
        }
    }
}
