/*
 * Builds the fixed output records that frame a program: a piece-loading command from the program
 * settings, a side-geometry command from one side definition, and a bare end-unloading command.
 * Each method creates a fresh record, fills only the fields its command uses, and keeps no state
 * between calls.
 */
using System.Collections;

using RalneVo.ClassLibraries;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for LoadingUnloading.
	/// </summary>
	internal class LoadingUnloading
	{
		public static RecMxPezzoOut CompileLoading(ProgramInfo pgmInfo, long progrParameters)
		{
			RecMxPezzoOut recout = new RecMxPezzoOut();

			recout.CodOp = (int)Command.LoadingPiece;
			recout.qX = pgmInfo.L;
			recout.qY = pgmInfo.H;
			recout.qZ = pgmInfo.S;
			recout.Orig = (int)pgmInfo.unit;
			recout.Nmacch = (int)progrParameters;
			recout.Gint1 = 0;// Flag = 0 inizio del programma
			recout.Gint2 = pgmInfo.outfit;
			// Piece offsets are copied as they are when the unit is millimetres; otherwise they
			// are multiplied by 25.4, the inch-to-millimetre factor, so 2 becomes 50.8.
			if(Utility.GetMeasureUnit() == measureUnit.Millimeter)
			{
				recout.qI = pgmInfo.pgmOffsetPiece.X;
				recout.qJ = pgmInfo.pgmOffsetPiece.Y;
				recout.qK = pgmInfo.pgmOffsetPiece.Z;
			}
			else
			{
				recout.qI = pgmInfo.pgmOffsetPiece.X * 25.4;
				recout.qJ = pgmInfo.pgmOffsetPiece.Y * 25.4;
				recout.qK = pgmInfo.pgmOffsetPiece.Z * 25.4;
			}
			recout.qRe = pgmInfo.pgmOffsetField.X;
			recout.qLav = pgmInfo.pgmOffsetField.Y;
			recout.qRu = pgmInfo.pgmOffsetField.Z;
			recout.Linea = (short)pgmInfo.compileMode;

			recout.RotMand = (short)pgmInfo.pgmField;

			recout.T[(int)SSG32_0.yAreaType] = (short)pgmInfo.yAreaType;
			recout.Diametro = pgmInfo.mirrorY?1:0;	// parametro usato per specchiatura in Y
			recout.S = 0;
			recout.S1 = 0;
			recout.S2 = 0;
			recout.S3 = 0;
			recout.S4 = 0;
			return recout;
		}
		
		
		public static RecMxPezzoOut CompileSideInfo(RecMxPezzoIn rec, Hashtable sideInfoList)
		{
			RecMxPezzoOut recout = new RecMxPezzoOut();
			// The Hashtable gives null for a side that is not in the table, and the first access
			// to its points then throws.
			RecMxDefSide 	sideInfo = (RecMxDefSide)sideInfoList[rec.Side];
			
			recout.CodOp = (int)Command.ModifySideGeometry;
			recout.Faccia = rec.Side;
			// qX and qY are the distances from P0 to P1 and from P0 to P2; for example, P0 (0,0,0)
			// and P1 (300,0,0) give qX 300.
			recout.qX = RalneVo.PrinefenMath.Point3D.DistanceFromPoint(new RalneVo.PrinefenMath.Point3D(sideInfo.P0.X, sideInfo.P0.Y, sideInfo.P0.Z), 
																new RalneVo.PrinefenMath.Point3D(sideInfo.P1.X, sideInfo.P1.Y, sideInfo.P1.Z));
			
			recout.qY = RalneVo.PrinefenMath.Point3D.DistanceFromPoint(new RalneVo.PrinefenMath.Point3D(sideInfo.P0.X, sideInfo.P0.Y, sideInfo.P0.Z), 
																new RalneVo.PrinefenMath.Point3D(sideInfo.P2.X, sideInfo.P2.Y, sideInfo.P2.Z));
			
			recout.Orig = rec.NProg;
			recout.Nmacch = rec.WorkType;
			recout.Ngroup = rec.SubWorkType;
			recout.Gint1 = sideInfo.NumSimilSide;
			recout.qZ = sideInfo.P0.X;
			recout.qA = sideInfo.P0.Y;
			recout.qB = sideInfo.P0.Z;
			recout.qI = sideInfo.P1.X;
			recout.qJ = sideInfo.P1.Y;
			recout.qK = sideInfo.P1.Z;
			recout.qRe = sideInfo.P2.X;
			recout.qLav = sideInfo.P2.Y;
			recout.qRu = sideInfo.P2.Z;
			return recout;
		}

		public static RecMxPezzoOut CompileUnloading()
		{
			RecMxPezzoOut recout = new RecMxPezzoOut();
			
			recout.CodOp = (int)Command.EndUnLoading;
			return recout;
		}
	}
}
