/*
 * Holds one named, typed tool parameter and moves its value between three forms: a loosely typed
 * Value property that parses input by the field's type, a binary stream, and an XML element. Every
 * conversion switches on the full type name from Type.ToString(), so only the listed primitive
 * types and their arrays are handled. The initial value given to a constructor fixes the shape of
 * later reads: array reads fill the existing array in place, and string reads take as many
 * characters as the current string holds. Binary Read and Write share one per-type layout with no
 * length prefixes, so a stream reads back only into fields built with the same types and sizes.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

using RalneVo.ClassLibraries;
using System.IO;

namespace RalneVo.Tecno.v2
{
    /// <summary>
    /// AutoDual exposes a class interface to COM clients; Meaning alone is hidden from COM by its
    /// own ComVisible(false).
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
	public class ToolField
	{
		string _name ;
		string _mean ;
		/// <summary>
		/// Compared as Type.ToString() text such as "System.Int32" in every switch below.
		/// </summary>
		Type _type ;
		/// <summary>
		/// For array and string types this object also fixes sizes: its array length or string
		/// length sets how many items the binary and text reads consume.
		/// </summary>
		object _value ;

        /// <summary>
        /// Leaves the meaning empty rather than null.
        /// </summary>
        public ToolField(string name, Type type, object initialValue)
		{
			_name	= name ;
            _mean   = "";
			_type	= type ;
			_value	= initialValue ;
		}

        public ToolField(string name, Type type, string Mean, object initialValue)
        {
            _name   = name;
            _mean   = Mean;
            _type   = type;
            _value  = initialValue;
        }

		public object Value {
			get {
                // String values are returned trimmed, so padding kept for fixed-length binary
                // storage is hidden from readers of Value.
                if (_type.ToString() == "System.String")
                {
                    return ((string)_value).Trim() ;
                }
                else
				    return _value ;
			}
 
			set {
				// A null assignment is ignored and keeps the current value.
				if ( value == null )
					return ;

				// The input is turned into text and parsed again, so a boxed 5 or the string "5"
				// both give Int32 5 for an Int32 field; the parses pass no format provider, so the
				// current culture applies.
				switch ( _type.ToString()) {
					case "System.Byte" :	_value = byte.Parse(value.ToString()) ;
											break ;

                    case "System.Int16":    _value = Int16.Parse(value.ToString());
                                            break;

					case "System.Int32" :	_value = int.Parse(value.ToString()) ;
											break ;
									
					case "System.String" :	{
												string str ;
												str	   = value.ToString() ;
												_value = str ;
											}
											break ;

					case "System.Single" :	_value	= float.Parse(value.ToString()) ;
											break ;

					case "System.Double" :	_value = double.Parse(value.ToString()) ; 
											break ;

					// Array types and any unlisted type cannot be set through Value and raise
					// ArgumentException.
					case "System.Byte[]" :
					case "System.Int16[]" :
					case "System.Int32[]" :
					case "System.Single[]" :
					case "System.Double[]" :
					default:
						throw new ArgumentException() ;
				}
			}
		}
		public string Name {
			get {
				return _name ;
			}
		}

        [ComVisible(false)]
        public string Meaning
        {
            get
            {
                return _mean;
            }

        }
		public Type Type {
			get {
				return _type ;
			}
		}

		/// <summary>
		/// Returns false without changing the value when the stored type name differs from the
		/// given one; otherwise the text is decoded by TypeConversion, which fills arrays in place.
		/// </summary>
		internal bool Read ( string type, string value ) {
			if ( type != _type.ToString()) 
				return false ;

			TypeConversion.StringToValue(_type, value, ref _value ) ;
			return true ;
		}

		/// <summary>
		/// Reads in the same per-type layout that Write(BinaryWriter) produces; an unlisted type
		/// consumes nothing from the stream.
		/// </summary>
		internal void Read ( System.IO.BinaryReader br ) {
			switch (_type.ToString()) {
				case "System.Byte" : {
										_value = br.ReadByte() ;
									}
									 break ;

				case "System.Byte[]" : {
											for ( int i=0; i<((byte[])_value).Length ; i++ )
												((byte[])_value)[i]	= br.ReadByte() ;
										}
									 break ;

				case "System.Int16" : {
										_value = br.ReadInt16() ;
									}
									 break ;

				case "System.Int16[]" : {
											for ( int i=0; i<((Int16[])_value).Length ; i++ )
												((Int16[])_value)[i]	= br.ReadInt16() ;
										}
									 break ;

				case "System.Int32" : {
										_value = br.ReadInt32() ;
									}
									 break ;

				case "System.Int32[]" : {
											for ( int i=0; i<((int[])_value).Length ; i++ )
												((int[])_value)[i]	= br.ReadInt32() ;
										}
									 break ;

				case "System.String" : {
										// Reads exactly as many characters as the current string
										// holds, so a field built with a 10-character initial
										// value always takes 10 characters.
										_value = new string ( br.ReadChars(((string)_value).Length)) ;
									}
									 break ;

				case "System.Single" : {
										_value = br.ReadSingle() ;
									}
									 break ;

				case "System.Single[]" : {
											for ( int i=0; i<((float[])_value).Length ; i++ )
												((float[])_value)[i]	= br.ReadSingle() ;
										}
									 break ;

				case "System.Double" : {
										_value = br.ReadDouble() ;
									}
									 break ;
				case "System.Double[]" : {
											 for ( int i=0; i<((double[])_value).Length ; i++ )
												((double[])_value)[i]	= br.ReadDouble() ;
														}
									 break ;

				default :
					break ;
			}
		}

		/// <summary>
		/// Writes only the raw values with no type tag or length, so the reader must already know
		/// the field order, types and sizes.
		/// </summary>
		internal void Write ( System.IO.BinaryWriter bw ) {
			switch (_type.ToString()) {
				
				case "System.Byte" : {
										bw.Write((byte)_value) ;
									}
									 break ;

				case "System.Byte[]" : {
											for ( int i=0; i<((byte[])_value).Length ; i++ )
												bw.Write(((byte[])_value)[i]) ;
										}
									 break ;

				case "System.Int16" : {
										bw.Write((Int16)_value) ;
									}
									 break ;

				case "System.Int16[]" : {
											for ( int i=0; i<((Int16[])_value).Length ; i++ )
												bw.Write(((Int16[])_value)[i]) ;
										}
									 break ;

				case "System.Int32" : {
										bw.Write((int)_value) ;
									}
									 break ;

				case "System.Int32[]" : {
											for ( int i=0; i<((int[])_value).Length ; i++ )
												bw.Write(((int[])_value)[i]) ;
										}
									 break ;

				case "System.String" : {
										// Writing a char array puts out the characters alone,
										// without the length prefix that writing a string would
										// add, which matches the fixed-length ReadChars above.
										bw.Write(((string)_value).ToCharArray()) ;
									}
									 break ;

				case "System.Single" : {
										bw.Write((float)_value) ;
									}
									 break ;

				case "System.Single[]" : {
											for ( int i=0; i<((float[])_value).Length ; i++ )
												bw.Write(((float[])_value)[i]) ;
										}
									 break ;

				case "System.Double" : {
										bw.Write((double)_value) ;
									}
									 break ;
				case "System.Double[]" : {
											 for ( int i=0; i<((double[])_value).Length ; i++ )
												bw.Write(((double[])_value)[i]) ;
														}
									break ;
			}
		}

		/// <summary>
		/// Produces an element such as ToolField with name "x", type "System.Int32" and text "5",
		/// whose type attribute and text can be passed back to Read(string, string).
		/// </summary>
		internal void Write ( XmlWriter writer ) {
			writer.WriteStartElement("ToolField") ;
				writer.WriteAttributeString("name",_name) ;
				writer.WriteAttributeString("type",_type.ToString()) ;
					writer.WriteString(TypeConversion.ValueToString(_type,_value)) ;
			writer.WriteEndElement() ;
		}
	}
}
