/*
 * Converts tool field values to and from the text form used in XML, where scalars are written as a
 * single token and arrays as elements each followed by ';'. StringToValue replaces scalar values
 * but fills array values in place, so the caller must pass an array already sized to the expected
 * element count; ValueToString only reads the object. Floating-point parsing always uses '.' as
 * the decimal separator through a shared format object built once in the static constructor, while
 * integer, boolean and TimeSpan parsing use framework defaults. Types not listed in either switch
 * raise an exception.
 */
using System;
using System.Text;
using System.Globalization ;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
    /// <summary>
    /// Standard functions for value conversions 
    ///
    /// The first one takes the source value as a string and assigns it 
    /// to the destination object. Data type for dest is specified with Type. 
    /// 
    /// The second takes an object as source and creates a string from it
    /// </summary>
    class TypeConversion
    {
        /// <summary>
        /// Used only for float and double parsing so that "1.5" reads as one and a half whatever
        /// the current culture's decimal separator is.
        /// </summary>
        static NumberFormatInfo formatPuntoDec ;
        /// <summary>
        /// Array elements in the text are separated by a single ';'.
        /// </summary>
        static char[] separator ;

        static TypeConversion()
        {
            separator  = new char[1] { ';' };
            formatPuntoDec = new NumberFormatInfo() ;
            formatPuntoDec.NumberDecimalSeparator = "." ;
        }

        /// <param name="type">Type of object to fill</param>
        /// <param name="valueBuffer">Buffer with encoded values</param>
        /// <param name="value">Value to modify (ref)</param>

        public static void StringToValue(Type type, string valueBuffer, ref object value) {
            string[] values;

            switch (type.ToString()) {
                
                // BOOL
                case "System.Boolean":
                    // Only "1" after trimming gives true; "true", "0", an empty string or anything
                    // else gives false.
                    value  = (valueBuffer.Trim() == "1") ? true : false;
                    break;

                case "System.Boolean[]":
                    // Empty entries are dropped, so "1;0;" splits to two tokens and the trailing
                    // separator written by ValueToString has no effect.
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((bool[])value).Length; i++)
                        ((bool[])value)[i] = (values[i].Trim() == "1") ? true : false;
                    break;


                // UINT8
                case "System.Byte":
                    value = byte.Parse(valueBuffer);
                    break;

                case "System.Byte[]":
                    // Example: "3;7;" into a byte array of length 2 splits to "3" and "7" and
                    // gives {3, 7}.
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((byte[])value).Length; i++)
                        ((byte[])value)[i] = byte.Parse(values[i]);
                    break;

                // INT16
                case "System.Int16":
                    value = Int16.Parse(valueBuffer);
                    break;

                case "System.Int16[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((Int16[])value).Length; i++)
                        ((Int16[])value)[i] = Int16.Parse(values[i]);
                    break;

                // INT32
                case "System.Int32":
                    // Integer parses here pass no format provider, so the current culture applies.
                    value = int.Parse(valueBuffer);
                    break;

                case "System.Int32[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((int[])value).Length; i++)
                        ((int[])value)[i] = int.Parse(values[i]);
                    break;

                // UINT16
                case "System.UInt16":
                    value = UInt16.Parse(valueBuffer);
                    break;

                case "System.UInt16[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((UInt16[])value).Length; i++)
                        ((UInt16[])value)[i] = UInt16.Parse(values[i]);
                    break;

                // UINT32
                case "System.UInt32":
                    value = UInt32.Parse(valueBuffer);
                    break;

                case "System.UInt32[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((UInt32[])value).Length; i++)
                        ((UInt32[])value)[i] = UInt32.Parse(values[i]);
                    break;

                // STRING
                case "System.String":
                    // A scalar string is taken as given, without trimming.
                    value = valueBuffer;
                    break;

                case "System.String[]":
                    // Unlike the other arrays, empty entries are kept so that empty strings
                    // survive: "a;;b;" gives "a", "", "b", "", and a three-element array takes the
                    // first three.
                    values = valueBuffer.Split(separator, StringSplitOptions.None);
                    for (int i = 0; i < ((string[])value).Length; i++)
                        ((string[])value)[i] = values[i];
                    break;

                // FLOAT
                case "System.Single":
                    // Example: "2.5" parses to 2.5f because formatPuntoDec sets '.' as the decimal
                    // separator.
                    value = float.Parse(valueBuffer, formatPuntoDec);
                    break;

                case "System.Single[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((float[])value).Length; i++)
                        ((float[])value)[i] = float.Parse(values[i], formatPuntoDec);
                    break;

                // DOUBLE
                case "System.Double":
                    value = double.Parse(valueBuffer, formatPuntoDec);
                    break;

                case "System.Double[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((double[])value).Length; i++)
                        ((double[])value)[i] = double.Parse(values[i], formatPuntoDec);
                    break;

                // TIMESPAN
                case "System.TimeSpan":
                    // TimeSpan text follows the framework's default format, for example "01:30:00"
                    // for ninety minutes.
                    value = TimeSpan.Parse(valueBuffer);
                    break;

                case "System.TimeSpan[]":
                    values = valueBuffer.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ((TimeSpan[])value).Length; i++)
                        ((TimeSpan[])value)[i] = TimeSpan.Parse(values[i]);
                    break;

                // DEFAULT
                default:
                    // Any type outside the cases above, such as a long or a DateTime, is rejected.
                    throw new Exception("Invalid data defined for lister column! ??? " + type);
            }
        }

        public static string ValueToString ( Type type, object obj ) {
            // A null value is written as an empty string instead of being passed to a
            // type-specific case.
            if ( obj==null ) 
                return "" ;
            StringBuilder stb = new StringBuilder() ;

            switch ( type.ToString()) {
                case "System.Boolean" :
                    // Booleans become "0" or "1", the only true token StringToValue accepts.
                    if (((bool)obj) == false)
                        return "0";
                    else
                        return "1";

                case "System.Boolean[]" :
                    // Each element is followed by ';', so {true, false} gives "1;0;" and an empty
                    // array gives "".
                    for (int i = 0; i < ((bool[])obj).Length; i++)
                        stb.Append(((((bool[])obj)[i] == true) ? "1" : "0") + ";");
                    return stb.ToString();
                


                case "System.Byte" :
                case "System.TimeSpan":
                case "System.Int16" :
                case "System.Int32" :
                case "System.UInt16" :
                case "System.UInt32" :
                case "System.String" :
                    // These scalars use their own ToString, with no format provider, so integers
                    // follow the current culture.
                    return  obj.ToString() ;

                case "System.Byte[]" :
                    // Example: a byte array {3, 7} gives "3;7;", which StringToValue splits back
                    // into two tokens.
                    for ( int i=0; i<((byte[])obj).Length; i++ ) 
                        stb.Append(((byte[])obj)[i].ToString()+";") ;
                    return stb.ToString() ;

                case "System.TimeSpan[]":
                    for (int i = 0; i < ((TimeSpan[])obj).Length; i++)
                        stb.Append(((TimeSpan[])obj)[i].ToString() + ";");
                    return stb.ToString();

                case "System.Int16[]" :
                    for ( int i=0; i<((Int16[])obj).Length; i++ ) 
                        stb.Append(((Int16[])obj)[i].ToString()+";") ;
                    return stb.ToString() ;

                case "System.Int32[]" :
                    for ( int i=0; i<((int[])obj).Length; i++ ) 
                        stb.Append(((int[])obj)[i].ToString()+";") ;
                    return stb.ToString() ;

                case "System.UInt16[]" :
                    for (int i = 0; i < ((UInt16[])obj).Length; i++)
                        stb.Append(((UInt16[])obj)[i].ToString() + ";");
                    return stb.ToString();

                case "System.UInt32[]" :
                    for (int i = 0; i < ((UInt32[])obj).Length; i++)
                        stb.Append(((UInt32[])obj)[i].ToString() + ";");
                    return stb.ToString();

                case "System.String[]" :
                    for (int i = 0; i < ((string[])obj).Length; i++)
                        stb.Append(((string[])obj)[i] + ";");
                    return stb.ToString();

                case "System.Single[]" :
                    for ( int i=0; i<((float[])obj).Length; i++ ) 
                        stb.Append(Conversion.DoubleToString(((float[])obj)[i])+";") ;
                    return stb.ToString() ;
                    
                case "System.Single" :
                    // The float is widened to double so float and double values share one
                    // formatting routine.
                    return Conversion.DoubleToString((double)((float)obj));

                case "System.Double[]" :
                    for ( int i=0; i<((double[])obj).Length; i++ ) 
                        stb.Append(Conversion.DoubleToString(((double[])obj)[i])+";") ;
                    return stb.ToString() ;

                case "System.Double" :
                    return Conversion.DoubleToString((double)obj);


                default :
                    // Any type not listed raises this exception, so a field whose type is
                    // unsupported here cannot be written to XML.
                    throw new Exception ( "Invalid data defined for tool! ??? " + type.ToString() ) ;
            }
        }
    }
}
