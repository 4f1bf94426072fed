/*
 * Converts column values between typed objects and strings, choosing each conversion by a type
 * name such as "Int32" or "Double". ObjectToValue turns a possibly null object into a display
 * value, StringToValue parses text back into a typed value, and ValueToString builds the string
 * form that is stored. All three share one number format whose decimal separator is always ".", so
 * output and parsing do not depend on the current culture. Any type name outside the listed cases
 * throws.
 */
using System;

using System.Globalization;        // for saving to database language independant

using RalneVo.ClassLibraries;

namespace RalneVo.ProgList.v2
{
	internal class TypeConversion
	{        
		/// <summary>
		/// Built once in the static constructor and used for every numeric format and parse below.
		/// </summary>
		private static NumberFormatInfo formatPuntoDec;

		static TypeConversion()
		{
			formatPuntoDec = new NumberFormatInfo();
			formatPuntoDec.NumberDecimalSeparator = ".";
		}

		
		/// <summary>
		/// A null object becomes false for Boolean and "" for every other known type.
		/// </summary>
		public static object ObjectToValue( string type, object obj )
		{
			switch(type)
			{
				case "Boolean":
					if( obj == null ) return false;
					else return (bool)obj;
				case "TimeSpan":
					if( obj == null ) return "";
					else 
					{
						TimeSpan t = (TimeSpan)obj;
						// The hours come from TotalHours, so durations of a day or more do not
						// wrap; 1 day 2 h 5 min 3 s gives "26:05:03".
						return string.Format( "{0:##00}:{1:##00}:{2:##00}", (int)t.TotalHours, t.Minutes, t.Seconds );
					}
				case "Int16":
					if( obj == null ) return "";
					else return ((Int16)obj).ToString( formatPuntoDec );
				case "Int32":
					if( obj == null ) return "";
					else return ((Int32)obj).ToString( formatPuntoDec );
				case "UInt16":
					if( obj == null ) return "";
					else return ((UInt16)obj).ToString( formatPuntoDec );
				case "UInt32":
					if( obj == null ) return "";
					else return ((UInt32)obj).ToString( formatPuntoDec );
				case "Single":
					if( obj == null ) return "";
					else return ((Single)obj).ToString( formatPuntoDec );
				case "Double":
					if( obj == null ) return "";
					else return ((Double)obj).ToString( formatPuntoDec );
				case "String":
					if( obj == null ) return "";
					else return obj.ToString();
				default:
					throw new Exception( "Invalid data defined for lister column! ??? " + type );
			}
		}

		public static object StringToValue( string type, string value )
		{
			// Single and Double values are rounded to 2 decimals unless a count is passed.
			return StringToValue( type, value, 2 );
		}
		public static object StringToValue( string type, string value, int decimals )
		{
			switch(type)
			{
				case "Boolean":
					// Only "1", after trimming, gives true; "true", "0" or "" give false.
					return (value.Trim()=="1");                    
				case "Int16":
					return Int16.Parse( value, formatPuntoDec );                                        
				case "Int32":
					return Int32.Parse( value, formatPuntoDec );                                        
				case "UInt16":
					return UInt16.Parse( value, formatPuntoDec );                                        
				case "UInt32":
					return UInt32.Parse( value, formatPuntoDec );                                        
				case "Single":
					// Commas become dots first, so "3,14159" parses as 3.14159 and rounds to 3.14
					// with 2 decimals.
					float sTemp = float.Parse(value.Replace( ',','.' ), formatPuntoDec);
					return (float)Math.Round( sTemp, decimals );
				case "Double":
					double temp = Double.Parse(value.Replace( ',','.' ), formatPuntoDec);
					return Math.Round( temp, decimals );
				case "TimeSpan":
					return TimeSpan.Parse( value );                    
				case "String":
					return value;
				default:
					throw new Exception( "Invalid data defined for lister column! ??? " + type );
			}
		}

		public static string ValueToString( string type, object obj )
		{
			// The null check comes before the switch, so null returns "" even for an unknown type
			// name.
			if( obj == null )
			{
				return "";
			}

			switch(type)
			{
				case "Boolean":
					if( (bool)obj == false )
						return "0";
					else 
						return "1";
				case "TimeSpan":
				case "Int16":
				case "Int32":
				case "UInt16":
				case "UInt32":
				case "String":
					return obj.ToString();
				case "Single":
					// The float is turned into dot-separated text and parsed again as a double, so
					// 0.1f arrives as 0.1 rather than the widened 0.100000001490116.
					return Conversion.DoubleToString( double.Parse( ((float)obj).ToString( formatPuntoDec ), formatPuntoDec ) );
				case "Double":
					return Conversion.DoubleToString( (double)obj );
				default:
					throw new Exception( "Invalid data defined for lister column! ??? " + type );
			}
		}
	}
}
