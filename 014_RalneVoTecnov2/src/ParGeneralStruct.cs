/*
 * Holds the general parameters, a block of version strings and a fixed table of tool-changer
 * descriptions, loaded from a binary record or from XML and written back to XML. ParGeneralStruct
 * creates one VersionStruct and Const.MAX_CHTOOL ChToolInfoStruct entries in its constructor. Its
 * binary Read takes the version block first and then each changer in array order. In XML the
 * version block is always written, while a changer is written only when it is not empty, with a
 * 1-based Index that the reader uses to choose the slot. The XML readers return true on every
 * path, and parse errors propagate as exceptions.
 */
using System; 

using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
namespace RalneVo.Tecno.v2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class VersionStruct
    {
        /// <summary>
        /// Fixed char count of each of the four binary strings; the chars are kept exactly as read,
        /// with no trimming.
        /// </summary>
        const int STRLEN = 20;
        public string SwVersion;
        public string SwData;
        public string FwVersion;
        public string FwData;

        internal void Read(BinaryReader br)
        {
            SwVersion = new string(br.ReadChars(STRLEN));
            SwData = new string(br.ReadChars(STRLEN));
            FwVersion = new string(br.ReadChars(STRLEN));
            FwData = new string(br.ReadChars(STRLEN));
        }

        /// <summary>
        /// Unlike the other readers here, an unknown element name ends the read, as does any node
        /// that is not an element.
        /// </summary>
        internal bool Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Software_Version":
                            SwVersion = reader.ReadString();
                            break;

                        case "Software_Data":
                            SwData = reader.ReadString();
                            break;

                        case "Firmware_Version":
                            FwVersion = reader.ReadString();
                            break;

                        case "Firmware_Data":
                            FwData = reader.ReadString();
                            break;

                        default:
                            return true;
                    }
                }
                else
                    return true;
            }
            return true;
        }
        /// <summary>
        /// Public, unlike the other Write methods here. It expects the caller to open and close the
        /// VersionInfo element.
        /// </summary>
        public bool Write(XmlWriter writer)
        {
            writer.WriteElementString("Software_Version", SwVersion);
            writer.WriteElementString("Software_Data", SwData);
            writer.WriteElementString("Firmware_Version", FwVersion);
            writer.WriteElementString("Firmware_Data", FwData);

            return true;
        }
    }
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ChToolInfoStruct
    {
        public ChToolTypeEnum Type;
        public short NumPosition; // Numero di posizioni totali 
        public float FulcroX;
        public float FulcroY;
        public float DeltaX;
        public float DeltaY;
        public byte SolidaleX;
        public byte SolidaleY;
        public float QXprelievo;
        public float QYprelievo;
        public float TempoCarico;
        public float TempoScarico;
		public float TempoBoccolaABoccola;
		public float AngoloBoccola1;		
        public byte CambioUtensileInTempoMascherato;
        /// <summary>
        /// Looks only at Type, NumPosition, the fulcrum and the deltas. A changer whose only
        /// non-zero values are in other fields counts as empty and is not written to XML.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Type == 0 && NumPosition == 0 &&
                 FulcroX == 0 && FulcroY == 0 &&
                 DeltaX == 0 && DeltaY == 0;
            }
        }
        /// <summary>
        /// Binary layout: an Int32, an Int16, four singles, two bytes, six singles and a byte,
        /// followed by four singles that are discarded, 4+2+16+2+24+1+16 = 65 bytes per changer.
        /// </summary>
        internal void Read(BinaryReader br)
        {
            Type = (ChToolTypeEnum) br.ReadInt32();
            NumPosition = br.ReadInt16();
            FulcroX = br.ReadSingle();
            FulcroY = br.ReadSingle();
            DeltaX = br.ReadSingle();
            DeltaY = br.ReadSingle();
            SolidaleX = br.ReadByte();
            SolidaleY = br.ReadByte();
            QXprelievo = br.ReadSingle();
            QYprelievo = br.ReadSingle();
            TempoCarico = br.ReadSingle();
            TempoScarico = br.ReadSingle();
			TempoBoccolaABoccola = br.ReadSingle();
			AngoloBoccola1 = br.ReadSingle();
            CambioUtensileInTempoMascherato = br.ReadByte();            

            // Skips the four trailing singles so the next changer starts at its own offset.
            for (int i = 0; i < 4; i++)
            {
                br.ReadSingle();
            }
        }
        /// <summary>
        /// Fills fields by child element name. TempoBoccolaABoccola and AngoloBoccola1 have no XML
        /// element, so they keep their binary or default values. Unknown names are passed over, and
        /// any node that is not an element ends the loop.
        /// </summary>
        internal bool Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Type":
                            Type = (ChToolTypeEnum) Int32.Parse(reader.ReadString());
                            break;

                        case "NumberOfBushes":
                            // Int16.Parse throws on text outside -32768 to 32767, and Byte.Parse
                            // throws outside 0 to 255.
                            NumPosition = Int16.Parse(reader.ReadString());
                            break;

                        case "FulcrumX":
                            FulcroX = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                            break;

                        case "FulcrumY":
                            FulcroY = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                            break;

                        case "DeltaX":
                            DeltaX = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                            break;

                        case "DeltaY":
                            DeltaY = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                            break;

                        case "IntegralWithHeadInX":
                            SolidaleX = Byte.Parse(reader.ReadString());
                             break;

                        case "IntegralWithHeadInY":
                            SolidaleY = Byte.Parse(reader.ReadString());
                             break;

                        case "X_PickUp_Coordinate":
                            QXprelievo = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                            break;

                        case "Y_PickUp_Coordinate":
                            QYprelievo = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                             break;

                        case "ToolLoading_WaitingTime":
                             TempoCarico = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                             break;

                        case "ToolUnloading_WaitingTime":
                            TempoScarico = ClassLibraries.Conversion.StringToFloat(reader.ReadString());
                             break;

                        case "ToolChange_InMaskedTime":
                            CambioUtensileInTempoMascherato = Byte.Parse(reader.ReadString());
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
        /// The fulcrum and delta values are written with DoubleToString and the remaining floats
        /// with FloatToString, while the reader parses all of them with StringToFloat.
        /// </summary>
        internal bool Write(XmlWriter writer)
        {
            writer.WriteElementString("Type", ((int) Type).ToString());
            writer.WriteElementString("NumberOfBushes", NumPosition.ToString());
            writer.WriteElementString("FulcrumX", ClassLibraries.Conversion.DoubleToString(FulcroX));
            writer.WriteElementString("FulcrumY", ClassLibraries.Conversion.DoubleToString(FulcroY));
            writer.WriteElementString("DeltaX", ClassLibraries.Conversion.DoubleToString(DeltaX));
            writer.WriteElementString("DeltaY", ClassLibraries.Conversion.DoubleToString(DeltaY));
            writer.WriteElementString("IntegralWithHeadInX", SolidaleX.ToString());
            writer.WriteElementString("IntegralWithHeadInY", SolidaleY.ToString());
            writer.WriteElementString("X_PickUp_Coordinate", ClassLibraries.Conversion.FloatToString(QXprelievo));
            writer.WriteElementString("Y_PickUp_Coordinate", ClassLibraries.Conversion.FloatToString(QYprelievo));
            writer.WriteElementString("ToolLoading_WaitingTime", ClassLibraries.Conversion.FloatToString(TempoCarico));
            writer.WriteElementString("ToolUnloading_WaitingTime", ClassLibraries.Conversion.FloatToString(TempoScarico));
            writer.WriteElementString("ToolChange_InMaskedTime", CambioUtensileInTempoMascherato.ToString());
            return true;
        }
    }
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ParGeneralStruct
    {
        public VersionStruct Version;
        public ChToolInfoStruct[] ChToolInfo;
        /// <summary>
        /// Takes a 0-based index into ChToolInfo; an index outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public ChToolInfoStruct GetChToolInfo(int index)
        {
            return this.ChToolInfo[index];
        }
        public ParGeneralStruct()
        {
            Version = new VersionStruct();
            ChToolInfo = new ChToolInfoStruct[Const.MAX_CHTOOL];
            for (int i = 0; i < Const.MAX_CHTOOL; i++)
            {
                ChToolInfo[i] = new ChToolInfoStruct();
            }
        }
        internal void Read(BinaryReader br)
        {
            Version.Read(br);

            for (int i = 0; i < Const.MAX_CHTOOL; i++)
            {
                ChToolInfo[i].Read(br);
            }
        }

        /// <summary>
        /// A ToolChanger element fills ChToolInfo[Index-1], so Index="2" goes to slot 1, and a
        /// VersionInfo element fills Version. Any other element or node ends the read. A missing
        /// Index makes Int32.Parse throw.
        /// </summary>
        internal bool Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "ToolChanger")
                    {
                        int n = Int32.Parse(reader.GetAttribute("Index"))-1;
                        // The empty-element check used by the corrector table is not applied here,
                        // so an empty ToolChanger still passes control to the changer's reader.
                        ChToolInfo[n].Read(reader);
                    }
                    else if (reader.Name == "VersionInfo")
                    {
                        Version.Read(reader);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                    return true;
            }
            return true;            
        }
        internal bool Write(XmlWriter writer)
        {
            // VersionInfo is written before the changers, but Read accepts the two kinds of
            // element in either order.
            writer.WriteStartElement("VersionInfo");
            Version.Write(writer);
            writer.WriteEndElement();
            for (int i = 0; i < Const.MAX_CHTOOL; i++)
            {
                if (!ChToolInfo[i].IsEmpty)
                {
                    writer.WriteStartElement("ToolChanger");
                    writer.WriteAttributeString("Index", (i + 1).ToString());
                    ChToolInfo[i].Write(writer);
                    writer.WriteEndElement();
                }
            }
            return true;
        }
    }
}
