using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	#region Speed
	//----------------
	//---- SpeedStruct
	//----------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class SpeedStruct
	{
		/// <summary>
		/// Eleven feed and percentage values, each with one XML element name and one four-byte slot
		/// in the binary block, read in declaration order.
		/// </summary>
		public float VelInterpRouter;
		public float VelInterpBlade;
		public float VelInHorDrill;
		public float VelInVerDrill;
		public float VelInRouter;
		public float VelInBlade;
		public float VelInInsert;
		public float VelInMeasure;
		public float VelInsertedArc;
		public float PercRallIn;
		public float PercRallOut;

		/// <summary>
		/// These six floats only occupy their slots in the binary block; Read(BinaryReader)
		/// consumes them so that the three RPM integers after them come from the right offset.
		/// </summary>
		private float other0;
		private float other1;
		private float other2;
		private float other3;
		private float other4;
		private float other5;
		public int MaxRPMRouter;
		public int MaxRPMBlade;
		public int MaxRPMDrill;
		
		/// <summary>
		/// Expects the reader on the enclosing element's start tag (WorkingFeed in
		/// ParMachineStruct). Each Read steps to the next child, and ReadString consumes that
		/// child's text, so the following Read lands on the next sibling. The loop ends at the
		/// first node that is not an element start tag, normally the parent's end tag. An element
		/// whose name is not listed is not consumed, so the next Read steps into its content. The
		/// method always returns true; bad text surfaces as an exception.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			while(reader.Read())
			{
				// This break is also how the method hands control back: the reader is left on the
				// parent's end tag, and the caller's own Read moves past it.
				if(reader.NodeType!=XmlNodeType.Element)break;
				switch(reader.Name)
				{
					case "Routers_MaxInterpolationFeed": 
						VelInterpRouter=Conversion.StringToFloat(reader.ReadString());
						break;
					case "Blade_MaxInterpolationFeed": 
						VelInterpBlade=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_LateralHoles": 
						VelInHorDrill=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_VerticalHoles": 
						VelInVerDrill=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_Routers": 
						VelInRouter=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_Blades": 
						VelInBlade=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_Inserters": 
						VelInInsert=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InSpeed_Probe": 
						VelInMeasure=Conversion.StringToFloat(reader.ReadString());
						break;
					case "InsertedFilletFeed": 
						VelInsertedArc=Conversion.StringToFloat(reader.ReadString());
						break;
					case "SlowingPercentage_OnEntry": 
						PercRallIn=Conversion.StringToFloat(reader.ReadString());
						break;
					case "SlowingPercentage_OnExit": 
						PercRallOut=Conversion.StringToFloat(reader.ReadString());
						break;
					case "MaxRPM_Router": 
						// The RPM values use int.Parse rather than Conversion, so text such as
						// "12000.5" throws FormatException instead of being converted.
						MaxRPMRouter=int.Parse(reader.ReadString());
						break;
					case "MaxRPM_Blade": 
						MaxRPMBlade=int.Parse(reader.ReadString());
						break;
					case "MaxRPM_Spindle": 
						MaxRPMDrill=int.Parse(reader.ReadString());
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads 17 singles and 3 Int32 values in a fixed order, which is 17 × 4 + 3 × 4 = 80
		/// bytes. Reordering these lines shifts every later value in ParMachineStruct.Read.
		/// </summary>
		internal void Read(BinaryReader br)
		{
			VelInterpRouter=br.ReadSingle();
			VelInterpBlade=br.ReadSingle();
			VelInHorDrill=br.ReadSingle();
			VelInVerDrill=br.ReadSingle();
			VelInRouter=br.ReadSingle();
			VelInBlade=br.ReadSingle();
			VelInInsert=br.ReadSingle();
			VelInMeasure=br.ReadSingle();
			VelInsertedArc=br.ReadSingle();
			PercRallIn=br.ReadSingle();
			PercRallOut=br.ReadSingle();
			other0=br.ReadSingle();
			other1=br.ReadSingle();
			other2=br.ReadSingle();
			other3=br.ReadSingle();
			other4=br.ReadSingle();
			other5=br.ReadSingle();
			MaxRPMRouter=br.ReadInt32();
			MaxRPMBlade=br.ReadInt32();
			MaxRPMDrill=br.ReadInt32();
		}

		/// <summary>
		/// Uses the same element names as Read(XmlReader), so the output round-trips. The six
		/// private floats are not written. The caller must already have opened the enclosing
		/// element.
		/// </summary>
		internal bool Write(XmlWriter writer)
		{
			writer.WriteElementString("Routers_MaxInterpolationFeed",Conversion.FloatToString(VelInterpRouter));
			writer.WriteElementString("Blade_MaxInterpolationFeed",Conversion.FloatToString(VelInterpBlade));
			writer.WriteElementString("InSpeed_LateralHoles",Conversion.FloatToString(VelInHorDrill));
			writer.WriteElementString("InSpeed_VerticalHoles",Conversion.FloatToString(VelInVerDrill));
			writer.WriteElementString("InSpeed_Routers",Conversion.FloatToString(VelInRouter));
			writer.WriteElementString("InSpeed_Blades",Conversion.FloatToString(VelInBlade));
			writer.WriteElementString("InSpeed_Inserters",Conversion.FloatToString(VelInInsert));
			writer.WriteElementString("InSpeed_Probe",Conversion.FloatToString(VelInMeasure));
			writer.WriteElementString("InsertedFilletFeed",Conversion.FloatToString(VelInsertedArc));
			writer.WriteElementString("SlowingPercentage_OnEntry",Conversion.FloatToString(PercRallIn));
			writer.WriteElementString("SlowingPercentage_OnExit",Conversion.FloatToString(PercRallOut));
			writer.WriteElementString("MaxRPM_Router",MaxRPMRouter.ToString());
			writer.WriteElementString("MaxRPM_Blade",MaxRPMBlade.ToString());
			writer.WriteElementString("MaxRPM_Spindle",MaxRPMDrill.ToString());

			return true;
		}
	}
	#endregion

	#region Clearance
	//---------------------
	//---- DefaultAirQuotaStruct
	//---------------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class DefaultAirQuotaStruct
	{
		/// <summary>
		/// Fourteen clearance and limit values; all of them go through XML, but only the first
		/// eight have slots in the binary block.
		/// </summary>
		public double DefaultAirRouter;
		public double DefaultAirBlade;
		public double DefaultAirHor;
		public double DefaultAirLateral;
		public double DefaultAirVer;
		public double DefaultAirInsert;
		public double MaxStopHeight;
		public double MaxVicesHeight;
		public double MaxPieceHeight;
		public double FreeBackSpace;
		public double FreeFrontSpace;
		public double FreeSpaceUnderPod;
		public double MaxYPosition;
		public double MinZPosition;

		/// <summary>
		/// Five binary-only doubles that keep the block's length; XML never reads or writes them.
		/// </summary>
		private double other0;
		private double other1;
		private double other2;
		private double other3;
		private double other4;

		/// <summary>
		/// Reads 13 doubles, 8 × 13 = 104 bytes: eight public values followed by the five private
		/// ones. MaxPieceHeight through MinZPosition have no slot here and keep whatever they held
		/// before, which is 0.0 on a new instance.
		/// </summary>
		internal void Read(BinaryReader br)
		{
			DefaultAirRouter=br.ReadDouble();
			DefaultAirBlade=br.ReadDouble();
			DefaultAirHor=br.ReadDouble();
			DefaultAirLateral=br.ReadDouble();
			DefaultAirVer=br.ReadDouble();
			DefaultAirInsert=br.ReadDouble();
			MaxStopHeight=br.ReadDouble();
			MaxVicesHeight=br.ReadDouble();
			other0=br.ReadDouble();
			other1=br.ReadDouble();
			other2=br.ReadDouble();
			other3=br.ReadDouble();
			other4=br.ReadDouble();
		}

		/// <summary>
		/// Same loop contract as SpeedStruct.Read(XmlReader). It stops at the first non-element
		/// node and covers all fourteen public values.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			while(reader.Read())
			{
				if(reader.NodeType!=XmlNodeType.Element)break;
				switch(reader.Name)
				{
					case "Routers_Clearance": 
						DefaultAirRouter=Conversion.StringToDouble(reader.ReadString());
						break;
					case "Blades_Clearance": 
						DefaultAirBlade=Conversion.StringToDouble(reader.ReadString());
						break;
					case "HorizontalDrills_Clearance": 
						DefaultAirHor=Conversion.StringToDouble(reader.ReadString());
						break;
					case "LateralDrills_Clearance": 
						DefaultAirLateral=Conversion.StringToDouble(reader.ReadString());
						break;
					case "VerticalDrills_Clearance": 
						DefaultAirVer=Conversion.StringToDouble(reader.ReadString());
						break;
					case "InserterTools_Clearance": 
						DefaultAirInsert=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MaxStops_Height": 
						MaxStopHeight=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MaxVices_Height": 
						MaxVicesHeight=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MaxPiece_Height": 
						MaxPieceHeight=Conversion.StringToDouble(reader.ReadString());
						break;
					case "FreeBackSpace": 
						FreeBackSpace=Conversion.StringToDouble(reader.ReadString());
						break;
					case "FreeFrontSpace": 
						FreeFrontSpace=Conversion.StringToDouble(reader.ReadString());
						break;
					case "FreeSpaceUnderPod": 
						FreeSpaceUnderPod=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MaxYPosition": 
						MaxYPosition=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MinZPosition": 
						MinZPosition=Conversion.StringToDouble(reader.ReadString());
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes all fourteen public values, including the six the binary block lacks.
		/// ParMachineStruct wraps them in an AirCoordinates element.
		/// </summary>
		internal bool Write(XmlWriter writer)
		{
			writer.WriteElementString("Routers_Clearance",Conversion.DoubleToString(DefaultAirRouter));
			writer.WriteElementString("Blades_Clearance",Conversion.DoubleToString(DefaultAirBlade));
			writer.WriteElementString("HorizontalDrills_Clearance",Conversion.DoubleToString(DefaultAirHor));
			writer.WriteElementString("LateralDrills_Clearance",Conversion.DoubleToString(DefaultAirLateral));
			writer.WriteElementString("VerticalDrills_Clearance",Conversion.DoubleToString(DefaultAirVer));
			writer.WriteElementString("InserterTools_Clearance",Conversion.DoubleToString(DefaultAirInsert));
			writer.WriteElementString("MaxStops_Height",Conversion.DoubleToString(MaxStopHeight));
			writer.WriteElementString("MaxVices_Height",Conversion.DoubleToString(MaxVicesHeight));
			writer.WriteElementString("MaxPiece_Height",Conversion.DoubleToString(MaxPieceHeight));
			writer.WriteElementString("FreeBackSpace",Conversion.DoubleToString(FreeBackSpace));
			writer.WriteElementString("FreeFrontSpace",Conversion.DoubleToString(FreeFrontSpace));
			writer.WriteElementString("FreeSpaceUnderPod",Conversion.DoubleToString(FreeSpaceUnderPod));
			writer.WriteElementString("MaxYPosition",Conversion.DoubleToString(MaxYPosition));
			writer.WriteElementString("MinZPosition",Conversion.DoubleToString(MinZPosition));

			return true;
		}
	}
	#endregion

	#region Fields
	//------------
	//---- Field
	//------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class FieldStruct
	{
		/// <summary>
		/// One field's origin offset and its kind; the same layout is used for all sixteen entries
		/// in FieldsStruct.
		/// </summary>
		public double OffSetX;
		public double OffSetY;
		public FieldKindEnum FieldKind;

		/// <summary>
		/// Each instance takes 8 + 8 + 4 = 20 bytes of the stream.
		/// </summary>
		internal void Read (BinaryReader br)
		{
			OffSetX=br.ReadDouble();
			OffSetY=br.ReadDouble();
			// An enum cast from int does not check range, so any integer is stored, including one
			// with no named FieldKindEnum member.
			FieldKind=(FieldKindEnum)br.ReadInt32();
		}

		/// <summary>
		/// Called with the reader on a Field start tag; it reads OffsetX, OffsetY and FieldKind
		/// children until the Field end tag.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			while(reader.Read())
			{
				if(reader.NodeType!=XmlNodeType.Element)break;
				switch(reader.Name)
				{
					case "OffsetX":
						OffSetX=Conversion.StringToDouble(reader.ReadString());
						break;
					case "OffsetY":
						OffSetY=Conversion.StringToDouble(reader.ReadString());
						break;
					// FieldKind is stored in XML as its integer value, matching the cast in Write.
					case "FieldKind": FieldKind=(FieldKindEnum)int.Parse(reader.ReadString());
						break;
				}
			}
			return true;
		}

		internal bool Write(XmlWriter writer)
		{
			writer.WriteElementString("OffsetX",Conversion.DoubleToString(OffSetX));
			writer.WriteElementString("OffsetY",Conversion.DoubleToString(OffSetY));
			writer.WriteElementString("FieldKind",((int)FieldKind).ToString());
			return true;
		}
	}

	/// <summary>
	/// Groups eight named fields (N, T, A, M and their 2 variants) with three mirror and pushing
	/// references. XML identifies each field by its FieldName attribute rather than by position.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class FieldsStruct			
	{
		public FieldStruct NField;
		public FieldStruct TField;
		public FieldStruct AField;
		public FieldStruct MField;
		public FieldStruct N2Field;
		public FieldStruct T2Field;
		public FieldStruct A2Field;
		public FieldStruct M2Field;

		/// <summary>
		/// Eight binary-only entries that keep the block length. They are allocated so that
		/// Read(BinaryReader) can fill them, and XML never reaches them.
		/// </summary>
		private FieldStruct other0;
		private FieldStruct other1;
		private FieldStruct other2;
		private FieldStruct other3;
		private FieldStruct other4;
		private FieldStruct other5;
		private FieldStruct other6;
		private FieldStruct other7;

		/// <summary>
		/// In XML these three values are attributes of MachineFields, not child elements; in binary
		/// they are two bytes and an Int16 at the end of the block.
		/// </summary>
		public byte MirrBattNor;
		public byte NoBattMirr;
		public short YField;
	
		/// <summary>
		/// Every FieldStruct, including the private ones, must exist before either Read runs,
		/// because both Read methods call into them without null checks.
		/// </summary>
		public FieldsStruct ()
		{
			NField=new FieldStruct();
			TField=new FieldStruct();
			AField=new FieldStruct();
			MField=new FieldStruct();
			N2Field=new FieldStruct();
			T2Field=new FieldStruct();
			A2Field=new FieldStruct();
			M2Field=new FieldStruct();
			other0=new FieldStruct();
			other1=new FieldStruct();
			other2=new FieldStruct();
			other3=new FieldStruct();
			other4=new FieldStruct();
			other5=new FieldStruct();
			other6=new FieldStruct();
			other7=new FieldStruct();
		}

		/// <summary>
		/// 16 fields × 20 bytes = 320, plus 1 + 1 + 2 = 324 bytes per group.
		/// </summary>
		internal void Read(BinaryReader br)
		{
			NField.Read(br);
			TField.Read(br);
			AField.Read(br);
			MField.Read(br);
			N2Field.Read(br);
			T2Field.Read(br);
			A2Field.Read(br);
			M2Field.Read(br);
			other0.Read(br);
			other1.Read(br);
			other2.Read(br);
			other3.Read(br);
			other4.Read(br);
			other5.Read(br);
			other6.Read(br);
			other7.Read(br);
			MirrBattNor=br.ReadByte();
			NoBattMirr=br.ReadByte();
			YField=br.ReadInt16();
		}

		internal bool Read(XmlReader reader)
		{
			// Declared outside the loop, so a Field with no FieldName attribute reuses the
			// previous Field's name. Only the first such element falls back to "N".
			string Attribute="N";

			// Attributes are taken only when the reader sits on the MachineFields start tag
			// itself. ParMachineStruct leaves it there, because GetAttribute does not move the
			// reader.
			if(reader.NodeType==XmlNodeType.Element&&reader.Name=="MachineFields" && reader.HasAttributes)
			{
				while(reader.MoveToNextAttribute())
				{
					switch(reader.Name)
					{
						case "PushingReference":
							YField=short.Parse(reader.Value);
							break;
						case "MirrorOnNormalFieldReference":
							MirrBattNor=byte.Parse(reader.Value);
							break;
						case "NormalOnMirrorFieldReference":
							NoBattMirr=byte.Parse(reader.Value);
							break;
					}
				}
				// Returns from the attribute nodes to the element, so the next Read steps into its
				// children.
				reader.MoveToElement();
			}

			while(reader.Read())
			{
				// Stops at the first node that is not a Field start tag, normally the
				// MachineFields end tag. Any other child element therefore ends the scan of the
				// group.
				if(reader.NodeType!=XmlNodeType.Element||reader.Name!="Field")break;
				switch (reader.Name)
				{
					case "Field":
						if(reader.HasAttributes)
						{
							while(reader.MoveToNextAttribute())
							{
								switch(reader.Name)
								{
									case "FieldName":
										Attribute=reader.Value;
										break;
								}
							}
							// Puts the reader back on the Field start tag so that
							// FieldStruct.Read's first Read moves to its OffsetX child.
							reader.MoveToElement();
						}

						// A FieldName outside these eight matches no case, so that Field's content
						// is not read here.
						switch (Attribute)
						{
							case "N": 
								NField.Read(reader);
								break;
							case "T":
								TField.Read(reader);
								break;
							case "A":
								AField.Read(reader);
								break;
							case "M":
								MField.Read(reader);
								break;
							case "N2":
								N2Field.Read(reader);
								break;
							case "T2":
								T2Field.Read(reader);
								break;
							case "A2":
								A2Field.Read(reader);
								break;
							case "M2":
								M2Field.Read(reader);
								break;
						}
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Attributes are written first. The caller must have just opened MachineFields, as
		/// ParMachineStruct does after writing Index, because XmlWriter rejects attributes once
		/// child content has started. Only the eight named fields are written, each as a Field
		/// element tagged with its FieldName.
		/// </summary>
		internal bool Write(XmlWriter writer)
		{
			writer.WriteAttributeString("PushingReference",YField.ToString());
			writer.WriteAttributeString("MirrorOnNormalFieldReference",MirrBattNor.ToString());
			writer.WriteAttributeString("NormalOnMirrorFieldReference",NoBattMirr.ToString());

			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","N");
			NField.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","T");
			TField.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","A");
			AField.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","M");
			MField.Write(writer);
			writer.WriteEndElement();

			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","N2");
			N2Field.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","T2");
			T2Field.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","A2");
			A2Field.Write(writer);
			writer.WriteEndElement();
		
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("FieldName","M2");
			M2Field.Write(writer);
			writer.WriteEndElement();

			return true;
		}
	}
	#endregion

	#region ParHead
	//------------------
	//---- ParHeadStruct
	//------------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class ParHeadStruct
	{
		/// <summary>
		/// Head origin offsets, Y2 limits and minimum heights, plus a tool-range string.
		/// </summary>
		public double Offs0X;
		public double Offs0Y;
		public double Offs0Z;
		public double QuotaMinY2;
		public double QuotaMaxY2;
		public double HeadHeight;
		public double DrillHeadHeight;
		/// <summary>
		/// RangeTools has no slot in the binary block; it is set only by Read(XmlReader).
		/// </summary>
		public string RangeTools;

		private double other0;
		private double other1;
		private double other2;
		private double other3;
		private double other4;
		/// <summary>
		/// Excluded from the COM interface while the rest of the class stays exposed; neither Read
		/// nor Write touches it.
		/// </summary>
		[ComVisible(false)]public ArrayList PositionsDrillHead;

		/// <summary>
		/// Reads 7 public and 5 private doubles, 12 × 8 = 96 bytes. RangeTools keeps its previous
		/// value, which is null on a new instance.
		/// </summary>
		internal void Read(BinaryReader br)
		{
			Offs0X=br.ReadDouble ();
			Offs0Y=br.ReadDouble ();
			Offs0Z=br.ReadDouble ();
			QuotaMinY2=br.ReadDouble ();
			QuotaMaxY2=br.ReadDouble ();
			HeadHeight=br.ReadDouble ();
			DrillHeadHeight=br.ReadDouble ();
			other0=br.ReadDouble ();
			other1=br.ReadDouble ();
			other2=br.ReadDouble ();
			other3=br.ReadDouble ();
			other4=br.ReadDouble ();
		}

		/// <summary>
		/// Same loop contract as the other XML readers: the reader starts on HeadOffset and ends on
		/// its end tag.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType!=XmlNodeType.Element)break;
				switch (reader.Name)
				{
					case "OffsetX_Head":
						Offs0X=Conversion.StringToDouble(reader.ReadString());
						break;
					case "OffsetY_Head":
						Offs0Y=Conversion.StringToDouble(reader.ReadString());
						break;
					case "OffsetZ_Head":
						Offs0Z=Conversion.StringToDouble(reader.ReadString());
						break;
					case "LimitMin_Y2":
						QuotaMinY2=Conversion.StringToDouble(reader.ReadString());
						break;
					case "LimitMax_Y2":
						QuotaMaxY2=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MinimumHead_Height":
						HeadHeight=Conversion.StringToDouble(reader.ReadString());
						break;
					case "MinimumDrillHead_Height":
						DrillHeadHeight=Conversion.StringToDouble(reader.ReadString());
						break;
					case "RangeTools":
						RangeTools=reader.ReadString();
						break;
				}
			}
			return true;
		}

		internal bool Write(XmlWriter writer)
		{

			writer.WriteElementString("OffsetX_Head",Conversion.DoubleToString(Offs0X));
			writer.WriteElementString("OffsetY_Head",Conversion.DoubleToString(Offs0Y));
			writer.WriteElementString("OffsetZ_Head",Conversion.DoubleToString(Offs0Z));
			writer.WriteElementString("LimitMin_Y2",Conversion.DoubleToString(QuotaMinY2));
			writer.WriteElementString("LimitMax_Y2",Conversion.DoubleToString(QuotaMaxY2));
			writer.WriteElementString("MinimumHead_Height",Conversion.DoubleToString(HeadHeight));
			writer.WriteElementString("MinimumDrillHead_Height",Conversion.DoubleToString(DrillHeadHeight));
			// Written as plain text with no conversion, mirroring the ReadString in Read.
			writer.WriteElementString("RangeTools",RangeTools);
			
			return true;
		}
	}
	#endregion

	//-----------------
	//---- ParMachineStruct
	//-----------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class ParMachineStruct
	{
		/// <summary>
		/// Fields and ParHead always hold four entries, created in the constructor. Both Read
		/// methods index them directly.
		/// </summary>
		public SpeedStruct Speed;
		public DefaultAirQuotaStruct DefaultAir;
		public FieldsStruct[] Fields;

		public ParHeadStruct[] ParHead;

		/// <summary>
		/// Valid indexes are 0 to 3; any other value throws IndexOutOfRangeException.
		/// </summary>
		public FieldsStruct GetFields (int index)
		{
			return Fields[index];
		}

		public ParHeadStruct GetParHead (int index)
		{
			return ParHead[index];
		}

		/// <summary>
		/// Allocates every sub-object before any Read, since neither Read method creates objects.
		/// </summary>
		public ParMachineStruct ()
		{
			Speed=new SpeedStruct();
			DefaultAir=new DefaultAirQuotaStruct();
			Fields=new FieldsStruct[4];
			for (int i=0;i<4;i++) Fields[i]=new FieldsStruct();
			ParHead=new ParHeadStruct[4];
			for (int i=0;i<4;i++) ParHead[i]=new ParHeadStruct();
		}

		/// <summary>
		/// The order here is the block layout: 80 bytes of speeds, 104 of clearances, 4 × 324 of
		/// fields, then 4 × 96 of heads, 1864 bytes in all.
		/// </summary>
		internal void Read(BinaryReader br)
		{
			Speed.Read(br);
			DefaultAir.Read(br);
			for (int i=0;i<4;i++) Fields[i].Read(br);
			for (int i=0;i<4;i++) ParHead[i].Read(br);
		}

		/// <summary>
		/// Expects the reader on the parent element's start tag. Each child reader returns on its
		/// element's end tag, so the next Read reaches the following sibling.
		/// </summary>
		internal bool Read(XmlReader reader)
		{
			int index;
			while (reader.Read())
			{
				if (reader.NodeType!=XmlNodeType.Element)break;
				switch (reader.Name)
				{
					case "WorkingFeed":
						Speed.Read(reader);
						break;
					case "AirCoordinates":
						DefaultAir.Read(reader);
						break;
					case "MachineFields":
						// Index and Group are 1-based in XML: Index="2" fills Fields[1]. A missing
						// attribute makes int.Parse(null) throw ArgumentNullException, and "0" or
						// "5" throws IndexOutOfRangeException.
						index=int.Parse(reader.GetAttribute("Index"))-1;
						Fields[index].Read(reader);
						break;
					case "HeadOffset":
						index=int.Parse(reader.GetAttribute("Group"))-1;
						ParHead[index].Read(reader);
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the 1-based Index and Group values that Read subtracts one from. The caller must
		/// already have opened the root element that holds these children.
		/// </summary>
		internal bool Write(XmlWriter writer)
		{
			writer.WriteStartElement("WorkingFeed");
			Speed.Write(writer);
			writer.WriteEndElement();
			
			writer.WriteStartElement("AirCoordinates");
			DefaultAir.Write(writer);
			writer.WriteEndElement();

			for (int i=0;i<4;i++)
			{
				writer.WriteStartElement("MachineFields");
				writer.WriteAttributeString("Index",(i+1).ToString());
				Fields[i].Write(writer);
				writer.WriteEndElement();
			}

			for (int i=0;i<4;i++)
			{
				writer.WriteStartElement("HeadOffset");
				writer.WriteAttributeString("Group",(i+1).ToString());
				ParHead[i].Write(writer);
				writer.WriteEndElement();
			}

			return true;
		}
	}
}
