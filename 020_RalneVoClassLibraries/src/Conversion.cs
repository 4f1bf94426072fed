/*
 * Reads numbers from text that uses either a comma or a point as the decimal mark, and writes them
 * in the invariant culture; the integer readers round the double reader's result.
 */
using System;
using System.Globalization;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Numbers written in files and fields: always with the point as decimal separator, whatever the culture
    /// </summary>
    public static class Conversion
    {
        /// <summary>
        /// Millimetres in an inch
        /// </summary>
        public const double INCH2MM = 25.4;

        public static double StringToDouble(string value)
        {
            // Null or empty text reads as 0; text of only spaces is trimmed to empty and then
            // throws.
            if (string.IsNullOrEmpty(value))
                return 0;
            // Commas become points, so "1,5" reads as 1.5; text holding both, such as "1,234.5",
            // then fails to parse.
            return double.Parse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static float StringToFloat(string value)
        {
            return (float)StringToDouble(value);
        }

        public static short StringToShort(string value)
        {
            // Math.Round rounds halves to even: "2.5" gives 2, "3.5" gives 4.
            return (short)Math.Round(StringToDouble(value));
        }

        public static int StringToInt(string value)
        {
            return (int)Math.Round(StringToDouble(value));
        }

        public static string DoubleToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string DoubleToString(double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        public static string FloatToString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static bool IsValidNumericValue(string value)
        {
            double number;
            // Uses the same comma handling as StringToDouble, but empty text is invalid here
            // although StringToDouble reads it as 0.
            return !string.IsNullOrEmpty(value) &&
                double.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
