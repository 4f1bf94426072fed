/*
 * Computes the working and air-height extremes of a tool move on one face. ComputeIngProfile picks
 * the fulcrum and length-reduction values for the tool, CompileProfile fills the four points in
 * face-local coordinates, and those points are then converted to absolute coordinates and shifted
 * by the corrector values. The four public points hold valid values only after ComputeIngProfile
 * has run.
 */
using System;

using RalneVo.PrinefenMath;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for Profile.
	/// </summary>
	internal class Profile
	{
		// 3d points
		public Point3D minLavoro;
		public Point3D maxLavoro;
		public Point3D minAria;
		public Point3D maxAria;

		public void ComputeIngProfile(RecMxPezzoIn rec, Face face, int similSide, double quotaC, double airQuote,
										double corrX, double corrY, double corrZ, Aggregat aggregat)
		{
			double offToolPoint = 0;
			double lung2Utensile;

			double puntaFulcro = aggregat.toolFulcrum;

			// On side 1, a subtype 44 tool gets no length reduction, and a subtype 63 tool
			// measures from its full length instead; for example, length 120 with 30 used gives a
			// fulcrum of 120 and a reduction of 90.
			if(rec.Side == 1 && aggregat.ToolDataInfo.subType == 44)
			{
				lung2Utensile = 0;
			}
			else
			{
				lung2Utensile = aggregat.toolLengthUsed;

				if(rec.Side == 1 && aggregat.ToolDataInfo.subType == 63)
				{
					puntaFulcro = aggregat.toolLength;
					lung2Utensile = puntaFulcro - aggregat.toolLengthUsed;
				}
			}

			CompileProfile(rec, puntaFulcro, lung2Utensile, airQuote);

			// The conversion to absolute coordinates must come before the shifts, because corrX,
			// corrY and corrZ are added along absolute axes.
			this.minLavoro = face.LocalPointToAbsolutePoint(this.minLavoro);
			this.maxLavoro = face.LocalPointToAbsolutePoint(this.maxLavoro);
			this.minAria = face.LocalPointToAbsolutePoint(this.minAria);
			this.maxAria = face.LocalPointToAbsolutePoint(this.maxAria);

			// offToolPoint is fixed at 0, so both angle terms are zero and the shifts reduce to
			// corrX, corrY and corrZ.
			double offYVectorC = offToolPoint * Math.Sin(Angle.DegreesToRadian(quotaC));
			double offX = offYVectorC + corrX;

			this.minLavoro.X = this.minLavoro.X + offX ;
			this.minAria.X = this.minAria.X + offX;
			this.maxLavoro.X = this.maxLavoro.X + offX;
			this.maxAria.X = this.maxAria.X + offX;

			offYVectorC = offToolPoint * Math.Cos(Angle.DegreesToRadian(quotaC));
			double offY = corrY - offYVectorC;

			this.minLavoro.Y = this.minLavoro.Y + offY;
			this.minAria.Y = this.minAria.Y + offY;
			this.maxLavoro.Y = this.maxLavoro.Y + offY;
			this.maxAria.Y = this.maxAria.Y + offY;

			double offZ = corrZ;
			this.minLavoro.Z = this.minLavoro.Z + offZ;
			this.minAria.Z = this.minAria.Z + offZ;
			this.maxLavoro.Z = this.maxLavoro.Z + offZ;
			this.maxAria.Z = this.maxAria.Z + offZ;
		}

		private void CompileProfile(RecMxPezzoIn rec, double puntaFulcro, double lung2Utensile, double airQuote)
		{
			this.minLavoro.X = rec.CentreX;
			this.minLavoro.Y = rec.CentreZ;
			// Working depth is the input depth plus the fulcrum minus the length reduction, for
			// example 10 + 100 - 30 = 80; the air height does not use the input depth.
			this.minLavoro.Z = rec.QY1 + puntaFulcro - lung2Utensile;

			this.minAria.X = rec.CentreX;
			this.minAria.Y = rec.CentreZ;
			// altezza aria senza ingobri pezzo aggiunta in ING
			this.minAria.Z = puntaFulcro + airQuote;

			this.maxLavoro.X = rec.CentreY;
			this.maxLavoro.Y = rec.QX1;
			this.maxLavoro.Z = rec.QZ1 + puntaFulcro - lung2Utensile;

			this.maxAria.X = rec.CentreY;
			this.maxAria.Y = rec.QX1;
			this.maxAria.Z = puntaFulcro + airQuote;
		}
	}
}
