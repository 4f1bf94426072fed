//********* RecMxDefaultPiece ***********************
using RalneVo.PrinefenMath;
using RalneVo.ClassLibraries;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Struttura di defaault in compilazione.
	/// </summary>
	public class RecMxDefPiece
	{
		public short Codop;				/// <summary>Codice del ciclo gestione pezzi</summary>
		public short NumSideWorked;		/// <summary>Numero della faccia di ingresso CNC utilizzata (1..6 o 77=ABS)</summary>
		public short SideGeo;		// Numero della faccia come da geometria(1..6 , similitudini 7..12, 77=ABS, 78..99 i fondi)
		public short Quadrante;			/// <summary>Quadrante galvanico (1..4)</summary>
		public short ExecutionMode;		/// <summary>Modo di gestione dei Set del pezzo (da revedere)</summary>
		public short WorkField;			/// <summary>Tipo di bloccaggio ( 0=def, 1=sag, 2=sol, 3=fro, 4=din)</summary>
		public double XFieldOffset;		// Offset X di zero lavoro applicato
		public double YFieldOffset;		// Offset Y di zero lavoro applicato
		public double ZFieldOffset;		// Offset Z di zero lavoro applicato
		public double PieceLenght;		// Lunghezza effettiva del pezzo utilizzata
		public double PieceHeight;		// Altezza effettiva del pezzo utilizzata
		public double PieceTickness;		// Spessore effettivo del pezzo utilizzato
		public double OffsetO0;			/// <summary>(=0.00...+999.99) Dimensioni pezzo, distanza oiniziale (rasparità prima orizz.), max=0</summary>
		public double OffsetO1;			/// <summary>(=999.99..0.00) Dimensioni pezzo, dimensione in più in ingresso (rasparità dopo orizz.), max=0</summary>
		public double OffsetO2;			/// <summary>(=0.00...+999.99) Dimensioni pezzo, altezza iniziale (rasparità prima vert.), max=0</summary>
		public double OffsetO3;			/// <summary>(=999.99..0.00) Dimensioni pezzo, dimensione in più in ingresso (rasparità dopo vert.), max=0</summary>
		public double OffsetO4;			/// <summary>(=0.00...+999.99) Dimensioni pezzo, spessore iniziale (rasparità prima morda), max=0</summary>
		public double OffsetO5;			/// <summary>(=999.99..0.00) Dimensioni pezzo, spessore aggiuntivo (spessore grezzo maggiorato), max=0</summary>
		public double OffsetO6;			//A disposizione (ma no)
		public double OffsetO7;
		public double VaribleV0;		///<summary>Neutra</summary>
		public double VaribleV1;		/// <summary>Heavy_Piece / Heavy_Side (ABS) Pezzo tra 16..25 Kg, faccia tra 0,1..6 Kg</summary>
		public double VaribleV2;		/// <summary>Master1 / Master2 (ABS) Il controllo sul setup
		public double VaribleV3;		/// <summary>(=0=No 1=Si) Check project validity according counter. NON USATA </summary>
		public double VaribleV4;		//A disposizione (ma no)
		public double VaribleV5;
		public double VaribleV6;
		public double VaribleV7;
		public short MisureUnit;		/// <summary>(0=mm ; 1=inch) Unità di misura della parte geometrica</summary>
		public short rfApplied;			// Riferimento applicato nella rotazione >0 orig=X=2590 , < 0 orig=X=0
		public short IngSideCalculated;	//rotazione ing. calcolata
		public RecMxDefPiece() {}
	}

	/// <summary>
	/// Struttura della definizione di una faccia in compilazione.
	/// </summary>
	public class  RecMxDefSide
	{
		public short Codop;			///<summary>Codice del ciclo gestione pezzi (per che veniva passato?)</summary>
		public short NumSide;		///<summary>Numero della faccia come da geometria (1..6, 7..12 sim, 77=ABS, 78...99= i vari fondi)</summary>
		public short Orientation;	///<summary>Orientazione di una faccia (1= X parallela a X pezzo (long) 2= X parallela a Y pezzo (larg))</summary>
		public short DirectionX;	///<summary> Direzione di X di faccia parallela (0=stesso di X,1=contrario) NON USATO</summary>
		public short Quadrante;		///<summary>Quadrante galvanico per determinare le rotazioni per trovare la faccia corretta (1..4)</summary>
		public short ZSign;			/// <summary> (-1=Interna, +1=Esterna) Indica segno addi punti di faccia per determinare spessore</summary>
		public Point3D P0;			/// <summary>(X0,Y0,Z0) V. riga 4 Coordinate del punto di riferimento rotazione. X0 sempre 0</summary>
		public Point3D P1;			/// <summary>(X1,Y1,Z1) V. riga 5 Coordinate X della 1ª faccia dopo uno o due punti rotazioni</summary>
		public Point3D P2;			/// <summary>(X2,Y2,Z2) V. riga 6 Coordinate 2ª faccia dopo primi e secondi punti di rotazione.</summary>
		public double XMinIng;		/// <summary>(-999,99...0) Offset X -, per rotazione successive</summary>
		public double XMaxIng;		/// <summary>(0...999,99) Offset X +, per rotazione successive</summary>
		public double YMinIng;		/// <summary>(-999,99...0) Offset Y -, per rotazione successive</summary>
		public double YMaxIng;		/// <summary>(0...999,99) Offset Y +, per rotazione successive</summary>
		public double ZMinIng;		/// <summary>(-999,99...0) Offset Z -, per rotazione successive</summary>
		public double ZMaxIng;		/// <summary>(0...999,99) Offset Z +, per rotazione successive</summary>
		public short NumSimilSide;	///<summary>Faccia che va fatta al posto di quelle oltre 6 per similitudine</summary>
		public Face Face;			/// <summary>Faccia del pezzo</summary>
		public short NumParalleSide;	///<summary>Numero se esiste di faccia parallela a questa (1..6), se superiore a 6 non è bene.</summary>

		public RecMxDefSide() {}
		public RecMxDefSide(RecMxPezzoIn recIn) 
	{
	}	
	public RecMxDefSide Clone()
	{
		RecMxDefSide recDef = new RecMxDefSide();
		recDef.Codop 	= Codop;
		recDef.NumSide 	= NumSide;
		recDef.Orientation 	= Orientation;
		recDef.DirectionX 	= DirectionX;
		recDef.Quadrante 	= Quadrante;	
		recDef.ZSign 	= ZSign;	
		recDef.P0.X	= P0.X;
		recDef.P0.Y	= P0.Y;
		recDef.P0.Z	= P0.Z;
		recDef.P1.X	= P1.X;
		recDef.P1.Y	= P1.Y;
		recDef.P1.Z	= P1.Z;
		recDef.P2.X	= P2.X;
		recDef.P2.Y	= P2.Y;
		recDef.P2.Z	= P2.Z;
		recDef.XMinIng = XMinIng;
		recDef.XMaxIng = XMaxIng;
		recDef.YMinIng = YMinIng;
		recDef.YMaxIng = YMaxIng;
		recDef.ZMinIng = ZMinIng;
		recDef.ZMaxIng = ZMaxIng;
		recDef.NumSimilSide	= NumSimilSide;
		recDef.Face	= Face.Clone();
		recDef.NumParalleSide	= NumParalleSide;
		return recDef;
	}


		public void CompileParallelInformation(System.Collections.Hashtable sideInfoList)
		{	
			NumParalleSide = 0;
			if (NumSide <= 6) return;
			for(short j=1;j<=6;j++)
			{
				RecMxDefSide rmdI = (RecMxDefSide)sideInfoList[j];
				if(rmdI == null) continue;
				if(Face.ParallelFace(rmdI.Face))
				{
					NumParalleSide = j;
					break;
				}
			}
		}
	}
}
