//*** MxPezzoInTable *********************

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Struttura di caricameto tavola in ingresso.
	/// Tutti i dati sono un duplicato cloen di quelli in ingresso aggiutnati di un indice. 
	/// </summary>
	public class MxPezzoInTable 
	{
		/// <summary>
		/// Holds whatever table.Clone() returned. All properties of this class read from it, and
		/// none of them writes to it.
		/// </summary>
		private RecMxPezzoIn	campi;		
		/// <summary>
		/// Public and not set by the constructor, so it stays 0 until a caller assigns it. Row
		/// reads it back.
		/// </summary>
		public  int				idx;

		/// <summary>
		/// The clone is taken at construction, so a null table throws NullReferenceException here
		/// instead of failing later inside a property getter.
		/// </summary>
		public MxPezzoInTable(RecMxPezzoIn table)
		{
			campi  = table.Clone();
		}

		//properties
		public int Row {
			// Row returns the assigned idx, not a field of the wrapped record, so two wrappers
			// built from equal records can still differ in Row.
			get {return idx;}
		}
		/// <summary>
		/// From here on each property is get-only and forwards the field of the same name on campi.
		/// Through this class the record can only be read, while idx stays writable.
		/// </summary>
		public int CodOp {
			get {return campi.CodOp;}
		}
		public int Side {
			get {return campi.Side;}
		}
		public int NProg {
			get {return campi.NProg;}
		}
		public short	WorkType {
			get {return campi.WorkType;}
		}
		public short	SubWorkType {
			get {return campi.SubWorkType;}
		}
		public double	FieldO {
			get {return campi.FieldO;}
		}
		public double	FieldL {
			get {return campi.FieldL;}
		}
		public double	FieldK {
			get {return campi.FieldK;}
		}
		public double	FieldM {
			get {return campi.FieldM;}
		}
		public short	SubGroupType {
			get {return campi.SubGroupType;}
		}
		public short	Machine {
			get {return campi.Machine;}
		}
		public short	Group {
			get {return campi.Group;}
		}
		public int	SubGroup {
			get {return campi.SubGroup;}
		}
		public int	Tool {
			get {return campi.Tool;}
		}
		public short	ToolType {
			get {return campi.ToolType;}
		}
		public double	ToolFi {
			get {return campi.ToolFi;}
		}
		public short	CRF {
			get {return campi.CRF;}
		}
		public double	ValCRF {
			get {return campi.ValCRF;}
		}
		public double	ToolUsura {
			get {return campi.ToolUsura;}
		}
		public double	CentreX {
			get {return campi.CentreX;}
		}
		public double	CentreY {
			get {return campi.CentreY;}
		}
		public double	CentreZ {
			get {return campi.CentreZ;}
		}
		public double	QX1 {
			get {return campi.QX1;}
		}
		public double	QY1 {
			get {return campi.QY1;}
		}
		public double	QZ1 {
			get {return campi.QZ1;}
		}	
		public double	QuotaX {
			get {return campi.QuotaX;}
		}
		public double	QuotaY {
			get {return campi.QuotaY;}
		}
		public double	QuotaZ {
			get {return campi.QuotaZ;}
		}
		public double	QuotaC {
			get {return campi.QuotaC;}
		}
		public double	QuotaB {
			get {return campi.QuotaB;}
		}
		public int	Tool2 {
			get {return campi.Tool2;}
		}
		public int	Tool3 {
			get {return campi.Tool3;}
		}
		public int	Tool4 {
			get {return campi.Tool4;}
		}
		public int	Tool5 {
			get {return campi.Tool5;}
		}
		public int	Tool6 {
			get {return campi.Tool6;}
		}
		public double	QRe {
			get {return campi.QRe;}
		}
		public double	QRu {
			get {return campi.QRu;}
		}
		public float VRe {
			get {return campi.VRe;}
		}
		public float VRot {
			get {return campi.VRot;}
		}
		public short	Pistoni {
			get {return campi.Pistoni;}
		}
		public float Gen1 {
			get {return campi.Gen1;}
		}
		public float Gen2 {
			get {return campi.Gen2;}
		}
		public double	FieldS {
			get {return campi.FieldS;}
		}
		public double	FlagOptiS {
			get {return campi.FlagOptiS;}
		}
		public double	FieldS1 {
			get {return campi.FieldS1;}
		}
		public double	FlagOptiS1 {
			get {return campi.FlagOptiS1;}
		}
		public double	FieldS2 {
			get {return campi.FieldS2;}
		}
		public double	FlagOptiS2 {
			get {return campi.FlagOptiS2;}
		}
		public double	FieldS3 {
			get {return campi.FieldS3;}
		}
		public double	FlagOptiS3 {
			get {return campi.FlagOptiS3;}
		}
		public double	FieldS4 {
			get {return campi.FieldS4;}
		}
		public double	FlagOptiS4 {
			get {return campi.FlagOptiS4;}
		}
		public double	M1 {
			get {return campi.M1;}
		}
		public double	M2 {
			get {return campi.M2;}
		}
		public double	M3 {
			get {return campi.M3;}
		}
		public double	Rotation {
			get {return campi.Rotation;}
		}
		public float Gen3 {
			get {return campi.Gen3;}
		}
		public float Gen4 {
			get {return campi.Gen4;}
		}
		public float Gen5 {
			get {return campi.Gen5;}
		}
	}

}
