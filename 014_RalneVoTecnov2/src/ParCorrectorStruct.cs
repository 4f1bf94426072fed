/*
 * Holds the correction tables for tool entries and spindle entries, and moves them from a binary
 * record or XML into memory and from memory back out to XML. ParCorrectorStruct owns two
 * fixed-size arrays of CorrectorStruct and ElectroSpindleStruct, each filled with fresh zeroed
 * entries at construction. Binary reading walks every entry in array order, and each entry
 * consumes a fixed run of fields. XML writing emits only entries that are not empty, each tagged
 * with a 1-based Index. XML reading fills slots by that Index and leaves every other slot as it
 * was. The XML readers and the leaf writers return true on every path, and parse errors surface as
 * exceptions.
 */
using System; 

using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
namespace RalneVo.Tecno.v2
{
    /// <summary>
    /// One entry of the corrector table. IsEmpty and the XML methods cover every public field
    /// except zMinBoccola.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CorrectorStruct
    {
        public double CorrX;
        public double CorrY;
        public double CorrZ;

        public byte NumChToolPos;
        public byte NumChTool;
        public short RelativeSpindle;
        public byte MaskSide;
        public short WorkType;
        /// <summary>
        /// Ten slots, matching the element names CustParam1 to CustParam10 that the XML reader and
        /// writer use.
        /// </summary>
        public double[] CustParam = new double[10];

        public double DepthLimit;

        public double MaximumDiameterAllowed;
        public double MaximumLengthAllowed;
        public double DistanceNextPosition;
        public double CorsaPneumaticaBoccola;
        /// <summary>
        /// Hidden from COM and left out of IsEmpty and of every read and write in this file.
        /// </summary>
        [ComVisible(false)]
        public double zMinBoccola = 0;

        /// <summary>
        /// True only when every numeric field and all CustParam slots are zero.
        /// ParCorrectorStruct.Write uses it to skip entries, so an entry whose only non-zero value
        /// is in zMinBoccola is not written.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return
CorrX == 0 && CorrY == 0 && CorrZ == 0 &&  NumChToolPos == 0 && NumChTool == 0 &&
 RelativeSpindle == 0 &&  MaskSide == 0 && WorkType == 0 &&
 DepthLimit == 0 && MaximumDiameterAllowed == 0 && MaximumLengthAllowed == 0 &&
 DistanceNextPosition == 0 && CorsaPneumaticaBoccola == 0 &&
 Array.TrueForAll(CustParam, delegate(double v) { return v == 0; });
            }
        }
        /// <summary>
        /// Binary layout: three doubles, two bytes, an Int16, a byte and an Int16, then six doubles
        /// that are read and discarded, 24+1+1+2+1+2+48 = 79 bytes per entry. DepthLimit, the three
        /// maximum and distance values, CorsaPneumaticaBoccola and CustParam keep whatever values
        /// they held before.
        /// </summary>
        internal void Read(BinaryReader br)
        {
            CorrX = br.ReadDouble();
            CorrY = br.ReadDouble();
            CorrZ = br.ReadDouble();
            NumChToolPos = br.ReadByte();
            NumChTool = br.ReadByte();
            RelativeSpindle = br.ReadInt16();
            MaskSide = br.ReadByte();
            WorkType = br.ReadInt16();

            // Advances past the six trailing doubles so the next entry starts at its own offset.
            for (int i = 0; i < 6; i++)
            {
                br.ReadDouble();
            }
        }
        /// <summary>
        /// Each reader.Read moves to the next node, and a known child element has its text parsed
        /// into the matching field. The loop returns true at the first node read that is not an
        /// element, such as the entry's end tag, or when the stream runs out.
        /// </summary>
        internal bool Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "CorrectorX":
                            CorrX = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CorrectorY":
							CorrY = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CorrectorZ":
							CorrZ = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "SideMask":
							// Byte.Parse throws on text that is not an integer or is outside 0 to
							// 255 (for example 256), and Int16.Parse does the same outside its
							// range. The exception propagates out of this method.
							MaskSide = Byte.Parse(reader.ReadString());
							break;

						case "WorkType":
							WorkType = Int16.Parse(reader.ReadString());
							break;

                        case "ToolChangeNumber":
                            NumChTool = Byte.Parse(reader.ReadString());
                            break;

                        case "ToolChangeBush":
                            NumChToolPos = Byte.Parse(reader.ReadString());
                            break;

                        case "RelativeAggregate":
                            RelativeSpindle = Int16.Parse(reader.ReadString());
                            break;

                        case "DepthLimit":
                            DepthLimit = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "MaximumDiameterAllowed":
                            MaximumDiameterAllowed = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "MaximumLengthAllowed":
                            MaximumLengthAllowed = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "DistanceNextPosition":
                            DistanceNextPosition = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CorsaPneumaticaBoccola":
                            CorsaPneumaticaBoccola = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam1":
                            CustParam[0] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam2":
                            CustParam[1] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam3":
                            CustParam[2] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam4":
                            CustParam[3] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam5":
                            CustParam[4] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam6":
                            CustParam[5] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam7":
                            CustParam[6] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam8":
                            CustParam[7] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam9":
                            CustParam[8] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        case "CustParam10":
                            CustParam[9] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
                            break;

                        // Unknown names are passed over without consuming their content.
                        default:
                            break;
                    }
                }
                else
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Writes one child element per field in a fixed order. It expects the caller to open the
        /// enclosing element and to close it afterwards.
        /// </summary>
        internal bool Write(XmlWriter writer)
        {
            writer.WriteElementString("CorrectorX", ClassLibraries.Conversion.DoubleToString(CorrX));
            writer.WriteElementString("CorrectorY", ClassLibraries.Conversion.DoubleToString(CorrY));
            writer.WriteElementString("CorrectorZ", ClassLibraries.Conversion.DoubleToString(CorrZ));
            writer.WriteElementString("SideMask", MaskSide.ToString());
            writer.WriteElementString("WorkType", WorkType.ToString());
            writer.WriteElementString("ToolChangeNumber", NumChTool.ToString());
            writer.WriteElementString("ToolChangeBush", NumChToolPos.ToString());
            writer.WriteElementString("RelativeAggregate", RelativeSpindle.ToString());

            writer.WriteElementString("DepthLimit", ClassLibraries.Conversion.DoubleToString( DepthLimit));

            writer.WriteElementString("MaximumDiameterAllowed", ClassLibraries.Conversion.DoubleToString(MaximumDiameterAllowed));
            writer.WriteElementString("MaximumLengthAllowed", ClassLibraries.Conversion.DoubleToString(MaximumLengthAllowed));
            writer.WriteElementString("DistanceNextPosition", ClassLibraries.Conversion.DoubleToString(DistanceNextPosition));
            writer.WriteElementString("CorsaPneumaticaBoccola", ClassLibraries.Conversion.DoubleToString(CorsaPneumaticaBoccola));
            // CustParam.Length is ten for the array created by the field initializer, giving
            // elements CustParam1 to CustParam10.
            for (int i = 0; i < CustParam.Length; i++)
            {
                // CustParam values go through plain ToString, not the DoubleToString used above,
                // so their text follows the current culture.
                writer.WriteElementString("CustParam" + (i + 1).ToString(), CustParam[i].ToString());
            }
            return true;
        }
    }
    /// <summary>
    /// One entry of the spindle table, serialised in its own binary layout and under its own XML
    /// element names.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ElectroSpindleStruct
    {
        public double CorrectorX;
        public double CorrectorY;
        public double CorrectorZ;

        public double OffsetC;
        public double OffsetB;

        public short WorkedSide;
        /// <summary>
        /// RotationInfo and SpindleType are cast from Int32 when read, with no range check, so a
        /// number with no named enum member is kept as that raw value.
        /// </summary>
        public RotationInfoEnum RotationInfo;
        public int MaxRPM;

        public double PistoneLav;
        public double Pistone2;
        public double Pistone3;
        public double[] CustParam = new double[10];
        public ElectroSpindleType SpindleType;

        public double Offset1;
        public double Offset2;
        public double Offset3;
        public double Offset4;
        public double Offset5;

        public bool IsEmpty
        {
            get
            {
                // Every field must be zero, including both enums compared with their zero value
                // and all ten CustParam slots.
                return
                   CorrectorX == 0 &&
                 CorrectorY == 0 &&
                 CorrectorZ == 0 &&
                 OffsetC == 0 &&
                 OffsetB == 0 &&
                 WorkedSide == 0 &&
                 RotationInfo == 0 &&
                 MaxRPM == 0 &&
                 PistoneLav == 0 &&
                 Pistone2 == 0 &&
                 Pistone3 == 0 &&
                 SpindleType == 0 &&
                 Offset1 == 0 &&
                 Offset2 == 0 &&
                 Offset3 == 0 &&
                 Offset4 == 0 &&
                 Offset5 == 0 &&
                 Array.TrueForAll(CustParam, delegate(double v) { return v == 0; });

            }
        }

        /// <summary>
        /// Binary layout: five doubles, an Int16, two Int32, three doubles, an Int32, five doubles
        /// and a final Int32 that is discarded, 40+2+8+24+4+40+4 = 122 bytes per entry. CustParam
        /// is not filled from this record.
        /// </summary>
        internal void Read(BinaryReader br)
        {
            CorrectorX = br.ReadDouble();
            CorrectorY = br.ReadDouble();
            CorrectorZ = br.ReadDouble();
            OffsetC = br.ReadDouble();
            OffsetB = br.ReadDouble();

            WorkedSide = br.ReadInt16();
            RotationInfo = (RotationInfoEnum) br.ReadInt32();

            MaxRPM = br.ReadInt32();

            PistoneLav = br.ReadDouble();
            Pistone2 = br.ReadDouble();
            Pistone3 = br.ReadDouble();

            SpindleType = (ElectroSpindleType) br.ReadInt32();


            Offset1 = br.ReadDouble();
            Offset2 = br.ReadDouble();
            Offset3 = br.ReadDouble();
            Offset4 = br.ReadDouble();
            Offset5 = br.ReadDouble();

            // Skips the trailing four bytes so the next entry stays aligned.
            br.ReadInt32();
        }

        /// <summary>
        /// Uses the same loop and stop rule as CorrectorStruct.Read. Some XML names differ from the
        /// fields they fill: SideMask fills WorkedSide, CRotationInfo fills RotationInfo, and
        /// Piston1 fills PistoneLav.
        /// </summary>
        internal bool Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "CorrectorX":
                            CorrectorX = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CorrectorY":
							CorrectorY = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CorrectorZ":
							CorrectorZ = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "OffsetC":
							OffsetC = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "OffsetB":
                            OffsetB = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "SideMask":	
							WorkedSide = Int16.Parse(reader.ReadString());
							break;

						case "CRotationInfo":	
							RotationInfo = (RotationInfoEnum) Int32.Parse(reader.ReadString());
							break;

						case "MaxRPM":	
							MaxRPM = Int32.Parse(reader.ReadString());
							break;

						case "Piston1":	
							PistoneLav = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Piston2":	
							Pistone2 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Piston3":	
							Pistone3 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "SpindleType":	
							SpindleType = (ElectroSpindleType) Int32.Parse(reader.ReadString());
							break;

						case "Offset1":	
							Offset1 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Offset2":	
							Offset2 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Offset3":	
							Offset3 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Offset4":	
							Offset4 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "Offset5":	
							Offset5 = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam1":
							CustParam[0] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam2":
							CustParam[1] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam3":
							CustParam[2] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam4":
							CustParam[3] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam5":
							CustParam[4] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam6":
							CustParam[5] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam7":
							CustParam[6] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam8":
							CustParam[7] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam9":
							CustParam[8] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						case "CustParam10":
							CustParam[9] = ClassLibraries.Conversion.StringToDouble(reader.ReadString());
							break;

						default:
							break;
					}
				}
				else
    				return true;
			}
			return true;
		}

		/// <summary>
		/// Uses the same element names as Read and writes both enums as their integer values, which
		/// the Int32.Parse casts in Read turn back into enum values.
		/// </summary>
		internal bool Write(XmlWriter writer)
		{
            writer.WriteElementString("CorrectorX", ClassLibraries.Conversion.DoubleToString(CorrectorX));
            writer.WriteElementString("CorrectorY", ClassLibraries.Conversion.DoubleToString(CorrectorY));
            writer.WriteElementString("CorrectorZ", ClassLibraries.Conversion.DoubleToString(CorrectorZ));
            writer.WriteElementString("OffsetC", ClassLibraries.Conversion.DoubleToString(OffsetC));
            writer.WriteElementString("OffsetB", ClassLibraries.Conversion.DoubleToString(OffsetB));
            writer.WriteElementString("SideMask", WorkedSide.ToString());
            writer.WriteElementString("CRotationInfo", ((int)RotationInfo).ToString());

            writer.WriteElementString("MaxRPM", MaxRPM.ToString());
            writer.WriteElementString("Piston1", ClassLibraries.Conversion.DoubleToString(PistoneLav));
            writer.WriteElementString("Piston2", ClassLibraries.Conversion.DoubleToString(Pistone2));
            writer.WriteElementString("Piston3", ClassLibraries.Conversion.DoubleToString(Pistone3));
            writer.WriteElementString("SpindleType", ((int)SpindleType).ToString());

            writer.WriteElementString("Offset1", ClassLibraries.Conversion.DoubleToString(Offset1));
            writer.WriteElementString("Offset2", ClassLibraries.Conversion.DoubleToString(Offset2));
            writer.WriteElementString("Offset3", ClassLibraries.Conversion.DoubleToString(Offset3));
            writer.WriteElementString("Offset4", ClassLibraries.Conversion.DoubleToString(Offset4));
            writer.WriteElementString("Offset5", ClassLibraries.Conversion.DoubleToString(Offset5));
            for (int i = 0; i < CustParam.Length; i++)
            {
                writer.WriteElementString("CustParam" + (i + 1).ToString(), CustParam[i].ToString());
            }
			return true;
		}
	}
    /// <summary>
    /// Table of Const.MAX_TOOLS corrector entries and Const.MAX_ELECTROSPINDLE spindle entries plus
    /// a BushConfig. BushConf is neither read nor written by the methods here.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ParCorrectorStruct
    {
        public CorrectorStruct[] Corrector;
        /// <summary>
        /// Corrector entries appear in XML as Spindle elements, and entries of this Spindle array
        /// appear as Aggregate elements.
        /// </summary>
        public ElectroSpindleStruct[] Spindle;
        public Tecno.v2.BushConfig BushConf;
        /// <summary>
        /// Takes a 0-based index; an index outside the array throws IndexOutOfRangeException, as
        /// does GetSpindle.
        /// </summary>
        public CorrectorStruct GetCorrector(int index)
        {
            return this.Corrector[index];
        }
        public ElectroSpindleStruct GetSpindle(int index)
        {
            return this.Spindle[index];
        }
		/// <summary>
		/// Fills every slot so that Read and Write can index any entry without null checks.
		/// </summary>
		public ParCorrectorStruct()
		{
            Corrector = new CorrectorStruct[Const.MAX_TOOLS];
            for (int i = 0; i < Const.MAX_TOOLS; i++)
            {
                Corrector[i] = new CorrectorStruct();
            }

            Spindle = new ElectroSpindleStruct[Const.MAX_ELECTROSPINDLE];
            for (int i = 0; i < Const.MAX_ELECTROSPINDLE; i++)
            {
                Spindle[i] = new ElectroSpindleStruct();
            }
            
            BushConf = new BushConfig();
		}
		/// <summary>
		/// A non-empty Spindle element fills Corrector[Index-1], and a non-empty Aggregate element
		/// fills Spindle[Index-1]. For example, Index="1" goes to slot 0. Any other node, including
		/// an empty entry element, ends the loop with true, and entries that are absent keep their
		/// current values.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			while(reader.Read())
			{
				if(reader.NodeType == XmlNodeType.Element && reader.Name=="Spindle" && !reader.IsEmptyElement)
				{
					// If the Index attribute is missing, GetAttribute returns null and Int32.Parse
					// throws. Index 0, or an Index above the table size, gives an out-of-range
					// array index.
					int n = Int32.Parse(reader.GetAttribute("Index"))-1;
					Corrector[n].Read(reader);
				}
				else if(reader.NodeType == XmlNodeType.Element && reader.Name=="Aggregate" && !reader.IsEmptyElement)
				{
					int n = Int32.Parse(reader.GetAttribute("Index"))-1;
					Spindle[n].Read(reader);
				}
				else
					return true;
			}
			return true;
		}

        /// <summary>
        /// Reads all corrector entries first and then all spindle entries, back to back with no
        /// separator. The record therefore spans MAX_TOOLS*79 + MAX_ELECTROSPINDLE*122 bytes.
        /// </summary>
        internal void Read(BinaryReader br)
        {
            for (int i = 0; i < Const.MAX_TOOLS; i++)
            {
                Corrector[i].Read(br);
            }

            for (int i = 0; i < Const.MAX_ELECTROSPINDLE; i++)
            {
                Spindle[i].Read(br);
            }

            
        }

        /// <summary>
        /// Writes correctors first and spindles second, omitting empty entries. When the result is
        /// read back, those omitted slots are left as they were before the read rather than being
        /// cleared.
        /// </summary>
        internal bool Write(XmlWriter writer)
		{
            for (int i = 0; i < Const.MAX_TOOLS; i++)
            {
                if (!Corrector[i].IsEmpty)
                {
                    // The element is opened here and closed after the child's fields, because the
                    // child Write methods only emit field elements.
                    writer.WriteStartElement("Spindle");
                    writer.WriteAttributeString("Index", (i + 1).ToString());
                    if (!Corrector[i].Write(writer))
                    {
                        return false;
                    }
                    writer.WriteEndElement();
                }
            }

            for (int i = 0; i < Const.MAX_ELECTROSPINDLE; i++)
            {
                if (!Spindle[i].IsEmpty)
                {
                    writer.WriteStartElement("Aggregate");
                    writer.WriteAttributeString("Index", (i + 1).ToString());
                    if (!Spindle[i].Write(writer))
                    {
                        return false;
                    }
                    writer.WriteEndElement();
                }
            }

            return true;
		}
	}
}
